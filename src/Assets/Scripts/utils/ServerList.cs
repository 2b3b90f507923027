/*
 * Downloads the server list text for one fixed platform key from a path relative to the update
 * config URL, keeps every line that has no '#' as a raw entry, then calls the caller's callback.
 * Setup polls the request until it reports done, reads all lines, and calls the callback from
 * finally, so it fires even when the download or the reading throws. GetServerList returns the
 * stored list, which LoginServerPanel parses into ServerInfo records.
 */
using System;
using System.IO;

using System.Collections.Generic;
using UnityEngine;
using Utils;


/// <summary>
/// 服务器列表下载
/// </summary>
public class ServerList : Battle.Singleton<ServerList>
{
	List<string> servers = new List<string>();

    /**
     * 初始化
     */
    public void Setup(ServerListDelegate callBack)
    {
        FileStream fileStream = null;
        StreamReader fileReader = null;

        try
        {
            string platform = string.Empty;
            platform = "android_cn_sl";
            UpdateConfig updateConfig = new UpdateConfig();
            string url = updateConfig.url + "/../../serverList/" + platform;
            WWW www = new WWW(url);
            while (true)
            {
                if (www.isDone)
                {
                    System.IO.MemoryStream data = new System.IO.MemoryStream(www.bytes);
                    fileReader = new StreamReader(data);
                    break;
                }
            }

            // The list is reset only after the download finished, so a repeated Setup does not
            // append to an earlier list, and a throw before this point leaves the previous list in
            // place.
            servers = new List<string>();
            string strLine = fileReader.ReadLine();
            while (strLine != null)
            {
                if (!strLine.Contains("#"))
                {
                    servers.Add(strLine);
                }
                strLine = fileReader.ReadLine();
            }
        }
        catch (Exception e)
        {
            DebugUtil.LogError(e + " serverList读取错误！！！");
        }
        finally
        {
            if (fileStream != null)
            {
                fileStream.Close();
            }
            if (fileReader != null)
            {
                fileReader.Close();
            }
            callBack();
        }
    }

    // 获取可用服务器列表
    public List<string> GetServerList()
    {
        return servers;
    }
    public delegate void ServerListDelegate();
}
