/*
 * Reads and writes files for the game. LoadFile fetches text through a WWW request. The SaveFile
 * overloads write text or bytes after creating the target directory, and SaveJsonConfig serializes
 * an object with JsonFx and hands the result to the text overload. Failures are logged and
 * reported as null or false instead of being thrown.
 */
using System;
using System.IO;
using JsonFx.Serialization;
using UnityEngine;

public class FileHelper
{
    public static string LoadFile(string path)
    {
        WWW w = new WWW(path);
        while (!w.isDone) { }
        if(string.IsNullOrEmpty(w.error)){
            return w.text;
        }
        DebugUtil.Log(string.Format("Path: {0} LoadFile Error {1}", path, w.error));
        return null;
    }

    public static bool SaveFile(string path, string content)
    {
        StreamWriter sw = null;
        try
        {
            string dir = Path.GetDirectoryName(path);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // false means overwrite; the finally block flushes and closes, so the text reaches
            // disk even on the return-true path.
            sw = new StreamWriter(path, false);
            sw.Write(content);
            return true;
        }
        catch (Exception e)
        {
            DebugUtil.LogWarning(e + "\n" + "path >>>> " + path + "  content >>>> " + content);
            return false;
        }
        finally
        {
            if (sw != null)
            {
                sw.Flush();
                sw.Close();
            }
        }
    }

    public static bool SaveFile(string path, byte[] content)
    {
        try
        {
            string dir = Path.GetDirectoryName(path);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllBytes(path, content);
            return true;
        }
        catch (Exception e)
        {
            DebugUtil.LogWarning(e + "\n" + "path >>>> " + path + "  content >>>> " + content);
            return false;
        }
    }

    public static void SaveJsonConfig<T>(string path, T t)
    {
        try
        {
            string json = JsonWriter.Serialize(t);
            // SaveFile's bool result is dropped; only serialization exceptions reach this catch,
            // since SaveFile catches its own.
            SaveFile(path, json);
        }
        catch (Exception e)
        {
            DebugUtil.LogWarning(e);
        }
    }
}
