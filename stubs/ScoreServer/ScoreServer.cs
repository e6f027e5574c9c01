// Replacement for the online leaderboard service that S_Leadboard calls (it can't be had here):
// a small HTTP server on 127.0.0.1 that stores scores in memory.
//   GET .../getBestScores?...            -> <scores><player username="N"><score score="S"/></player>...</scores>, highest first
//   GET .../createScore?...&username=N&score=S -> stores it: <success/>, or <error/> when a field is missing
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading.Tasks;

public class ScoreServer : IDisposable
{
    readonly HttpListener m_listener = new HttpListener();
    readonly List<KeyValuePair<string, long>> m_scores = new List<KeyValuePair<string, long>>();

    public string BaseAddress { get; private set; }

    // On a free port.
    public ScoreServer() : this(FreePort()) { }

    public ScoreServer(int port)
    {
        BaseAddress = "http://127.0.0.1:" + port + "/api/";
        m_listener.Prefixes.Add(BaseAddress);
        m_listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await m_listener.GetContextAsync(); }
            catch (Exception) { return; }
            byte[] body = Encoding.UTF8.GetBytes(Answer(context.Request.Url.AbsolutePath, context.Request.QueryString));
            context.Response.ContentType = "text/xml";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    string Answer(string path, System.Collections.Specialized.NameValueCollection query)
    {
        lock (m_scores)
        {
            if (path.EndsWith("/createScore"))
            {
                string name = query["username"];
                long score;
                if (string.IsNullOrEmpty(name) || !long.TryParse(query["score"], out score)) return "<error/>";
                m_scores.Add(new KeyValuePair<string, long>(name, score));
                return "<success/>";
            }
            if (path.EndsWith("/getBestScores"))
            {
                StringBuilder xml = new StringBuilder("<scores>");
                foreach (KeyValuePair<string, long> s in m_scores.OrderByDescending(s => s.Value))
                    xml.Append("<player username=\"" + SecurityElement.Escape(s.Key) + "\"><score score=\"" + s.Value + "\"/></player>");
                return xml.Append("</scores>").ToString();
            }
            return "<error/>";
        }
    }

    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public void Dispose() { m_listener.Close(); }
}
