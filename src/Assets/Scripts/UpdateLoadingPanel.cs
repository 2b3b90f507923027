/*
 * Drives an update/loading screen. After Config supplies an IUpdateInfo, Update copies its
 * progress, url and message into labels every frame. Alter shows a message box whose confirm
 * button runs a callback. Child widgets are looked up once in Awake through
 * GameUITools.FindByName, cached under this panel's fullName. Show toggles visibility, raising the
 * panel, and an optional click-catching cover behind it, above the ui_battle hierarchy before
 * attaching them to parent.
 */
using UnityEngine;
using System;

[Serializable] class UpdateConfig{
    public string url = "http://cdn-res.example/res/android";
}

public class UpdateLoadingPanel: MonoBehaviour {

    private string mFullName;
    /// <summary>
    /// Built by prepending each ancestor's name plus '/' while walking up; running past the top of
    /// the hierarchy resets it to empty, which makes FindByName skip its cache. "(Clone)" is
    /// stripped so instantiated copies share one cache key. An empty result is recomputed on every
    /// access.
    /// </summary>
    public string fullName
    {
        get
        {
            if (string.IsNullOrEmpty(mFullName))
            {
                mFullName = string.Empty;
                Transform oTransform = gameObject.transform;
                while (oTransform != GameUITools.uiRoot)
                {
                    mFullName = oTransform.name + "/" + mFullName;
                    oTransform = oTransform.parent;
                    if (oTransform == null)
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

    /// <summary>
    /// Resolves a short name or partial path through GameUITools' name map for this object's
    /// subtree.
    /// </summary>
    public GameObject Find(string name)
    {
        return GameUITools.FindByName(gameObject, fullName, name);
    }

    /// <summary>
    /// Adds T when the found object lacks it; returns null only when nothing matches.
    /// </summary>
    public T Find<T>(string name) where T : Component
    {
        GameObject go = Find(name);
        if (go != null)
        {
            T t = go.GetComponent<T>();
            if (t == null)
            {
                t = go.AddComponent<T>();
            }
            return t;
        }
        return null;
    }

    private GameObject _parent;
    /// <summary>
    /// Defaults to the current transform parent, or to GameUITools.ui when this object has no
    /// parent; the setter overrides it.
    /// </summary>
    public GameObject parent
    {
        get
        {
            if (_parent == null)
            {
                if (gameObject.transform.parent == null)
                {
                    _parent = GameUITools.ui.gameObject;
                }
                else
                {
                    _parent = gameObject.transform.parent.gameObject;
                }
            }
            return _parent;
        }
        set
        {
            _parent = value;
        }
    }
    public bool isShowing = false;
    /// <summary>
    /// Toggles the state; Show(bool) acts only on a change, so repeated calls with the same value
    /// do nothing.
    /// </summary>
    public void Show()
    {
        Show(!isShowing);
    }
    public void Show(bool isShowing)
    {
        if (this.isShowing != isShowing)
        {
            this.isShowing = isShowing;
            ToShow();
        }
    }

    protected virtual void ToShow()
    {
        BaseShow();
    }

	/// <summary>
	/// The cover is handled first so it is raised before the panel; when parent lies under
	/// ui_battle, the panel's own ToTop then sees the cover and lands above it. ToTop runs before
	/// AddChild, so depths are measured against ui_battle before the object is moved.
	/// </summary>
	protected virtual void BaseShow(){
		if(isShowCoverPanel)
		{
			ShowCoverPanel();
		}
		gameObject.SetActive(isShowing);
		if(isShowing)
		{
			GameUITools.ToTop(GameUITools.ui_battle.gameObject, gameObject, false);
			GameUITools.AddChild(parent, gameObject);
		}
		
	}

    #region CoverPanel
    private UIPanel _coverPanel;
    public bool isShowCoverPanel = false;

    /// <summary>
    /// Built once: a black rectangle 10 UI units larger than the screen in each dimension with
    /// alpha coverAlpha, plus a collider so clicks on it go to OnCoverPanel instead of widgets
    /// beneath. It is created unparented, and ShowCoverPanel attaches it. coverAlpha is read only
    /// at creation.
    /// </summary>
    public UIPanel coverPanel
    {
        get
        {
            if (_coverPanel == null)
            {
                _coverPanel = GameUITools.Creat<UIPanel>();
                _coverPanel.name = "coverPanel";
                UITexture uiTexture = GameUITools.CreatRect((int)GameUITools.uiWidth + 10, (int)GameUITools.uiHeight + 10, Color.black, coverAlpha);
                GameUITools.AddChild(_coverPanel.gameObject, uiTexture.gameObject);
                NGUITools.AddWidgetCollider(_coverPanel.gameObject);
                UIEventListener.Get(coverPanel.gameObject).onClick = OnCoverPanel;
            }
            return _coverPanel;
        }
    }
    /// <summary>
    /// Also called when hiding, so the cover is deactivated along with the panel.
    /// </summary>
    public void ShowCoverPanel()
    {
        coverPanel.gameObject.SetActive(isShowing);
        if(isShowing)
        {
            GameUITools.ToTop(GameUITools.ui_battle.gameObject, coverPanel.gameObject, false);
            GameUITools.AddChild(parent, coverPanel.gameObject);
        }
    }

    public float coverAlpha = 0.7f;
    /// <summary>
    /// Does nothing here; subclasses override it to react to clicks on the cover.
    /// </summary>
    protected virtual void OnCoverPanel(GameObject go)
    {

    }
    #endregion





    private UILabel labPro;
    private UILabel labInfo;
    private UILabel labTalk;
    private IUpdateInfo updateInfo;

    public void Config(IUpdateInfo info)
    {
        this.updateInfo = info;
    }

    /// <summary>
    /// Lookups depend on fullName, and so on where this object sits in the hierarchy when Awake
    /// runs.
    /// </summary>
    void Awake()
    {
        labPro = Find<UILabel>("labPro");
        labInfo = Find<UILabel>("labInfo");
        labTalk = Find<UILabel>("labTalk");

        alterContainer = Find("alertContainer");
        labAlter = Find<UILabel>("lAlter");
        btnConfirm = Find<UIButton>("btnConfirm");

        labPro.text = "正在检查更新";
        labInfo.text = string.Empty;
    }

    void Update()
    {
        if(updateInfo != null)
        {
            ShowInfo(updateInfo.progress, updateInfo.url);
            ShowTalk(updateInfo.message);
        }
    }

    public void ShowInfo(float pro, string info)
    {
        // NaN shows an empty label; otherwise the fraction is truncated to a whole percent, e.g.
        // 0.456 gives "45%".
        labPro.text = float.IsNaN(pro)? string.Empty : (int)(pro * 100) + "%";
        labInfo.text = info;
    }

    public void ShowTalk(string msg)
    {
        labTalk.text = msg;
    }

    private GameObject alterContainer;
    private UILabel labAlter;
    private UIButton btnConfirm;

    /// <summary>
    /// Each call replaces the button's handler, so only the latest callback runs; it runs before
    /// the alert is hidden.
    /// </summary>
    public void Alter(string msg, Action callBack = null)
    {
        labAlter.text = msg;
        alterContainer.SetActive(true);
        UIEventListener.Get(btnConfirm.gameObject).onClick = delegate(GameObject go)
        {
            if(callBack != null)
            {
                callBack();
            }
            alterContainer.SetActive(false);
        };
    }

}
