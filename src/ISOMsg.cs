/*
 * Holds a message as numbered text fields and converts it to and from a small line-based XML form.
 * setString fills a Hashtable keyed by int id, and toString writes one field element per line for
 * ids 0 to 64. unpack reads that same layout back by finding quote characters, not by using an XML
 * parser, so it depends on each field sitting on its own line with the id before the value.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
namespace RallaTor.GUI
{
    /// <summary>
    /// Summary description for ISOMsg.
    /// </summary>
    public class ISOMsg
    {
        /// <summary>
        /// Maps boxed int field ids to their string values, with one value per id.
        /// </summary>
        private Hashtable hshTable;

        public ISOMsg()
        {
            this.hshTable = new Hashtable();
        }

        /// <summary>
        /// Sets the value of an id, replacing the one it had.
        /// </summary>
        public void setString(int id, string value)
        {
            try
            {

                this.hshTable[id] = value;
            }
            catch (Exception)
            {
            }

        }
        public string getString(int id)
        {
            try
            {
                // An unknown id yields an empty string, so a missing field cannot be told apart
                // from one set to empty; hasField makes that distinction.
                return this.hshTable.ContainsKey(id) ? this.hshTable[id].ToString() : "";
            }
            catch (Exception)
            {
                return "";
            }
        }
        public bool hasField(int id)
        {
            try
            {
                return this.hshTable.ContainsKey(id);
            }
            catch (Exception)
            {
                return false;
            }
        }
        public string toString()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<isomsg>\r\n");
                // Only ids 0 through 64 are written; a field stored under any other id stays in
                // memory but never appears in the output.
                for (int id = 0; id < 65; id++)
                {
                    if (this.hasField(id))
                    {
                        // Each field becomes one line, e.g. id 3 with value abc gives   <field
                        // id="3" value="abc"/> followed by CR LF, which is the shape unpack
                        // expects; quotes, ampersands and angle brackets in the value are escaped as in XML.
                        sb.Append("  <field id=\"" + id + "\" value=\"" + System.Security.SecurityElement.Escape(this.getString(id)) + "\"/>\r\n");

                    }
                }
                sb.Append("</isomsg>\r\n");

                return sb.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static ISOMsg unpack(string XMLString)
        {

            ISOMsg msg = new ISOMsg();
            try
            {
                StringReader sr = new StringReader(XMLString);
                string linea = "";
                int id = 0;
                string valor = "";
                int pos, pfin, pvini, pvfin;
                while (true)
                {
                    // Reads until ReadLine returns null; the opening and closing tags are skipped,
                    // and every other line is parsed as a field.
                    linea = sr.ReadLine();
                    if (linea == null) break;
                    // Las lineas de la etiqueta isomsg se saltan
                    if (linea.TrimStart().StartsWith("<isomsg") || linea.TrimStart().StartsWith("</isomsg")) continue;
                    {
                        pos = linea.IndexOf('"', 1); // donde comienza el cod de campo
                        pfin = linea.IndexOf('"', pos + 1);//donde termina
                        // For   <field id="7" value="x"/> the first quote found from index 1 opens
                        // the id and the next one closes it, giving 7; the third and fourth quotes
                        // then bound the value x.
                        id = int.Parse(linea.Substring(pos + 1, (pfin - (pos + 1))));
                        pvini = linea.IndexOf('"', pfin + 1);
                        pvfin = linea.IndexOf('"', pvini + 1);
                        valor = linea.Substring(pvini + 1, (pvfin - (pvini + 1))).Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
                        msg.setString(id, valor);
                    }
                }
                return msg;
            }
            catch (Exception)
            {
                // Any line that does not fit the pattern, such as a blank line or a non-numeric
                // id, makes the whole result null instead of a partial message.
                return null;
            }

        }
    }
}
