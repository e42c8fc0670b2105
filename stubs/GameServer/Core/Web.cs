// Stands in for the web server of the game's files: serves the files of www/ (beside the program)
// over http on this machine, where the client's settings fetch them (ResourceURL, DefaultAppURL,
// ServerURL of Resources/Xml/BuildIn); a folder goes out as the zip archive of its files (an asset
// bundle of its assets).
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public static class Web
    {
        /// <summary>
        /// Serves root on address:port (a free port for 0); returns the port.
        /// </summary>
        public static int Listen(string root, string address, int port)
        {
            if (0 == port)
            {
                TcpListener probe = new TcpListener(IPAddress.Parse(address), 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://{0}:{1}/", address, port));
            listener.Start();
            Console.WriteLine(string.Format("Http server listens on {0}:{1} for {2}", address, port, root));
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    serve(root, context);
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return port;
        }

        /// <summary>
        /// An asset bundle kept as the folder of its assets goes out as a zip archive of them.
        /// </summary>
        private static byte[] zip(string folder)
        {
            using (MemoryStream bytes = new MemoryStream())
            {
                using (ZipArchive archive = new ZipArchive(bytes, ZipArchiveMode.Create))
                {
                    foreach (string file in Directory.GetFiles(folder))
                    {
                        archive.CreateEntryFromFile(file, Path.GetFileName(file));
                    }
                }
                return bytes.ToArray();
            }
        }

        private static void serve(string root, HttpListenerContext context)
        {
            string relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            string path = Path.GetFullPath(Path.Combine(root, relative));
            HttpListenerResponse response = context.Response;
            if (path.StartsWith(Path.GetFullPath(root)) && (File.Exists(path) || Directory.Exists(path)))
            {
                byte[] bytes = File.Exists(path) ? File.ReadAllBytes(path) : zip(path);
                response.StatusCode = 200;
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else
            {
                response.StatusCode = 404;
            }
            Console.WriteLine(string.Format("Http {0} {1} {2}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, response.StatusCode));
            response.Close();
        }
    }
}
