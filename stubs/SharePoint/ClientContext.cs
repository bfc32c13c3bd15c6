// Stand-in for Microsoft.SharePoint.Client, the SharePoint client object model, which no package
// registry serves. Loads and changes are queued, and ExecuteQuery sends each one to the site at
// Url (the site server in SiteServer/), a request <Query> of XML for each, and fills in what comes
// back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.SharePoint.Client
{
    public sealed class ClientContext : IDisposable
    {
        private readonly List<ClientObject> _pending = new List<ClientObject>();

        public ClientContext(string webFullUrl)
        {
            Url = webFullUrl.TrimEnd('/');
            Web = new Web(this);
        }

        public string Url { get; private set; }

        /// <summary>
        /// A NetworkCredential with a user name signs the requests in as that account; otherwise
        /// the site takes its current user.
        /// </summary>
        public ICredentials Credentials { get; set; }

        public Web Web { get; private set; }

        public void Load<T>(T clientObject, params Expression<Func<T, object>>[] retrievals) where T : ClientObject
        {
            Queue(clientObject);
        }

        public void ExecuteQuery()
        {
            List<ClientObject> pending = new List<ClientObject>(_pending);
            _pending.Clear();
            foreach (ClientObject clientObject in pending)
                clientObject.Fill(XElement.Parse(Encoding.UTF8.GetString(Send("POST", "/_vti_bin/client.svc/ProcessQuery", clientObject.Query()))));
        }

        public void Dispose()
        {
        }

        internal void Queue(ClientObject clientObject)
        {
            _pending.Add(clientObject);
        }

        internal byte[] Send(string method, string path, XElement body)
        {
            var request = (HttpWebRequest)WebRequest.Create(Url + path);
            request.Method = method;
            NetworkCredential credential = Credentials == null ? null : Credentials.GetCredential(new Uri(Url), "Basic");
            if (credential != null && !string.IsNullOrEmpty(credential.UserName))
                request.Headers["X-Account"] = string.IsNullOrEmpty(credential.Domain) ? credential.UserName : credential.Domain + "\\" + credential.UserName;
            if (body != null)
            {
                byte[] content = Encoding.UTF8.GetBytes(body.ToString());
                request.ContentType = "text/xml";
                using (Stream stream = request.GetRequestStream())
                    stream.Write(content, 0, content.Length);
            }
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var memory = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(memory);
                return memory.ToArray();
            }
        }
    }

    public abstract class ClientObject
    {
        internal ClientObject(ClientContext context)
        {
            Context = context;
        }

        internal ClientContext Context { get; private set; }

        internal abstract XElement Query();

        internal abstract void Fill(XElement result);
    }

    public sealed class ClientResult<T>
    {
        public T Value { get; internal set; }
    }
}
