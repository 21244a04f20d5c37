// Stand-in for the game's time server: answers GET /phpcontroller.php?action=getservertime with
// the current Unix time in whole seconds, as plain text, and 404 to anything else. Listens on
// 127.0.0.1 at the port given on the command line. It reads the request line itself over TCP,
// so a connection that comes while it starts waits in the backlog.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

public static class TimeServer
{
    public static void Main(string[] args)
    {
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("TimeServer listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            using (var client = listener.AcceptTcpClient())
            {
                try
                {
                    client.ReceiveTimeout = 3000;
                    Answer(client.GetStream());
                }
                catch (Exception e) when (e is IOException || e is SocketException)
                {
                }
            }
        }
    }

    static void Answer(NetworkStream stream)
    {
        var reader = new StreamReader(stream, Encoding.ASCII);
        string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
        while (!string.IsNullOrEmpty(reader.ReadLine()))
        {
        }
        string status = "404 Not Found", body = "unknown action";
        Uri url;
        if (requestLine.Length == 3 && requestLine[0] == "GET" && Uri.TryCreate("http://127.0.0.1" + requestLine[1], UriKind.Absolute, out url))
        {
            if (url.AbsolutePath == "/phpcontroller.php" && HttpUtility.ParseQueryString(url.Query)["action"] == "getservertime")
            {
                status = "200 OK";
                body = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            }
        }
        byte[] bytes = Encoding.UTF8.GetBytes(body);
        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain\r\nContent-Length: "
            + bytes.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(head, 0, head.Length);
        stream.Write(bytes, 0, bytes.Length);
    }
}
