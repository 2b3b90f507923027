/*
 * A singleton, created on first access, that builds load URLs for game files. It prefers a copy
 * under the persistent data path and falls back to the packaged assets inside the application
 * archive. UrlEncode escapes the file-name part of a URL.
 */
using UnityEngine;
using System.IO;

public class PathFilter {

    public const string HEADER = "file:///";
    public const string PREFABS = "/prefabs/";
    public const string VERSION = "/version.txt";
    public const string VERSION_CDN = "/ver_out.txt";
    public const string RESOURCES = "/Resources.csv";
    public const string ONLINE_CFG = "/online.cfg";
    public const string LOGO = "ui/view/LogoView.assetbundle";
    public const string LOADING = "ui/view/LoadingView.assetbundle";
    public const string LOGO_ATLAS = "ui/atlas/LogoView.assetbundle";
    public const string LOADING_ATLAS = "ui/atlas/LoginViewAtlas.assetbundle";

    public string pkgPath;
    public string devicePath;
    public string deviceLoadPath;

    private static PathFilter _inst;

    private PathFilter()
    {
        InitPath();
    }

    void InitPath()
    {
        pkgPath = "jar:file://" + Application.dataPath + "!/assets";
        devicePath = Application.persistentDataPath;
        deviceLoadPath = HEADER + devicePath;
    }

    public static PathFilter inst
    {
        get 
        {
            return _inst ?? (_inst = new PathFilter());
        }
    }

    public string GetPrefabsUrl(string ends)
    {
        // For ends "ui/a.assetbundle", an existing file at devicePath +
        // "/prefabs/ui/a.assetbundle" gives deviceLoadPath plus the same suffix; otherwise the
        // packaged URL is returned.
        if(File.Exists(devicePath + PREFABS + ends))
        {
            return deviceLoadPath + PREFABS + ends;
        }
        return pkgPath + PREFABS + ends;
    }

    public static string UrlEncode(string url)
    {
        int end = url.LastIndexOf('/');
        if (end >= url.Length)
        {
            return url;
        }
        // Only the text after the last '/' is escaped; a URL without '/' has end -1, so it is
        // escaped whole. EscapeURL writes spaces as '+', which become "%20": "a/b c.txt" gives
        // "a/b%20c.txt".
        string path = url.Substring(0, end + 1);
        string file = url.Substring(end + 1);
        file = WWW.EscapeURL(file).Replace("+", "%20");

        return path + file;
    }
}
