// Stand-in for the Unity engine's WWW (engine not rebuilt): a real HTTP GET, or a form POST; a coroutine yielding it
// resumes the next frame with the answer.
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : System.IDisposable
    {
        readonly Task<(string text, string error)> request;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form) { request = UnityWebRequest.Send(url, form?.fields); }

        public bool isDone => request.IsCompleted;
        public string text => request.Result.text;
        public string error => request.Result.error;

        internal void Wait() => request.Wait();
        public void Dispose() { }
    }
}
