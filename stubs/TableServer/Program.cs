// Stand-in for the remote table database and the game log server (not reachable): a local HTTP server.
// Usage: TableServer <port> <json-file>. GET /a/b.json answers doc["a"]["b"] (/.json the whole document);
// POST answers "ok" and prints its form field reqData.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

JToken doc = JToken.Parse(File.ReadAllText(args[1]));
string url = "http://127.0.0.1:" + args[0] + "/";
var listener = new HttpListener();
listener.Prefixes.Add(url);
listener.Start();
Print("listening " + url);

while (true)
{
    HttpListenerContext context = listener.GetContext();
    try
    {
        HttpListenerRequest request = context.Request;
        string answer = "ok";
        if (request.HttpMethod == "POST")
        {
            string form = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            foreach (string field in form.Split('&'))
            {
                string[] pair = field.Split('=', 2);
                if (pair.Length == 2 && WebUtility.UrlDecode(pair[0]) == "reqData") Print("reqData: " + WebUtility.UrlDecode(pair[1]));
            }
        }
        else
        {
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            JToken node = path.EndsWith(".json") ? doc : null;
            foreach (string key in path.Substring(0, Math.Max(0, path.Length - 5)).Split('/', StringSplitOptions.RemoveEmptyEntries))
                node = (node as JObject)?[key];
            answer = node?.ToString(Formatting.None);
            if (answer == null) context.Response.StatusCode = 404;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "null");
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    }
    catch (Exception e)
    {
        Print("error: " + e.Message);
    }
    context.Response.Close();
}

static void Print(string line)
{
    Console.WriteLine(line);
    Console.Out.Flush();
}
