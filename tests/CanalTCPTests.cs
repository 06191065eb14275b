/*
 * Checks CanalTCP against a fake switch on a local listener, and checks ISOMsg's text form. The
 * cases are a full request and reply, a refused connection, a reply cut off before </isomsg>, a
 * round trip through toString and unpack, replacing a repeated id, dropping ids over 64, and
 * parsing a malformed line.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using RallaTor.GUI;
using Xunit;

public class CanalTCPTests
{
    const string Fin = "</isomsg>\r\n";

    static ISOMsg Mensaje(params string[] idValor)
    {
        var m = new ISOMsg();
        for (int i = 0; i < idValor.Length; i += 2) m.setString(int.Parse(idValor[i]), idValor[i + 1]);
        return m;
    }

    [Fact]
    public async Task Send_DevuelveLaRespuestaDelSwitchComoISOMsg()
    {
        // Port 0 lets the system pick a free port; it is read back from LocalEndpoint before
        // CanalTCP connects.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Responde como el switch: mismos campos, campo 0 + 10 y campo 39 = "00"
        var sw = Task.Run(() =>
        {
            using (var c = listener.AcceptTcpClient())
            {
                var s = c.GetStream();
                var texto = "";
                var buf = new byte[4096];
                int n;
                // Reads until the text ends with the terminator or the client closes, since one
                // Read may return only part of the message.
                while (!texto.EndsWith(Fin) && (n = s.Read(buf, 0, buf.Length)) > 0)
                    texto += Encoding.ASCII.GetString(buf, 0, n);
                var m = ISOMsg.unpack(texto);
                // For the request type 0200: 200 + 10 = 210, padded to 0210, which the test
                // expects back.
                var r = Mensaje("0", (int.Parse(m.getString(0)) + 10).ToString("0000"), "39", "00");
                for (int id = 1; id <= 64; id++) if (m.hasField(id)) r.setString(id, m.getString(id));
                var b = Encoding.ASCII.GetBytes(r.toString());
                s.Write(b, 0, b.Length);
            }
        });
        int puerto = ((IPEndPoint)listener.LocalEndpoint).Port;
        var resp = new CanalTCP("127.0.0.1", puerto.ToString(), "5000")
            .Send(Mensaje("0", "0200", "3", "003000", "4", "000000015000", "41", "TERM0001"));
        // Awaiting the task makes any exception thrown by the fake switch fail this test.
        await sw;
        listener.Stop();
        Assert.Equal("0210", resp.getString(0));
        Assert.Equal("003000", resp.getString(3));
        Assert.Equal("000000015000", resp.getString(4));
        Assert.Equal("TERM0001", resp.getString(41));
        Assert.Equal("00", resp.getString(39));
    }

    [Fact]
    public void Send_PuertoCerrado_DevuelveNull()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int puerto = ((IPEndPoint)listener.LocalEndpoint).Port;
        // Stopping the listener leaves a port with nothing listening, so the connect is refused
        // and Send is expected to give null.
        listener.Stop();
        Assert.Null(new CanalTCP("127.0.0.1", puerto.ToString(), "1000").Send(Mensaje("0", "0200")));
    }

    [Fact]
    public async Task Send_ConexionCerradaAntesDelFin_AvisaYDevuelveNull()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var sw = Task.Run(() =>
        {
            using (var c = listener.AcceptTcpClient())
            {
                // One read of the request, then only the 10-byte opening tag is sent and the
                // socket closes, so the reply never reaches the terminator.
                c.GetStream().Read(new byte[4096], 0, 4096);
                c.GetStream().Write(Encoding.ASCII.GetBytes("<isomsg>\r\n"), 0, 10);
            }
        });
        string titulo = null;
        // The callback reads the dialog's title and clicks its accept button, so the error dialog
        // raised by Send does not block the test.
        Ui.AlAbrir<RallaTor.GUI.Dialogs.MessageBoxes.dlgMessageBox>(d => { titulo = d.Title.Text; d.btnAceptar.PerformClick(); });
        int puerto = ((IPEndPoint)listener.LocalEndpoint).Port;
        Assert.Null(new CanalTCP("127.0.0.1", puerto.ToString(), "5000").Send(Mensaje("0", "0200")));
        await sw;
        listener.Stop();
        Assert.Equal("Error al recibir el Mensaje de Respuesta", titulo);
    }

    [Fact]
    public void ToStringYUnpack_IdaYVuelta()
    {
        // Field 43 holds quotes, which must survive toString and unpack unchanged.
        string s = Mensaje("0", "0800", "11", "123456", "43", "Tienda \"Centro\"", "64", "fin").toString();
        var r = ISOMsg.unpack(s);
        Assert.Equal("fin", r.getString(64));
        Assert.Equal("Tienda \"Centro\"", r.getString(43));
        Assert.Equal(s, r.toString());
    }

    [Fact]
    public void SetString_IdRepetido_ReemplazaElValor()
    {
        Assert.Equal("b", Mensaje("2", "a", "2", "b").getString(2));
    }

    [Fact]
    public void ToString_OmiteIdsMayoresA64()
    {
        // Only ids up to 64 are written, so a message with only field 65 prints just the opening
        // and closing lines.
        Assert.Equal("<isomsg>\r\n" + Fin, Mensaje("65", "x").toString());
    }

    [Fact]
    public void Unpack_LineaMalformada_DevuelveNull()
    {
        // A non-numeric id makes the whole parse give null.
        Assert.Null(ISOMsg.unpack("<isomsg>\r\n  <field id=\"x\" value=\"1\"/>\r\n" + Fin));
    }
}
