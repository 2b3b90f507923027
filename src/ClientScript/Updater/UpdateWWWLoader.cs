/*
 * Loads UI asset bundles, text or bytes through WWW, one request at a time. StartLoad queues a
 * LoadTask. A single LoadResource coroutine, guarded by inProgressTask, handles the head of the
 * queue, and LoadNext dequeues it and starts the next one, so callbacks fire in request order.
 * Asset results are instantiated inactive and cached in loadedSource by path. LoadView queues a
 * view's atlases, then the view, and rebinds its sprites and labels to the loaded atlases and
 * fonts. Setup must run first, as it creates the queue and the cache.
 */
using System.Collections;
using System.Collections.Generic;
using Battle;
using UnityEngine;

public class UpdateWWWLoader
{
	public delegate void GameObjectLoadHandler(GameObject go);

	public delegate void LoadCallback(object obj);

	public enum LoadType
	{
		text,
		bytes,
		asset
	}

	public class LoadTask
	{
		public string path;

		public AsyncOperation operation;

		public LoadCallback callback;

		public LoadType loadType;

		public LoadTask(string path, LoadType loadType, LoadCallback callback)
		{
			this.path = path;
			this.loadType = loadType;
			this.callback = callback;
		}
	}

	private const string uiViewKeyHead = "ui/view/";

	private const string uiAtlasKeyHead = "ui/atlas/";

	private const string uiFontKeyHead = "ui/font/";

	private MonoBehaviour ticker;

	private Queue<LoadTask> taskQueue;

	/// <summary>
	/// Head of the queue, read again after each yield.
	/// </summary>
	private LoadTask mTask;

	/// <summary>
	/// Non-null while a coroutine owns the queue head; CheckCacheAndLoad starts nothing while it is
	/// set.
	/// </summary>
	private LoadTask inProgressTask;

	/// <summary>
	/// Instantiated assets keyed by their resource path.
	/// </summary>
	private Dictionary<string, UnityEngine.Object> loadedSource;

	/// <summary>
	/// TrueType font taken from the FontView; ReplaceFont gives it to labels that have no bitmap
	/// font.
	/// </summary>
	private Font commonFont;

	private GameObject updateGO;

	/// <summary>
	/// Scene object names that CollectDelete looks up.
	/// </summary>
	private string[] needToDelete = new string[4]
	{
		"FontView",
		"LoginBgViewAtlas",
		"LoginViewAtlas",
		"CommonViewAtlas"
	};

	public UpdateWWWLoader()
	{
	}

	/// <summary>
	/// Creates the queue and cache, then queues the FontView load, whose callback reads the font
	/// from the child named fontLabel.
	/// </summary>
	public void Setup(MonoBehaviour tickI)
	{
		ticker = tickI;
		taskQueue = new Queue<LoadTask>();
		loadedSource = new Dictionary<string, UnityEngine.Object>();
		if (updateGO != null)
		{
			DestroyHelper.Destroy(updateGO);
			updateGO = new GameObject();
			updateGO.name = "UpdateGO";
		}
		LoadView("FontView", string.Empty, delegate(object o)
		{
			DebugUtil.Log("Load Font [down]");
			GameObject gameObject = o as GameObject;
			UILabel component = gameObject.transform.FindChild("fontLabel").GetComponent<UILabel>();
			commonFont = component.trueTypeFont;
			if (commonFont == null)
			{
				DebugUtil.LogError("Load Font Failed!");
			}
		});
	}

	private void StartLoad(LoadTask loadTask)
	{
		taskQueue.Enqueue(loadTask);
		CheckCacheAndLoad();
	}

	private void CheckCacheAndLoad()
	{
		// A busy loader starts nothing here; LoadNext picks the task up once the current one
		// finishes.
		if (inProgressTask == null && taskQueue.Count > 0)
		{
			ticker.StartCoroutine(LoadResource());
		}
	}

	private IEnumerator LoadResource()
	{
		// Peek, not Dequeue: the task stays at the head until LoadNext removes it, which keeps
		// inProgressTask and the queue in step.
		mTask = taskQueue.Peek();
		inProgressTask = mTask;
		// A cached asset is returned without a request. StartCoroutine runs up to the first yield
		// at once, so this callback fires inside StartLoad.
		if (mTask.loadType == LoadType.asset && loadedSource.ContainsKey(mTask.path))
		{
			if (mTask.callback != null)
			{
				mTask.callback(loadedSource[mTask.path]);
			}
			LoadNext();
			yield break;
		}
		string fixPath = mTask.path;
		using (WWW www = new WWW(fixPath))
		{
			yield return www;
			mTask = taskQueue.Peek();
			// A failed request is logged, its callback is never called, and the queue moves on.
			if (!string.IsNullOrEmpty(www.error))
			{
				DebugUtil.LogError(fixPath + ": " + www.error);
				LoadNext();
				yield break;
			}
			switch (mTask.loadType)
			{
			case LoadType.text:
				if (mTask.callback != null)
				{
					mTask.callback(www.text);
				}
				break;
			case LoadType.bytes:
				if (mTask.callback != null)
				{
					mTask.callback(www.bytes);
				}
				break;
			case LoadType.asset:
			{
				UnityEngine.Object asset = www.assetBundle.mainAsset;
				GameObject gameObject = UnityEngine.Object.Instantiate(asset) as GameObject;
				// The instance is stored inactive and cached, so a later request for the same path
				// gets this object rather than a new copy.
				gameObject.SetActive(false);
				loadedSource.Add(mTask.path, gameObject);
				if (mTask.callback != null)
				{
					mTask.callback(gameObject);
				}
				break;
			}
			}
			www.assetBundle.Unload(false);
		}
		LoadNext();
	}

	private void LoadNext()
	{
		// Clears the busy flag before dequeuing so that CheckCacheAndLoad can start the next task.
		inProgressTask = null;
		taskQueue.Dequeue();
		CheckCacheAndLoad();
	}

	/// <summary>
	/// Destroys every cached instance and empties the cache, so later requests load again.
	/// </summary>
	public void DestroyAllResources()
	{
		foreach (KeyValuePair<string, UnityEngine.Object> iter in loadedSource)
		{
			DestroyHelper.Destroy(iter.Value);
		}
		loadedSource.Clear();
	}

	/// <summary>
	/// Returns null for a null or empty path or for a path not in the cache.
	/// </summary>
	public UnityEngine.Object GetExistObject(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}
		UnityEngine.Object value = null;
		loadedSource.TryGetValue(path, out value);
		return value;
	}

	private string GetUIResPath(string keyHead, string name)
	{
		// For keyHead ui/atlas/ and name CommonViewAtlas, the key passed to Driver.GetPath is
		// ui/atlas/CommonViewAtlas.assetbundle.
		string key = keyHead + name + ".assetbundle";
		return Driver.GetPath(key);
	}

	/// <summary>
	/// Returns a cached view at once; otherwise it queues an asset load that renames the instance
	/// to name before the callback. An empty name or path does nothing and never calls back.
	/// </summary>
	public void GetUIView(string name, LoadCallback CallBack)
	{
		if (!string.IsNullOrEmpty(name))
		{
			string uIResPath = GetUIResPath("ui/view/", name);
			if (!string.IsNullOrEmpty(uIResPath))
			{
				UnityEngine.Object existObject = GetExistObject(uIResPath);
				if (existObject != null)
				{
					CallBack(existObject);
				}
				else
				{
					LoadTask loadTask = new LoadTask(uIResPath, LoadType.asset, delegate(object o)
					{
						DebugUtil.Log("Geted UI View : " + name);
						GameObject gameObject = o as GameObject;
						if (gameObject == null)
						{
							DebugUtil.LogError("??Geted UI View : " + name);
							return;
						}
						gameObject.name = name;
						CallBack(gameObject);
					});
					StartLoad(loadTask);
				}
			}
		}
	}

	public void GetUIAtlas(string name, LoadCallback CallBack)
	{
		if (!string.IsNullOrEmpty(name))
		{
			string uIResPath = GetUIResPath("ui/atlas/", name);
			if (!string.IsNullOrEmpty(uIResPath))
			{
				UnityEngine.Object existObject = GetExistObject(name);
				if (existObject != null)
				{
					CallBack(existObject);
				}
				else
				{
					LoadTask loadTask = new LoadTask(uIResPath, LoadType.asset, delegate(object o)
					{
						GameObject gameObject = o as GameObject;
						if (!(gameObject == null))
						{
							gameObject.name = name;
							CallBack(gameObject);
						}
					});
					StartLoad(loadTask);
				}
			}
		}
	}

	public void LoadView(string viewName, string atlasName, LoadCallback CallBack)
	{
		// "A|B" queues atlases A and B. An empty atlasName splits into one empty name, which
		// GetUIAtlas ignores.
		string[] array = atlasName.Split('|');
		if (array != null && array.Length > 0)
		{
			string[] array2 = array;
			foreach (string name in array2)
			{
				GetUIAtlas(name, delegate
				{
					DebugUtil.Log("Loaded Atlas" + name);
				});
			}
		}
		GetUIView(viewName, delegate(object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (gameObject == null)
			{
				DebugUtil.LogError("Load UI Failed");
			}
			else
			{
				// Includes inactive children. Each sprite with an atlas is pointed at the loaded
				// atlas of the same name; each label gets the loaded bitmap font of the same name,
				// or else the common font.
				UISprite[] componentsInChildren = gameObject.GetComponentsInChildren<UISprite>(true);
				UISprite[] array3 = componentsInChildren;
				foreach (UISprite uISprite in array3)
				{
					if (uISprite.atlas != null)
					{
						LoadAtlas(uISprite);
					}
				}
				UILabel[] componentsInChildren2 = gameObject.GetComponentsInChildren<UILabel>(true);
				UILabel[] array4 = componentsInChildren2;
				foreach (UILabel lab in array4)
				{
					if (lab.bitmapFont != null)
					{
						LoadFont(lab);
					}
					else
					{
						ReplaceFont(lab);
					}
				}
				// The callback gets the view once the rebinding loads are requested, which may be
				// before they finish.
				CallBack(obj);
			}
		});
	}

	public void ReplaceFont(UILabel lab)
	{
		if (commonFont != null)
		{
			lab.trueTypeFont = commonFont;
		}
	}

	private void LoadAtlas(UISprite s)
	{
		string atlasName = s.atlas.name;
		GetUIAtlas(atlasName, delegate(object o)
		{
			GameObject gameObject = o as GameObject;
			if (gameObject == null)
			{
				DebugUtil.LogError("atlasGo  == null");
			}
			else
			{
				UIAtlas component = gameObject.GetComponent<UIAtlas>();
				if (component != null)
				{
					s.atlas = component;
				}
			}
		});
	}

	private void GetUIFont(string name, LoadCallback callback = null)
	{
		if (!string.IsNullOrEmpty(name))
		{
			string uIResPath = GetUIResPath("ui/font/", name);
			if (uIResPath != null)
			{
				UnityEngine.Object existObject = GetExistObject(uIResPath);
				if (existObject != null)
				{
					GameObject obj = existObject as GameObject;
					if (callback != null)
					{
						callback(obj);
					}
				}
				else
				{
					LoadTask loadTask = new LoadTask(uIResPath, LoadType.asset, delegate(object o)
					{
						GameObject gameObject = o as GameObject;
						if (gameObject == null)
						{
							DebugUtil.LogError("Load Font Failed!!");
							return;
						}
						gameObject.name = name;
						callback(gameObject);
					});
					StartLoad(loadTask);
				}
			}
		}
	}

	/// <summary>
	/// Parents the object under updateGO, or destroys it at once when there is no updateGO; returns
	/// whether it was kept.
	/// </summary>
	private bool Add2Delete(GameObject go)
	{
		if (updateGO == null)
		{
			DestroyHelper.Destroy(go);
			return false;
		}
		go.transform.parent = updateGO.transform;
		return true;
	}

	private void LoadFont(UILabel l)
	{
		string lName = l.bitmapFont.name;
		GetUIFont(lName, delegate(object o)
		{
			GameObject gameObject = o as GameObject;
			if (gameObject == null)
			{
				DebugUtil.LogError("Load Font ??? : " + lName);
			}
			else
			{
				UIFont component = gameObject.GetComponent<UIFont>();
				if (component != null)
				{
					l.bitmapFont = component;
				}
			}
		});
	}

	/// <summary>
	/// Finds each name in needToDelete in the scene and hands the result to Add2Delete.
	/// </summary>
	public void CollectDelete()
	{
		string[] array = needToDelete;
		foreach (string name in array)
		{
			GameObject gameObject = GameObject.Find(name);
			if (gameObject != null)
			{
				DebugUtil.LogError("Find " + name);
			}
			Add2Delete(gameObject);
		}
	}
}
