// Stand-in for UnityEngine.WWW: reads a local file (path or file:// url) at once; other urls fail with an error.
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
            if (url.StartsWith("file://")) return Uri.UnescapeDataString(url.Substring(7));
            return url.Contains("://") ? null : url;
        }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
        public void Dispose() { }
    }
}
