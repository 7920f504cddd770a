// Part of the stand-in device (see Device.cs): reads one HTTP request with its form fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DeviceStub
{
    public class Request
    {
        public string Method, Path;
        public List<KeyValuePair<string, string>> Form = new List<KeyValuePair<string, string>>();
        public string FileText;

        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        public string Field(string name)
        {
            return Form.Where(f => f.Key == name).Select(f => f.Value).FirstOrDefault();
        }

        public List<string> Fields(string name)
        {
            return Form.Where(f => f.Key == name).Select(f => f.Value).ToList();
        }

        public static Request Read(Stream stream)
        {
            // Bytes are kept one to one as Latin-1 characters until a part's text is decoded.
            MemoryStream head = new MemoryStream();
            while (!Latin1.GetString(head.ToArray()).EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0) throw new IOException("Connection closed");
                head.WriteByte((byte)b);
            }
            string[] lines = Latin1.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            string[] first = lines[0].Split(' ');
            Request request = new Request { Method = first[0], Path = first[1] };
            Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in lines.Skip(1))
            {
                int colon = line.IndexOf(':');
                headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }

            string length;
            byte[] body = new byte[headers.TryGetValue("Content-Length", out length) ? int.Parse(length) : 0];
            for (int read = 0; read < body.Length;)
            {
                int n = stream.Read(body, read, body.Length - read);
                if (n <= 0) throw new IOException("Connection closed");
                read += n;
            }

            string contenttype;
            headers.TryGetValue("Content-Type", out contenttype);
            if (contenttype != null && contenttype.StartsWith("multipart/form-data"))
            {
                request.ReadMultipart(Latin1.GetString(body), contenttype.Substring(contenttype.IndexOf("boundary=") + 9));
            }
            else
            {
                foreach (string pair in Encoding.UTF8.GetString(body).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = pair.Split(new[] { '=' }, 2);
                    request.Form.Add(new KeyValuePair<string, string>(Unescape(kv[0]), kv.Length > 1 ? Unescape(kv[1]) : string.Empty));
                }
            }
            return request;
        }

        private static string Unescape(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }

        private void ReadMultipart(string body, string boundary)
        {
            foreach (string part in body.Split(new[] { "--" + boundary }, StringSplitOptions.None))
            {
                int split = part.IndexOf("\r\n\r\n");
                if (split < 0) continue;
                string partheaders = part.Substring(0, split);
                // The part ends with the CRLF before the next boundary.
                string value = Encoding.UTF8.GetString(Latin1.GetBytes(part.Substring(split + 4, Math.Max(0, part.Length - split - 6))));
                int pos = partheaders.IndexOf("name=\"");
                if (pos < 0) continue;
                string name = partheaders.Substring(pos + 6, partheaders.IndexOf('"', pos + 6) - pos - 6);
                if (name == "file")
                {
                    FileText = value;
                }
                else
                {
                    Form.Add(new KeyValuePair<string, string>(name, value));
                }
            }
        }
    }
}
