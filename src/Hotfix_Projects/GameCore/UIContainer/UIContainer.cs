/*
 * A BaseView that finds UI children by name through GameUITools, keyed by its own path under the
 * UI root. The typed, batch and numbered-range lookups are built on the single-name Find. Dispose
 * clears fields through RecycleUtil before running the base dispose. OnDestroy calls Dispose
 * during play unless the application is quitting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自动找子节点
/// 自动管理pools
/// 功能：记录UI对象的变量，被其他我管理的容器构造，包括BaseView/PopContainer
///      用来代替View，可以嵌套在View中
/// </summary>
public class UIContainer : BaseView {

    public object date;
	
    public UIContainer() { }
    
    private string mFullName;
    public string fullName
    {
        get
        {
            // The path is computed on first read and cached. It walks up to GameUITools.uiRoot
            // prepending names, so root/Panel/Item(Clone) gives Panel/Item/ with a trailing slash
            // and no (Clone). Off the root, the path stays empty and is rebuilt on every read, and
            // a cached path is not updated if the object moves.
            if (string.IsNullOrEmpty(mFullName)) {
				mFullName = string.Empty;
				//取得根节点
				Transform root = GameUITools.uiRoot.gameObject.transform;				
				Transform p = gameObject.transform;
				while (p != root)
				{
					mFullName = p.name+"/"+mFullName;
					p = p.parent;
					if (p == null)//已经不再根节点之下
					{
						mFullName = string.Empty;
						break;
					}
				}
                mFullName = mFullName.Replace("(Clone)", string.Empty);
			}
            return mFullName;
        }
    }

    public GameObject Find(string name) {
        return GameUITools.FindByName(gameObject, fullName, name);
    }

    /// <summary>
    /// 强制重建一下GameUITools的缓存
    /// </summary>
    public void RebuildNameMap() {
        GameUITools.RebuildNameMap(gameObject, fullName);
    }

    public T Find<T>(string name) where T : Component
    {
        GameObject go = Find(name);
        if (go != null)
        {
            // AddMissingComponent returns the existing component or adds a new one to the found
            // object; a name that is not found gives null.
            T tf = NGUITools.AddMissingComponent<T>(go); 
            return tf;
        }
        return null;
    }

    public List<GameObject> Find(params string[] names) {
        List<GameObject> ls = new List<GameObject>();
        foreach (var item in names)
        {
            ls.Add(Find(item));
        }

        return ls;
    }

    public List<T> Find<T>(params string[] names) where T : Component
    {
        List<T> ls = new List<T>();

        foreach (var item in names)
        {
            ls.Add(Find<T>(item));
        }

        return ls;
    }

    /// <summary>
    /// Both bounds are inclusive: ("btn", 1, 3) looks up btn1, btn2 and btn3, and begin above end
    /// gives an empty list.
    /// </summary>
    public List<GameObject> Find(string name, int begin, int end) {
        List<string> names = new List<string>();
        for (int i = begin; i <= end; i++)
        {
            names.Add(name + i);
        }

        return Find(names.ToArray());
    }

    public List<T> Find<T>(string name, int begin, int end) where T : Component
    {
        List<string> names = new List<string>();
        for (int i = begin; i <= end; i++) {
            names.Add(name + i);
        }

        return Find<T>(names.ToArray());
    }

    public void AddChild(GameObject go)
    {
        GameUITools.ToTop(gameObject, go, true);
        GameUITools.AddChild(gameObject, go);
    }

    public GameObject FindChild(string name) {
        return GameUITools.FindChild(gameObject, name);
    }

    public T FindChild<T>(String name) where T : Component
    {
        return GameUITools.FindChild<T>(gameObject, name);
    }

    protected void ClearFields()
    {
        RecycleUtil.ClearFields(this);
    }
    
    public override void Dispose()
    {
        ClearFields();
        base.Dispose();
    }

    bool isQuit = false;
    void OnDestroy() {
        // Unity calls OnApplicationQuit before objects are destroyed at exit, so isQuit blocks
        // Dispose during shutdown.
        if (Application.isPlaying && !isQuit) {
            Dispose();
        }
    }

    void OnApplicationQuit() {
        this.isQuit = true;
    }

}
