// Stand-in for the vendor's content server, which cannot be had here. It answers the SOAP 1.1
// calls of BRANELOR's service proxy (GetManifest, GetProject, DownloadFile, each with its
// AuthHeader) from a folder of packages laid out as the device keeps them:
// <folder>/<project guid>/resourcemanifest.xml and the package's files.
// Usage: ContentServer <url> <folder> <user name> <password>
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace ContentServer
{
    public class Server
    {
        private const string ns = "http://www.vendor.example/";
        private const string soapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        private HttpListener listener = new HttpListener();
        private string folder;
        private string userName;
        private string password;

        public Server(string url, string folder, string userName, string password)
        {
            this.folder = Path.GetFullPath(folder);
            this.userName = userName;
            this.password = password;
            listener.Prefixes.Add(url.TrimEnd('/') + "/");
        }

        public static void Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.WriteLine("Usage: ContentServer <url> <folder> <user name> <password>");
                return;
            }
            Server server = new Server(args[0], args[1], args[2], args[3]);
            server.Start();
            Console.WriteLine("Serving {0} at {1}; press Enter to stop", args[1], args[0]);
            Console.ReadLine();
            server.Stop();
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        public void Stop()
        {
            listener.Close();
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return; // stopped
            }
            string response;
            try
            {
                context.Response.StatusCode = 200;
                response = Envelope(Answer(context.Request));
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                response = Envelope("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>"
                    + Escape(ex.Message) + "</faultstring><detail /></soap:Fault>");
            }
            byte[] bytes = Encoding.UTF8.GetBytes(response);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string Envelope(string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + soapNs
                + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>";
        }

        private static string Escape(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }

        /// <summary>
        /// Checks the AuthHeader and answers the method that the SOAPAction header names.
        /// </summary>
        private string Answer(HttpListenerRequest request)
        {
            XmlDocument envelope = new XmlDocument();
            envelope.XmlResolver = null;
            envelope.Load(request.InputStream);
            XmlNamespaceManager names = new XmlNamespaceManager(envelope.NameTable);
            names.AddNamespace("soap", soapNs);
            names.AddNamespace("v", ns);
            XmlNode header = envelope.SelectSingleNode("//soap:Header/v:AuthHeader", names);
            if (header == null || Text(header, "v:Username", names) != userName || Text(header, "v:Password", names) != password)
                throw new Exception("Server was unable to process request. ---> FSException: Invalid user name or password");

            string method = (request.Headers["SOAPAction"] ?? "").Trim('"').Substring(ns.Length);
            XmlNode call = envelope.SelectSingleNode("//soap:Body/v:" + method, names);
            string result;
            switch (method)
            {
                case "GetManifest":
                    result = "<GetManifestResult>" + GetManifest() + "</GetManifestResult>";
                    break;
                case "GetProject":
                    result = GetProject(Text(call, "v:project", names));
                    break;
                case "DownloadFile":
                    result = "<DownloadFileResult>" + Convert.ToBase64String(File.ReadAllBytes(LocalPath(Text(call, "v:filename", names)))) + "</DownloadFileResult>";
                    break;
                default:
                    throw new Exception("Server did not recognize the value of HTTP Header SOAPAction: " + method);
            }
            return "<" + method + "Response xmlns=\"" + ns + "\">" + result + "</" + method + "Response>";
        }

        private static string Text(XmlNode node, string path, XmlNamespaceManager names)
        {
            XmlNode child = node.SelectSingleNode(path, names);
            return child == null ? null : child.InnerText;
        }

        /// <summary>
        /// One project entry for each package: its identifier, version and title.
        /// </summary>
        private string GetManifest()
        {
            StringBuilder manifest = new StringBuilder("<manifest xmlns=\"\"><projects>");
            foreach (string dir in Directory.GetDirectories(folder))
            {
                string resourceManifest = Path.Combine(dir, "resourcemanifest.xml");
                if (!File.Exists(resourceManifest)) continue;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(resourceManifest);
                string version = doc.DocumentElement.GetAttribute("version");
                manifest.AppendFormat("<project identifier=\"{0}\" version=\"{1}\"><title>{2}</title></project>",
                    Path.GetFileName(dir), version == "" ? "1" : version, Escape(doc.DocumentElement.GetAttribute("title")));
            }
            return manifest.Append("</projects></manifest>").ToString();
        }

        /// <summary>
        /// The project's folders and files as FSInfo rows, each folder before its files: the
        /// schema and the diffgram that the proxy's FSDataSet reads, inside GetProjectResult.
        /// </summary>
        private string GetProject(string project)
        {
            string dir = Path.Combine(folder, project ?? "");
            if (project == null || project == "" || !Directory.Exists(dir))
                throw new Exception("Server was unable to process request. ---> FSException: Project not found");
            DataSet dataSet = new DataSet("FSDataSet");
            DataTable table = dataSet.Tables.Add("FSInfo");
            table.Columns.Add("FullName", typeof(string));
            table.Columns.Add("FileName", typeof(string));
            table.Columns.Add("Type", typeof(string));
            table.Columns.Add("LastWriteTime", typeof(DateTime));
            AddRows(table, new DirectoryInfo(dir), "\\" + project);

            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment }))
            {
                writer.WriteStartElement("GetProjectResult", ns);
                dataSet.WriteXmlSchema(writer);
                dataSet.WriteXml(writer, XmlWriteMode.DiffGram);
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        private static void AddRows(DataTable table, DirectoryInfo dir, string fullName)
        {
            foreach (FileInfo file in dir.GetFiles())
                table.Rows.Add(fullName + "\\" + file.Name, file.Name, "File", file.LastWriteTime);
            foreach (DirectoryInfo sub in dir.GetDirectories())
            {
                table.Rows.Add(fullName + "\\" + sub.Name, sub.Name, "Directory", sub.LastWriteTime);
                AddRows(table, sub, fullName + "\\" + sub.Name);
            }
        }

        /// <summary>
        /// Maps a "\guid\sub\file" name onto the folder; a name that leaves it is not found.
        /// </summary>
        private string LocalPath(string fullName)
        {
            string path = Path.GetFullPath(Path.Combine(folder, (fullName ?? "").Replace('\\', '/').TrimStart('/')));
            if (!path.StartsWith(folder + Path.DirectorySeparatorChar) || !File.Exists(path))
                throw new Exception("Server was unable to process request. ---> FSException: File not found");
            return path;
        }
    }
}
