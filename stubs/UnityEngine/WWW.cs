// Stand-in for UnityEngine.WWW: reads a local file at once (path or file:// url; http(s)://host/path reads <UNITY_CDN, default <assets>/cdn>/host/path).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        AssetBundle bundle;
        public string url { get; }
        public byte[] bytes { get; }
        public string error { get; }
        public bool isDone => true;
        public float progress => 1;
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        public AssetBundle assetBundle => bundle ??= bytes == null ? null : AssetBundle.Read(url, text);

        public WWW(string url)
        {
            this.url = url;
            string path = Path(url);
            if (path == null) error = "unsupported url: " + url;
            else if (!File.Exists(path)) error = "Couldn't open file " + path;
            else bytes = File.ReadAllBytes(path);
        }

        static string Path(string url)
        {
            if (url.StartsWith("file://")) url = Uri.UnescapeDataString(url.Substring(7));
            else if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                var u = new Uri(url);
                url = System.IO.Path.Combine(Environment.GetEnvironmentVariable("UNITY_CDN") ?? System.IO.Path.Combine(Application.dataPath, "cdn"), u.Host + Uri.UnescapeDataString(u.AbsolutePath));
            }
            else if (url.Contains("://")) return null;
            return System.IO.Path.GetFullPath(url);
        }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
        /// <summary>
        /// Does nothing, since the file was read whole in the constructor; Unity's Dispose stops a
        /// download still in progress.
        /// </summary>
        public void Dispose() { }
    }
}
