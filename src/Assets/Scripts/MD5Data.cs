/*
 * Holds entries of the form key,md5,path and gathers them into a dictionary keyed by key. The
 * dictionary is loaded from text with one entry per line and written back in the same layout,
 * either all at once with Save or line by line through OpenStream, Write and CloseStream.
 * createMd5 produces the lowercase hex digest stored in the md5 field.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class MD5Data
{
    public string key;
    public string md5;
    public string path;

    /// <summary>
    /// Exactly three comma-separated fields are required, so a blank line or a path containing a
    /// comma returns null. ToString writes the same layout back.
    /// </summary>
    public static MD5Data TryParse(string data)
    {
        string[] datas = data.Split(new char[] { ',' });
        if(datas.Length != 3)
        {
            return null;
        }
        MD5Data md5 = new MD5Data();
        md5.key = datas[0];
        md5.md5 = datas[1];
        md5.path = datas[2];
        return md5;
    }

    public static string createMd5(string checkString)
    {
        MD5CryptoServiceProvider md5Generator = new MD5CryptoServiceProvider();
        byte[] dst = Encoding.UTF8.GetBytes(checkString);
        byte[] bytes = md5Generator.ComputeHash(dst);
        // BitConverter gives "AB-CD-..."; removing the dashes and lowering the case yields 32
        // lowercase hex characters for the 16-byte digest.
        return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLower();
    }

    public override string ToString()
    {
        return key + "," + md5 + "," + path;
    }
}

public class MD5DataCollection : Dictionary<string, MD5Data>
{
    public MD5DataCollection() { }

    public MD5DataCollection(string content)
    {
        Init(content);
    }

    /// <summary>
    /// Clears first, so content replaces the entries rather than merging with them. CRLF is
    /// normalized so no trailing '\r' ends up in path. A repeated key makes Add throw, which is
    /// logged, and the first entry stays.
    /// </summary>
    public void Init(string content)
    {
        Clear();
        if (string.IsNullOrEmpty(content))
        {
            return;
        }
        content = content.Replace("\r\n", "\n");
        string[] lines = content.Split(new char[] { '\n' });
        for (int i = 0; i < lines.Length; i++)
        {
            MD5Data md5 = MD5Data.TryParse(lines[i]);
            if(md5 != null)
            {
                try
                {
                    this.Add(md5.key, md5);
                }
                catch (Exception)
                {
                    DebugUtil.LogWarning(md5.key + "  duplicate!");
                }
            }
        }
    }

    /// <summary>
    /// Overwrites the file, writing entries in the dictionary's enumeration order.
    /// </summary>
    public void Save(string path)
    {
        StreamWriter writer = null;
        try
        {
            writer = new StreamWriter(path);
            foreach (MD5Data data in this.Values)
            {
                string line = data.ToString();
                writer.WriteLine(line);
            }
        }
        catch (Exception e)
        {
            DebugUtil.LogWarning("save md5 file err: " + e);
        }
        finally
        {
            if (writer != null)
            {
                writer.Flush();
                writer.Close();
            }
        }
    }

    /// <summary>
    /// Open stream kept between OpenStream and CloseStream. Write does nothing while it is null,
    /// including after OpenStream failed. Written lines are flushed to disk by CloseStream.
    /// </summary>
    private StreamWriter writer;
    public void OpenStream(string path)
    {
        try
        {
            writer = new StreamWriter(path);
        }
        catch (Exception e)
        {
            DebugUtil.LogWarning("save md5 file err: " + e);
        }
    }

    public void Write(string line)
    {
        if (writer != null)
        {
            writer.WriteLine(line);
        }
    }

    public void CloseStream()
    {
        if (writer != null)
        {
            writer.Flush();
            writer.Close();
            writer = null;
        }
    }

}
