// Stand-in for the two servers TorleRo reaches at fixed addresses and that cannot be had here: the
// update server (http://update-server.example/..., the version file ver_analyse.json) and the cloud
// platform (Platform.GetPlatformURL, the upload of a test file). The program's App.config sends all
// HTTP through the proxy 127.0.0.1:18080 (<system.net><defaultProxy>), where this server answers
// every request whatever host it names: GET serves the file of that name from its folder, POST
// (multipart/form-data) stores each file part and the text fields under the folder's "uploads".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    public class Server
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
        private readonly TcpListener listener;
        private readonly string folder;

        /// <summary>
        /// The request lines received ("GET http://host/path"), oldest first.
        /// </summary>
        public readonly List<string> Requests = new List<string>();

        public Server(int port, string folder)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.folder = folder;
        }

        public void Start()
        {
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Loop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                using (client)
                {
                    try
                    {
                        Handle(client.GetStream());
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            }
        }

        private void Handle(NetworkStream stream)
        {
            string[] head = ReadHead(stream).Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] request = head[0].Split(' ');
            lock (Requests)
            {
                Requests.Add(request[0] + " " + request[1]);
            }
            Console.WriteLine(head[0]);
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < head.Length; i++)
            {
                int colon = head[i].IndexOf(':');
                if (colon > 0) headers[head[i].Substring(0, colon).Trim()] = head[i].Substring(colon + 1).Trim();
            }
            string value;
            if (headers.TryGetValue("Expect", out value) && value.ToLower() == "100-continue")
            {
                Write(stream, Latin1.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
            }
            byte[] body = new byte[headers.TryGetValue("Content-Length", out value) ? int.Parse(value) : 0];
            for (int read = 0; read < body.Length;)
            {
                int n = stream.Read(body, read, body.Length - read);
                if (n <= 0) break;
                read += n;
            }

            string path = request[1].StartsWith("/") ? request[1] : new Uri(request[1]).AbsolutePath;
            if (request[0] == "POST")
            {
                SaveUpload(headers.TryGetValue("Content-Type", out value) ? value : "", body);
                Reply(stream, "200 OK", "application/json", Encoding.UTF8.GetBytes("{\"code\":200,\"msg\":\"ok\"}"));
                return;
            }
            string file = Path.Combine(folder, Path.GetFileName(path));
            if (Path.GetFileName(path) != "" && File.Exists(file))
            {
                Reply(stream, "200 OK", "application/octet-stream", File.ReadAllBytes(file));
            }
            else
            {
                Reply(stream, "404 Not Found", "text/plain", Encoding.UTF8.GetBytes("not found"));
            }
        }

        /// <summary>
        /// Each part of a multipart body: a file part is written under its file name, the text
        /// fields as name=value lines to that name plus ".txt".
        /// </summary>
        private void SaveUpload(string contentType, byte[] body)
        {
            string dir = Directory.CreateDirectory(Path.Combine(folder, "uploads")).FullName;
            int at = contentType.IndexOf("boundary=");
            if (at < 0) return;
            string boundary = "--" + contentType.Substring(at + 9).Trim('"');
            string fileName = "upload";
            var fields = new StringBuilder();
            foreach (string part in Latin1.GetString(body).Split(new[] { boundary }, StringSplitOptions.None))
            {
                int end = part.IndexOf("\r\n\r\n");
                if (end < 0) continue;
                string partHead = part.Substring(0, end);
                string content = part.Substring(end + 4);
                content = content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content;
                string name = Attribute(partHead, "name");
                string partFile = Attribute(partHead, "filename");
                if (partFile != null)
                {
                    fileName = Path.GetFileName(Encoding.UTF8.GetString(Latin1.GetBytes(partFile)));
                    File.WriteAllBytes(Path.Combine(dir, fileName), Latin1.GetBytes(content));
                }
                else
                {
                    fields.AppendLine(name + "=" + Encoding.UTF8.GetString(Latin1.GetBytes(content)));
                }
            }
            File.WriteAllText(Path.Combine(dir, fileName + ".txt"), fields.ToString());
        }

        private static string Attribute(string head, string name)
        {
            int at = head.IndexOf(" " + name + "=");
            if (at < 0) return null;
            string rest = head.Substring(at + name.Length + 2);
            return rest.StartsWith("\"") ? rest.Substring(1, rest.IndexOf('"', 1) - 1) : rest.Split(';', '\r')[0];
        }

        private static string ReadHead(Stream stream)
        {
            var head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0) break;
                head.Append((char)b);
            }
            return head.ToString().TrimEnd();
        }

        private static void Reply(Stream stream, string status, string type, byte[] content)
        {
            Write(stream, Latin1.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: "
                + content.Length + "\r\nConnection: close\r\n\r\n"));
            Write(stream, content);
        }

        private static void Write(Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }

    public static class Program
    {
        /// <summary>
        /// UpdateServer.exe [port] [folder]: port 18080 and the current folder unless given.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
            string folder = Path.GetFullPath(args.Length > 1 ? args[1] : ".");
            new Server(port, folder).Start();
            Console.WriteLine("Stand-in server on 127.0.0.1:{0}, files in {1}", port, folder);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
