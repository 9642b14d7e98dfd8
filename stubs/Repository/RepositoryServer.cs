/*
 * Stand-in for the data repository server that the add-in posts to, which this machine lacks: a
 * small HTTP server on a loopback port. GET /agreement answers the user agreement; POST /post
 * checks basic credentials against the user and password it was started with, stores the body
 * under its folder and answers a new identifier made from a running number.
 * Run: mono stubs/bin/Debug/net48/Stubs.exe [port] [user] [password] [folder]
 */
namespace Stubs.Repository
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading;

    public class RepositoryServer : IDisposable
    {
        public const string Agreement = "The data you post is published under the repository's terms of use.";

        readonly HttpListener listener = new HttpListener();
        readonly string expectedAuthorization;
        int posts;

        public RepositoryServer(int port, string user, string password, string folder)
        {
            Folder = folder;
            Directory.CreateDirectory(folder);
            expectedAuthorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Folder { get; private set; }

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            using (new RepositoryServer(port, args.Length > 1 ? args[1] : "user", args.Length > 2 ? args[2] : "password", args.Length > 3 ? args[3] : "posts"))
            {
                Console.WriteLine("Repository stand-in on http://127.0.0.1:" + port + "/; press Enter to stop.");
                Console.ReadLine();
            }
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                var request = context.Request;
                var path = request.Url.AbsolutePath.TrimEnd('/');
                if (request.HttpMethod == "GET" && path == "/agreement")
                {
                    Answer(context, HttpStatusCode.OK, Agreement);
                }
                else if (request.HttpMethod == "POST" && path == "/post")
                {
                    if (request.Headers["Authorization"] != expectedAuthorization)
                    {
                        context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"repository\"");
                        Answer(context, HttpStatusCode.Unauthorized, "Wrong user name or password.");
                        continue;
                    }
                    var number = Interlocked.Increment(ref posts);
                    using (var body = new StreamReader(request.InputStream, Encoding.UTF8))
                    {
                        File.WriteAllText(Path.Combine(Folder, number + ".xml"), body.ReadToEnd());
                    }
                    Answer(context, HttpStatusCode.OK, "ark:/99999/local" + number);
                }
                else
                {
                    Answer(context, HttpStatusCode.NotFound, "Not found.");
                }
            }
        }

        static void Answer(HttpListenerContext context, HttpStatusCode status, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = (int)status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
