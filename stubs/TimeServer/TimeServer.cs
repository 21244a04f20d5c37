// Stand-in for the game's time server: answers GET /phpcontroller.php?action=getservertime with
// the current Unix time in whole seconds, as plain text. Listens on 127.0.0.1 at the port given
// on the command line.
using System;
using System.Net;
using System.Text;

public static class TimeServer
{
    public static void Main(string[] args)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
        listener.Start();
        Console.WriteLine("TimeServer listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            var context = listener.GetContext();
            var request = context.Request;
            var response = context.Response;
            byte[] body;
            if (request.Url.AbsolutePath == "/phpcontroller.php" && request.QueryString["action"] == "getservertime")
            {
                body = Encoding.UTF8.GetBytes(DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
            }
            else
            {
                response.StatusCode = 404;
                body = Encoding.UTF8.GetBytes("unknown action");
            }
            response.ContentType = "text/plain";
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
