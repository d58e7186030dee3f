// Stand-in for the product's update server, which can't be had. It answers the package's update
// check (UpdateCheck) on 127.0.0.1 from a small versions file, re-read on every request:
// one "version kind address" line per release, kind being release, beta or nightly, '#' starting a
// comment. A request "?beta=0|1&nightly=0|1" gets "version address" of the newest release of the
// allowed kinds (releases always), or an empty reply when there is none.
//   mono UpdateServer.exe <versions file> [port]     (port defaults to 8790)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace UpdateServer {
    public sealed class Server : IDisposable {
        readonly HttpListener _listener = new HttpListener();
        readonly string _versionsFile;

        public Server(string versionsFile, int port) {
            _versionsFile = versionsFile;
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void Main(string[] args) {
            if (args.Length < 1) {
                Console.Error.WriteLine("usage: UpdateServer <versions file> [port]");
                Environment.Exit(2);
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 8790;
            using (new Server(args[0], port)) {
                Console.WriteLine("Update server on http://127.0.0.1:{0}/ answering from {1}; Enter stops it.", port, args[0]);
                Console.ReadLine();
            }
        }

        void Serve() {
            while (_listener.IsListening) {
                HttpListenerContext context;
                try {
                    context = _listener.GetContext();
                } catch (HttpListenerException) {
                    return;
                } catch (ObjectDisposedException) {
                    return;
                }

                bool beta = context.Request.QueryString["beta"] == "1";
                bool nightly = context.Request.QueryString["nightly"] == "1";
                byte[] body = Encoding.UTF8.GetBytes(Newest(beta, nightly));
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        string Newest(bool beta, bool nightly) {
            var newest = File.ReadAllLines(_versionsFile)
                .Select(line => line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length >= 2 && (f[1] == "release" || (f[1] == "beta" && beta) || (f[1] == "nightly" && nightly)))
                .OrderByDescending(f => new Version(f[0]))
                .FirstOrDefault();
            return newest == null ? string.Empty : newest[0] + (newest.Length > 2 ? " " + newest[2] : string.Empty);
        }

        public void Dispose() {
            _listener.Close();
        }
    }
}
