// Stand-in for the Unity engine's HTTP classes: UnityWebRequest (UnityEngine.Networking), WWW and WWWForm.
// They do real HTTP through HttpClient on a worker thread; results are taken over on the main thread
// (UnityWebRequest's operation completes at the start of a frame, WWW.isDone turns true when the answer
// is in). As in Unity, UnityWebRequest.isError means a system error (no connection), not an HTTP status,
// while WWW.error also reports HTTP statuses of 400 and above.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public interface IMultipartFormSection
    {
        string sectionName { get; }
        byte[] sectionData { get; }
        string contentType { get; }
    }

    public class MultipartFormDataSection : IMultipartFormSection
    {
        public string sectionName { get; }
        public byte[] sectionData { get; }
        public string contentType { get; }
        public MultipartFormDataSection(string data) : this(null, data) { }
        public MultipartFormDataSection(string name, string data)
        {
            sectionName = name;
            sectionData = System.Text.Encoding.UTF8.GetBytes(data ?? "");
            contentType = "text/plain; charset=utf-8";
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequest : IDisposable
    {
        internal static readonly HttpClient s_Client = new HttpClient();
        readonly HttpRequestMessage m_Request;
        public string url { get; }
        public string method { get; }
        public bool isDone { get; private set; }
        public bool isError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        UnityWebRequest(string url, HttpMethod method, HttpContent content)
        {
            this.url = url;
            this.method = method.Method;
            m_Request = new HttpRequestMessage(method, url) { Content = content };
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, HttpMethod.Get, null);
        public static UnityWebRequest Put(string uri, byte[] bodyData) => new UnityWebRequest(uri, HttpMethod.Put, new ByteArrayContent(bodyData ?? new byte[0]));
        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
        {
            var form = new MultipartFormDataContent();
            foreach (IMultipartFormSection s in multipartFormSections)
            {
                var part = new ByteArrayContent(s.sectionData);
                part.Headers.TryAddWithoutValidation("Content-Type", s.contentType);
                if (string.IsNullOrEmpty(s.sectionName)) form.Add(part);
                else form.Add(part, s.sectionName);
            }
            return new UnityWebRequest(uri, HttpMethod.Post, form);
        }

        /// <summary>Starts the request; the operation is done, with the results set, at the start of a later frame.</summary>
        public AsyncOperation Send()
        {
            var op = new AsyncOperation();
            Task<(long, byte[])> task = Task.Run(async () =>
            {
                using HttpResponseMessage r = await s_Client.SendAsync(m_Request);
                return ((long)r.StatusCode, await r.Content.ReadAsByteArrayAsync());
            });
            Action poll = null;
            poll = () =>
            {
                if (!task.IsCompleted) return;
                Engine.BeforeUpdate -= poll;
                if (task.IsCompletedSuccessfully) (responseCode, downloadHandler.data) = task.Result;
                else { isError = true; error = task.Exception?.GetBaseException().Message ?? "Request aborted"; }
                isDone = true;
                op.Complete();
            };
            Engine.BeforeUpdate += poll;
            return op;
        }
        public AsyncOperation SendWebRequest() => Send();

        /// <summary>
        /// Only the request message is disposed here, and the task started by Send is not
        /// cancelled; Unity's Dispose also aborts a request that is still in flight.
        /// </summary>
        public void Dispose() { m_Request.Dispose(); }
    }
}

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
    }

    /// <summary>Starts its request when made: GET, or POST of the form's fields (url-encoded) when a form is given.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Task<HttpResponseMessage> m_Task;
        byte[] m_Bytes;
        string m_Error;
        bool m_Read;
        public string url { get; }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            HttpClient client = Networking.UnityWebRequest.s_Client;
            m_Task = form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form.m_Fields));
        }

        public bool isDone => m_Task.IsCompleted;
        public override bool keepWaiting => !isDone;

        void Read()
        {
            if (m_Read || !isDone) return;
            m_Read = true;
            if (!m_Task.IsCompletedSuccessfully) { m_Error = m_Task.Exception?.GetBaseException().Message ?? "Request aborted"; return; }
            HttpResponseMessage r = m_Task.Result;
            m_Bytes = r.Content.ReadAsByteArrayAsync().Result;
            if ((int)r.StatusCode >= 400) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
        }
        public string error { get { Read(); return m_Error; } }
        public byte[] bytes { get { Read(); return m_Bytes ?? new byte[0]; } }
        public string text { get { Read(); return m_Bytes == null ? "" : System.Text.Encoding.UTF8.GetString(m_Bytes); } }

        /// <summary>
        /// Empty in this stub, so the HttpClient request keeps running; in Unity, disposing a WWW
        /// aborts a download still under way and frees its resources.
        /// </summary>
        public void Dispose() { }
    }
}
