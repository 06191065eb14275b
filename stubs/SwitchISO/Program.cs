// Sustituye al switch de autorización con el que habla CanalTCP: escucha en 127.0.0.1:<puerto>,
// lee un mensaje hasta </isomsg> CR LF y responde los mismos campos, campo 0 + 10 y campo 39 = "00".
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

class Program
{
    const string Fin = "</isomsg>\r\n";

    static void Main(string[] args)
    {
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        while (true)
            using (var cliente = listener.AcceptTcpClient())
            {
                var stream = cliente.GetStream();
                var texto = new StringBuilder();
                var buffer = new byte[4096];
                int n;
                while (!texto.ToString().EndsWith(Fin) && (n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    texto.Append(Encoding.ASCII.GetString(buffer, 0, n));
                if (!texto.ToString().EndsWith(Fin)) continue;
                var respuesta = Encoding.ASCII.GetBytes(Responder(texto.ToString()));
                stream.Write(respuesta, 0, respuesta.Length);
            }
    }

    // Mismo formato de líneas que ISOMsg.toString; se guarda el primer valor de cada id.
    static string Responder(string mensaje)
    {
        var campos = new SortedDictionary<int, string>();
        foreach (Match m in Regex.Matches(mensaje, "<field id=\"(\\d+)\" value=\"([^\"]*)\"/>"))
        {
            int id = int.Parse(m.Groups[1].Value);
            if (!campos.ContainsKey(id)) campos[id] = m.Groups[2].Value;
        }
        string tipo;
        if (campos.TryGetValue(0, out tipo))
            campos[0] = (int.Parse(tipo) + 10).ToString(new string('0', tipo.Length));
        campos[39] = "00";
        var sb = new StringBuilder("<isomsg>\r\n");
        foreach (var c in campos)
            sb.Append("  <field id=\"" + c.Key + "\" value=\"" + c.Value + "\"/>\r\n");
        return sb.Append(Fin).ToString();
    }
}
