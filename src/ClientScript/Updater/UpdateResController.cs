/*
 * Runs the startup resource update. The constructor loads the loading panel through
 * UpdateWWWLoader. TryUpdate then reads the server config and starts the Update2 coroutine, which
 * compares a local integer version with the server's and downloads numbered package files one by
 * one into the device prefabs folder. Most outcomes go through UpdateEnd, which marks the run
 * finished, shows a failure alert when the result is not positive and reports the version or -1 to
 * the callback given to TryUpdate. The class also serves as IUpdateInfo for the panel. A second
 * coroutine, Update, instead compares per-file MD5 lists from Resources.csv.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Battle;
using JsonFx.Serialization;
using UnityEngine;

public class UpdateResController : IUpdateInfo
{
	/// <summary>
	/// Receives the final version number, or -1 on failure, plus an optional error text.
	/// </summary>
	public delegate void OnUpdateOKDelegete(int version, string failedMsg = null);

	private readonly MonoBehaviour context;

	private UpdateConfig config;

	private OnUpdateOKDelegete onUpdate;

	/// <summary>
	/// Set by UpdateEnd. It switches url and progress to their finished values and stops
	/// OnApplicationQuit from saving the MD5 list.
	/// </summary>
	private bool isEnd;

	private string msg;

	/// <summary>
	/// Reset by TryUpdate and filled in by the MD5-based Update: files to fetch and files saved so
	/// far.
	/// </summary>
	private int needUpdateCount;

	private int updateCount;

	private UpdateWWWLoader loader;

	private UpdateLoadingPanel updateView;

	/// <summary>
	/// MD5 list of the files on the device. Update builds it and replaces each entry once its file
	/// is saved, so UpdateEnd and OnApplicationQuit can persist partial progress.
	/// </summary>
	private MD5DataCollection localRes;

	/// <summary>
	/// Request for the package currently downloading in Update2. It is null between downloads,
	/// which makes url empty and progress 0.
	/// </summary>
	private WWW curWWW;

	public UpdateResController(MonoBehaviour context)
	{
		this.context = context;
		loader = new UpdateWWWLoader();
		loader.Setup(context);
		// The three atlases are queued before the view, so the loader fetches them first;
		// OpenLoadingViewResult runs once the view has loaded.
		loader.LoadView("UpdateView", "LoginBgViewAtlas|LoginViewAtlas|CommonViewAtlas", OpenLoadingViewResult);
	}

	/// <summary>
	/// Reads online.cfg from the writable device path, falling back to the copy in the package. Bad
	/// JSON is logged and, like a missing file, replaced by a default UpdateConfig. The result is
	/// always written back to the device path, so later runs read the device copy first.
	/// </summary>
	private void InitConfig()
	{
		string text = FileHelper.LoadFile(PathFilter.inst.devicePath + "/online.cfg");
		if (text == null)
		{
			text = FileHelper.LoadFile(PathFilter.inst.pkgPath + "/online.cfg");
		}
		if (text != null)
		{
			try
			{
				config = JsonReader.Deserialize<UpdateConfig>(text);
			}
			catch (Exception ex)
			{
				DebugUtil.LogError("JsonReader Deserialize Failed: json: " + text + "  err: " + ex);
			}
		}
		if (config == null)
		{
			config = new UpdateConfig();
		}
		FileHelper.SaveJsonConfig(PathFilter.inst.devicePath + "/online.cfg", config);
	}

	/// <summary>
	/// Loads config before starting the coroutine, because Update2 builds every server URL from
	/// config.url.
	/// </summary>
	public void TryUpdate(OnUpdateOKDelegete callBack)
	{
		onUpdate = callBack;
		InitConfig();
		needUpdateCount = 0;
		updateCount = 0;
		context.StartCoroutine(Update2());
	}

	private void OpenLoadingViewResult(object o = null)
	{
		GameObject gameObject = o as GameObject;
		updateView = gameObject.AddComponent<UpdateLoadingPanel>();
		// With no network the panel shows an alert whose action quits the application; the panel
		// is still configured and shown.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			updateView.Alter("updateView", delegate
			{
				Application.Quit();
			});
		}
		updateView.Config(this);
		updateView.Show(true);
	}

	/// <summary>
	/// Stores the text returned by message and writes it to the log.
	/// </summary>
	private void Info(string msg)
	{
		this.msg = msg;
		DebugUtil.Log(msg);
	}

	/// <summary>
	/// Version check plus MD5 diff. It reads version.txt from the device, then from the package (0
	/// if both are missing) and compares it with the server's. When the server is newer, it
	/// downloads every file whose MD5 differs or is absent locally.
	/// </summary>
	private IEnumerator Update()
	{
		Info("正在检查版本号...");
		string strVerLocal = null;
		using (WWW www = new WWW(PathFilter.inst.deviceLoadPath + "/version.txt"))
		{
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				strVerLocal = www.text;
			}
		}
		if (strVerLocal == null)
		{
			using (WWW wwwPkg = new WWW(PathFilter.inst.pkgPath + "/version.txt"))
			{
				yield return wwwPkg;
				if (!string.IsNullOrEmpty(wwwPkg.error))
				{
					DebugUtil.LogWarning("Load Version : " + PathFilter.inst.pkgPath + "/version.txt err:" + wwwPkg.error);
					strVerLocal = "0";
				}
				else
				{
					strVerLocal = wwwPkg.text;
				}
			}
		}
		DebugUtil.Log("local version : " + strVerLocal);
		int versionLocal;
		// A local file that does not parse as an integer counts as version 0, so any server
		// version above 0 triggers an update.
		if (!int.TryParse(strVerLocal, out versionLocal))
		{
			versionLocal = 0;
		}
		string strVerOL;
		using (WWW wwwVersion = new WWW(config.url + "/version.txt"))
		{
			yield return wwwVersion;
			if (!string.IsNullOrEmpty(wwwVersion.error))
			{
				DebugUtil.LogWarning(wwwVersion.error);
				UpdateEnd(-1, "Path >> " + config.url + "/version.txt error : " + wwwVersion.error);
				yield break;
			}
			strVerOL = wwwVersion.text;
		}
		DebugUtil.Log("online version: " + strVerOL);
		int versionOnline;
		if (!int.TryParse(strVerOL, out versionOnline))
		{
			DebugUtil.LogError("Parse Version Failed!");
			// This path stops without UpdateEnd, so the callback is not invoked.
			yield break;
		}
		// Equal versions, or a local version ahead of the server, end with the local version and
		// no downloads.
		if (versionOnline <= versionLocal)
		{
			if (versionOnline < versionLocal)
			{
				DebugUtil.LogWarning("local version higher than online!");
			}
			UpdateEnd(versionLocal);
			yield break;
		}
		Info("正在检查资源...");
		string strMD5Local = null;
		using (WWW wwwLocal2 = new WWW(PathFilter.inst.deviceLoadPath + "/Resources.csv"))
		{
			yield return wwwLocal2;
			if (string.IsNullOrEmpty(wwwLocal2.error))
			{
				strMD5Local = wwwLocal2.text;
			}
		}
		if (strMD5Local == null)
		{
			using (WWW wwwLocal = new WWW(PathFilter.inst.pkgPath + "/Resources.csv"))
			{
				yield return wwwLocal;
				if (!string.IsNullOrEmpty(wwwLocal.error))
				{
					DebugUtil.LogWarning(wwwLocal.error);
					strMD5Local = string.Empty;
				}
				else
				{
					strMD5Local = wwwLocal.text;
				}
			}
		}
		localRes = new MD5DataCollection(strMD5Local);
		string strMD5ol;
		using (WWW wwwOnline = new WWW(config.url + "/Resources.csv"))
		{
			yield return wwwOnline;
			if (!string.IsNullOrEmpty(wwwOnline.error))
			{
				DebugUtil.LogError(wwwOnline.error);
				UpdateEnd(-1, "Path >> " + config.url + "/Resources.csv error : " + wwwOnline.error);
				yield break;
			}
			strMD5ol = wwwOnline.text;
		}
		MD5DataCollection onlineRes = new MD5DataCollection(strMD5ol);
		Info("正在更新资源...");
		Dictionary<string, MD5Data> needUpdate = new Dictionary<string, MD5Data>();
		foreach (KeyValuePair<string, MD5Data> iter in onlineRes)
		{
			MD5Data onlineData = iter.Value;
			MD5Data localData;
			// A key missing locally or with a different MD5 is queued. For local a=x, b=y against
			// online a=x, b=z, c=w, it fetches b and c.
			if (!localRes.TryGetValue(iter.Key, out localData) || localData.md5 != onlineData.md5)
			{
				needUpdate.Add(onlineData.key, onlineData);
			}
		}
		needUpdateCount = needUpdate.Count;
		updateCount = 0;
		foreach (KeyValuePair<string, MD5Data> iter2 in needUpdate)
		{
			MD5Data onlineData2 = iter2.Value;
			// The key doubles as a relative path under /prefabs/ on both the server and the
			// device.
			string URL = config.url + "/prefabs/" + onlineData2.key;
			string escapeUrl = PathFilter.UrlEncode(URL);
			using (WWW wwwData = new WWW(escapeUrl))
			{
				yield return wwwData;
				if (!string.IsNullOrEmpty(wwwData.error))
				{
					DebugUtil.LogError(wwwData.error + " Failed @ " + escapeUrl);
					// Passing localRes makes UpdateEnd save the entries fetched before this
					// failure, so the next diff skips them.
					UpdateEnd(-1, "Path >> " + onlineData2.key + " error : " + wwwData.error, localRes);
					yield break;
				}
				bool saved = FileHelper.SaveFile(PathFilter.inst.devicePath + "/prefabs/" + onlineData2.key, wwwData.bytes);
				// Only a saved file updates localRes; a failed save keeps the old MD5, so that
				// file differs again on the next run.
				if (saved)
				{
					onlineData2.path = PathFilter.inst.deviceLoadPath + "/prefabs/" + onlineData2.key;
					updateCount++;
					localRes[iter2.Key] = onlineData2;
					DebugUtil.Log("Updated : " + onlineData2.path);
				}
			}
		}
		DebugUtil.Log("Update Count : " + updateCount);
		// The MD5 list is written before version.txt. An interruption between the two leaves the
		// old version, and the next run repeats the diff.
		localRes.Save(PathFilter.inst.devicePath + "/Resources.csv");
		FileHelper.SaveFile(PathFilter.inst.devicePath + "/version.txt", versionOnline.ToString());
		UpdateEnd(versionOnline);
	}

	/// <summary>
	/// Package-based update. version.txt only supplies the display string Driver.VersionShow
	/// (default 1.0.0). The comparison uses the integer in ver_out.txt, read from the device, then
	/// the package, else 0.
	/// </summary>
	private IEnumerator Update2()
	{
		Info("正在检查版本号...");
		string strVerShow = null;
		using (WWW www = new WWW(PathFilter.inst.deviceLoadPath + "/version.txt"))
		{
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				strVerShow = www.text;
			}
		}
		if (strVerShow == null)
		{
			using (WWW wwwPkg = new WWW(PathFilter.inst.pkgPath + "/version.txt"))
			{
				yield return wwwPkg;
				if (!string.IsNullOrEmpty(wwwPkg.error))
				{
					DebugUtil.LogWarning("Load Version : " + PathFilter.inst.pkgPath + "/version.txt err:" + wwwPkg.error);
					strVerShow = "1.0.0";
				}
				else
				{
					strVerShow = wwwPkg.text;
				}
			}
		}
		DebugUtil.Log("local version : " + strVerShow);
		Driver.VersionShow = strVerShow;
		Info("正在检查版本号...");
		string strVerLocal = null;
		using (WWW wwwVerOut = new WWW(PathFilter.inst.deviceLoadPath + "/ver_out.txt"))
		{
			yield return wwwVerOut;
			if (string.IsNullOrEmpty(wwwVerOut.error))
			{
				strVerLocal = wwwVerOut.text;
			}
		}
		if (strVerLocal == null)
		{
			using (WWW wwwPkgVerOut = new WWW(PathFilter.inst.pkgPath + "/ver_out.txt"))
			{
				yield return wwwPkgVerOut;
				if (!string.IsNullOrEmpty(wwwPkgVerOut.error))
				{
					DebugUtil.LogWarning("Load Version : " + PathFilter.inst.pkgPath + "/ver_out.txt err:" + wwwPkgVerOut.error);
					strVerLocal = "0";
				}
				else
				{
					strVerLocal = wwwPkgVerOut.text;
				}
			}
		}
		int versionLocal;
		// Non-numeric ver_out.txt counts as version 0.
		if (!int.TryParse(strVerLocal, out versionLocal))
		{
			versionLocal = 0;
		}
		string strVerOL;
		using (WWW wwwOnline = new WWW(config.url + "/ver_out.txt"))
		{
			yield return wwwOnline;
			if (!string.IsNullOrEmpty(wwwOnline.error))
			{
				DebugUtil.LogWarning(wwwOnline.error);
				UpdateEnd(-1, "Path >> " + config.url + "/ver_out.txt error : " + wwwOnline.error);
				yield break;
			}
			strVerOL = wwwOnline.text;
		}
		int versionOnline;
		if (!int.TryParse(strVerOL, out versionOnline))
		{
			DebugUtil.LogError("Parse Version Failed!");
			UpdateEnd(-1, "Parse Version Failed!");
			yield break;
		}
		if (versionOnline <= versionLocal)
		{
			if (versionOnline < versionLocal)
			{
				DebugUtil.LogWarning("local version higher than online!");
			}
			UpdateEnd(versionLocal);
			yield break;
		}
		// Only a gap of up to five packages is patched. For local 2 and online 8 the gap is 6, so
		// the panel alerts and the coroutine ends without UpdateEnd or the callback.
		if (versionOnline - versionLocal > 5)
		{
			updateView.Alter("无法找到更新资源，请直接下载最新的应用", Application.Quit);
			yield break;
		}
		Debug.LogWarning("Start Update : local " + versionLocal + "    online " + versionOnline);
		// Package update_i.pkg moves version i to i+1; for local 3 and online 5 the loop fetches
		// update_3.pkg and update_4.pkg.
		int i = versionLocal;
		while (i < versionOnline)
		{
			Info("正在更新..." + i);
			string updateUrl = config.url + "/update_" + i + ".pkg";
			using (WWW wwwPkgData = new WWW(updateUrl))
			{
				// Exposed through url and progress while this request is in flight.
				curWWW = wwwPkgData;
				yield return wwwPkgData;
				if (!string.IsNullOrEmpty(wwwPkgData.error))
				{
					Debug.LogError("update: " + updateUrl + "   err:" + wwwPkgData.error);
					curWWW = null;
					UpdateEnd(-1, "Path >> " + updateUrl + " error : " + wwwPkgData.error);
					yield break;
				}
				SavePkg(wwwPkgData.bytes);
				// ver_out.txt advances after each package, so an interrupted run resumes from the
				// first package not yet applied.
				FileHelper.SaveFile(PathFilter.inst.devicePath + "/ver_out.txt", (i + 1).ToString());
				curWWW = null;
			}
			i++;
		}
		UpdateEnd(versionOnline);
	}

	/// <summary>
	/// Package layout: an Int32 entry count, then per entry an Int32 byte size, a BinaryReader
	/// length-prefixed string key and that many bytes. Each entry is written to
	/// devicePath/prefabs/key, creating folders as needed.
	/// </summary>
	private void SavePkg(byte[] bytes)
	{
		using (MemoryStream stream = new MemoryStream(bytes))
		{
			using (BinaryReader reader = new BinaryReader(stream))
			{
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					int size = reader.ReadInt32();
					string key = reader.ReadString();
					byte[] content = reader.ReadBytes(size);
					string root = Path.GetFullPath(PathFilter.inst.devicePath + "/prefabs/");
					// An entry whose key resolves outside the prefabs folder, for example one
					// starting with ../, is logged and skipped. Its bytes were already read, so
					// the stream stays aligned for the next entry.
					if (!Path.GetFullPath(root + key).StartsWith(root))
					{
						DebugUtil.LogError("Invalid package entry: " + key);
						continue;
					}
					string path = Path.GetDirectoryName(PathFilter.inst.devicePath + "/prefabs/" + key);
					if (!Directory.Exists(path))
					{
						Directory.CreateDirectory(path);
					}
					File.WriteAllBytes(PathFilter.inst.devicePath + "/prefabs/" + key, content);
				}
			}
		}
	}

	/// <summary>
	/// Marks the run finished and optionally saves a partial MD5 list. It then invokes the callback
	/// and clears the login atlas material.
	/// </summary>
	private void UpdateEnd(int ret, string msg = null, MD5DataCollection md5DataCollection = null)
	{
		isEnd = true;
		if (md5DataCollection != null)
		{
			md5DataCollection.Save(PathFilter.inst.devicePath + "/Resources.csv");
		}
		// Any ret of 0 or less shows the failure alert with msg appended, and its action quits the
		// application. updateView is null until the panel has loaded, and then no alert is shown.
		if (ret <= 0 && updateView != null)
		{
			updateView.Alter("更新失败，请稍后重试" + ((msg != null) ? ": " + msg : string.Empty), delegate
			{
				Application.Quit();
			});
		}
		// onUpdate is set by TryUpdate; the callback gets the same ret and msg.
		onUpdate(ret, msg);
		ClearAtlasRef();
	}

	/// <summary>
	/// Fetches LoginViewAtlas through the loader and sets its spriteMaterial to null.
	/// </summary>
	private void ClearAtlasRef()
	{
		loader.GetUIAtlas("LoginViewAtlas", delegate(object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				UIAtlas component = gameObject.GetComponent<UIAtlas>();
				if (component != null)
				{
					component.spriteMaterial = null;
				}
			}
		});
	}

	public void ClearResources()
	{
		loader.DestroyAllResources();
	}

	public string UrlEncode(string url)
	{
		int pos = url.LastIndexOf('/');
		if (pos >= url.Length)
		{
			return url;
		}
		string head = url.Substring(0, pos + 1);
		string tail = url.Substring(pos + 1);
		tail = WWW.EscapeURL(tail).Replace("+", "%20");
		return head + tail;
	}

	/// <summary>
	/// After UpdateEnd this returns a completion text instead of a URL.
	/// </summary>
	public string url
	{
		get
		{
			if (isEnd)
			{
				return "更新完成，正在加载...";
			}
			return (!(curWWW == null)) ? curWWW.url : string.Empty;
		}
	}

	/// <summary>
	/// NaN marks the finished state, distinct from the 0 returned between downloads.
	/// </summary>
	public float progress
	{
		get
		{
			if (isEnd)
			{
				return float.NaN;
			}
			return (!(curWWW == null)) ? curWWW.progress : 0f;
		}
	}

	public string message
	{
		get
		{
			return msg ?? string.Empty;
		}
	}

	/// <summary>
	/// Saves the MD5 list only while a run is unfinished and localRes exists, keeping the files
	/// Update has already fetched.
	/// </summary>
	public void OnApplicationQuit()
	{
		if (!isEnd && localRes != null)
		{
			localRes.Save(PathFilter.inst.devicePath + "/Resources.csv");
		}
	}
}
