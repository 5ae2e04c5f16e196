// Stand-in for the game's receipt-verification server: a loopback HTTP server that refuses every receipt.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class VerifyServer
{
    // The answer InAppHandler.WaitForRequest reads: status_code "001" accepts, any other refuses.
    const string Refusal = "{\"status_code\":\"002\",\"message\":\"receipt refused\"}";

    static string url;

    // The address receipts are posted to; the server starts on a free loopback port the first time it is asked for.
    public static string Url
    {
        get
        {
            if (url == null)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                listener.BeginGetContext(Answer, listener);
                url = "http://127.0.0.1:" + port + "/inapp/verify";
            }
            return url;
        }
    }

    static void Answer(IAsyncResult result)
    {
        HttpListener listener = (HttpListener)result.AsyncState;
        HttpListenerContext context = listener.EndGetContext(result);
        listener.BeginGetContext(Answer, listener);
        new StreamReader(context.Request.InputStream).ReadToEnd();
        byte[] answer = Encoding.UTF8.GetBytes(Refusal);
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(answer, 0, answer.Length);
        context.Response.Close();
    }
}
