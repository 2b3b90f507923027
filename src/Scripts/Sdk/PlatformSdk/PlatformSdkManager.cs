/*
 * Awake stores the instance in ins, so the static OpenPayView works only once the component has
 * woken and does nothing before that. Authorize keeps the returned key/value map for GetValue
 * until CleanLocalData empties it or a later successful Authorize replaces it. Pay and PayQuota
 * turn the SDK's bool into "payComplete" or "payCancel". The log methods send a fixed event name
 * plus an optional argument and report nothing back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 平台SDK桥：登录、支付、日志；SDK的结果交给callBackList
/// </summary>
public class PlatformSdkManager : MonoBehaviour
{
    public static PlatformSdkManager ins;

    public string serverId = "0";
    public int platformId;
    public List<Action<string>> callBackList = new List<Action<string>>();
    private Dictionary<string, string> values = new Dictionary<string, string>();

    private void Awake()
    {
        ins = this;
    }

    public static void OpenPayView(int type = 0)
    {
        if (ins != null)
        {
            ins.Pay(ins.serverId);
        }
    }

    private void CallBack(string type)
    {
        // Iterating a copy lets a callback add or remove entries in callBackList during the loop;
        // those changes apply from the next report.
        foreach (Action<string> callBack in callBackList.ToArray())
        {
            callBack(type);
        }
    }

    public void Authorize()
    {
        Dictionary<string, string> result = PlatformSdk.Sdk.Authorize();
        // A null result counts as a cancelled login and keeps the previously stored values.
        if (result == null)
        {
            CallBack("authorizeCancel");
            return;
        }
        values = result;
        CallBack("authorizeComplete");
    }

    public string GetValue(string key)
    {
        string value;
        // Missing keys give an empty string rather than null.
        return values.TryGetValue(key, out value) ? value : string.Empty;
    }

    public void Pay(string serverId)
    {
        // Pay without an amount passes 0 through PayQuota to the SDK.
        PayQuota(serverId, 0);
    }

    public void PayQuota(string serverId, int amount)
    {
        CallBack(PlatformSdk.Sdk.Pay(serverId, amount) ? "payComplete" : "payCancel");
    }

    public void VersionUpdate()
    {
        PlatformSdk.Sdk.Log("versionUpdate", string.Empty);
    }

    public void CleanLocalData()
    {
        values.Clear();
    }

    public void LoginServerLog(string serverId)
    {
        PlatformSdk.Sdk.Log("loginServer", serverId);
    }

    public void ActivityOpenLog()
    {
        PlatformSdk.Sdk.Log("activityOpen", string.Empty);
    }

    public void ActivityBeforeLoginLog()
    {
        PlatformSdk.Sdk.Log("activityBeforeLogin", string.Empty);
    }

    public void CreateRoleLog(string roleName)
    {
        PlatformSdk.Sdk.Log("createRole", roleName);
    }

    public void RoleLevelLog(int level)
    {
        PlatformSdk.Sdk.Log("roleLevel", level.ToString());
    }

    public void ShowSdk(string serverId)
    {
        PlatformSdk.Sdk.Log("showSdk", serverId);
    }

    public void ExitApp()
    {
        PlatformSdk.Sdk.Log("exitApp", string.Empty);
    }
}
