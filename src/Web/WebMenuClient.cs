/*
 * Speaks HTTP to one device's web menu through HttpWebRequest. GET, POST, DOWNLOAD and UPLOAD all
 * build on CreateRequest and Send, and every form sent, URL-encoded or multipart, starts with the
 * four credential fields set up by the constructor. Answers are read whole into memory and decoded
 * as UTF-8 text, except when DOWNLOAD receives a file. Transport and local file failures leave as
 * AdminToolException made by Error, carrying a CurrentStatus and an error number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace SFAdministrationTool.Web
{
    /// <summary>
    /// Sends the requests of the web menu to one device. Every POST carries the credentials
    /// (loginmode, authmode, user, pass) beside its own fields; pass is the MD5 of the password.
    /// </summary>
    public class WebMenuClient
    {
        /// <summary>
        /// Milliseconds, so 30 seconds, used both for getting a response and for each read or write
        /// of the streams.
        /// </summary>
        public const int TIMEOUT = 30000;

        protected string _BaseUrl;
        /// <summary>
        /// Built once in the constructor and copied ahead of each request's fields, so a job's own
        /// fields never change it.
        /// </summary>
        protected List<PostParam> _Credentials = new List<PostParam>();

        public WebMenuClient(string hostname, WebMenuAccessMode accessmode, WebMenuLoginMode loginmode, WebMenuAuthMode authmode, string user, string password)
        {
            // Any access mode other than HTTPS gives a plain http URL.
            _BaseUrl = (accessmode == WebMenuAccessMode.HTTPS ? "https://" : "http://") + hostname;
            _Credentials.Add(new PostParam("loginmode", loginmode.ToString()));
            _Credentials.Add(new PostParam("authmode", authmode.ToString()));
            _Credentials.Add(new PostParam("user", user));
            _Credentials.Add(new PostParam("pass", Encode.MD5.ToMD5String(password)));
        }

        public string GET(string path)
        {
            HttpWebRequest request = CreateRequest(path, "GET");
            string contenttype;
            // A null body makes Send skip the request stream. The bytes are decoded as UTF-8
            // whatever charset the answer names.
            return Encoding.UTF8.GetString(Send(request, null, out contenttype));
        }

        public string POST(string path, List<PostParam> postparams)
        {
            string contenttype;
            return Encoding.UTF8.GetString(SendForm(path, postparams, out contenttype));
        }

        /// <summary>
        /// A file answer is written to filepath and String.Empty returned; an HTML answer is
        /// returned as text and nothing is written.
        /// </summary>
        public string DOWNLOAD(string path, string filepath, List<PostParam> pagepathpostparams, List<PostParam> itemidpostparams)
        {
            // Page fields go first and item fields after them; building a fresh list leaves the
            // callers' lists unchanged.
            List<PostParam> postparams = new List<PostParam>(pagepathpostparams);
            postparams.AddRange(itemidpostparams);
            string contenttype;
            byte[] data = SendForm(path, postparams, out contenttype);
            // StartsWith lets a type with parameters after the media type still count as a file.
            if (!contenttype.StartsWith("application/octet-stream"))
            {
                return Encoding.UTF8.GetString(data);
            }

            try
            {
                // An existing file at filepath is overwritten.
                System.IO.File.WriteAllBytes(filepath, data);
            }
            catch (UnauthorizedAccessException)
            {
                throw Error(CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_UNAUTORIZED_ACCESS);
            }
            catch (IOException)
            {
                throw Error(CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_IO);
            }
            return String.Empty;
        }

        /// <summary>
        /// Sends the file as the multipart part "file" and returns the answer's text.
        /// </summary>
        public string UPLOAD(string path, string filepath, List<PostParam> postparams)
        {
            if (!System.IO.File.Exists(filepath))
            {
                throw Error(CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_TARGET_FILE_NOT_FOUND);
            }
            byte[] filedata;
            try
            {
                filedata = System.IO.File.ReadAllBytes(filepath);
            }
            catch (UnauthorizedAccessException)
            {
                throw Error(CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_UNAUTORIZED_ACCESS);
            }
            catch (IOException)
            {
                throw Error(CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_IO);
            }

            string boundary = "----SFAdmin" + DateTime.Now.Ticks.ToString("x");
            MemoryStream body = new MemoryStream();
            List<PostParam> fields = new List<PostParam>(_Credentials);
            fields.AddRange(postparams);
            // Each credential and job field becomes its own text part, with its value written as
            // it is, ahead of the single file part. The closing boundary with its two trailing
            // dashes ends the body.
            foreach (PostParam param in fields)
            {
                WriteText(body, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, param.Name, param.Value));
            }
            WriteText(body, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"file\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n", boundary, Path.GetFileName(filepath)));
            body.Write(filedata, 0, filedata.Length);
            WriteText(body, string.Format("\r\n--{0}--\r\n", boundary));

            HttpWebRequest request = CreateRequest(path, "POST");
            // The same boundary must appear in this header for the server to split the body into
            // its parts.
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            string contenttype;
            return Encoding.UTF8.GetString(Send(request, body.ToArray(), out contenttype));
        }

        protected void WriteText(Stream stream, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            stream.Write(data, 0, data.Length);
        }

        protected byte[] SendForm(string path, List<PostParam> postparams, out string contenttype)
        {
            List<PostParam> fields = new List<PostParam>(_Credentials);
            fields.AddRange(postparams);
            List<string> pairs = new List<string>();
            foreach (PostParam param in fields)
            {
                // Both name and value are percent-escaped, so a space becomes %20. A name that
                // occurs twice, like chkuser, is sent as two pairs.
                pairs.Add(Uri.EscapeDataString(param.Name) + "=" + Uri.EscapeDataString(param.Value));
            }

            HttpWebRequest request = CreateRequest(path, "POST");
            request.ContentType = "application/x-www-form-urlencoded";
            return Send(request, Encoding.UTF8.GetBytes(string.Join("&", pairs.ToArray())), out contenttype);
        }

        protected HttpWebRequest CreateRequest(string path, string method)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_BaseUrl + path);
            request.Method = method;
            request.Timeout = TIMEOUT;
            request.ReadWriteTimeout = TIMEOUT;
            // Each request opens its own connection, which closes after the answer.
            request.KeepAlive = false;
            // The devices are on the local network.
            request.Proxy = null;
            // The body is sent at once instead of waiting for a 100 Continue reply.
            request.ServicePoint.Expect100Continue = false;
            return request;
        }

        /// <summary>
        /// A time-out throws TimeOut; no answer at all throws ERROR_UNKNOWN_WEB.
        /// </summary>
        protected byte[] Send(HttpWebRequest request, byte[] body, out string contenttype)
        {
            try
            {
                if (body != null)
                {
                    // ContentLength must be set before the request stream is opened. The stream is
                    // closed before the response is requested.
                    request.ContentLength = body.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return ReadResponse(response, out contenttype);
                }
            }
            catch (WebException e)
            {
                TraceLog.GetTrace().TraceException(e);
                // Time-outs are mapped first and apart, so callers such as CheckHostIsScanFront
                // can rethrow them instead of reporting an invalid host.
                if (e.Status == WebExceptionStatus.Timeout)
                {
                    throw Error(CurrentStatus.TimeOut, AdminToolException.ERROR_TIMEOUT);
                }
                // An error status still carries a page to analyse.
                if (e.Response != null)
                {
                    // The answer's content type is passed on as well, so DOWNLOAD can still tell
                    // an error page from a file when the status is an error.
                    return ReadResponse((HttpWebResponse)e.Response, out contenttype);
                }
                // A failure with no response at all, such as a refused connection or an
                // unresolvable name, has no page and becomes ERROR_UNKNOWN_WEB.
                throw Error(CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_UNKNOWN_WEB);
            }
        }

        protected byte[] ReadResponse(HttpWebResponse response, out string contenttype)
        {
            // A missing content type becomes an empty string, so DOWNLOAD treats such an answer as
            // HTML instead of failing on null.
            contenttype = response.ContentType ?? string.Empty;
            using (Stream stream = response.GetResponseStream())
            using (MemoryStream data = new MemoryStream())
            {
                stream.CopyTo(data);
                return data.ToArray();
            }
        }

        /// <summary>
        /// Returns the exception without throwing it, so callers write throw Error(...). Its
        /// message is the standard text for the error number.
        /// </summary>
        public static AdminToolException Error(CurrentStatus status, int errorno)
        {
            return new AdminToolException(AdminToolException.ErrorNo2String(errorno), status, errorno);
        }
    }
}
