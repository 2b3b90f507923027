/*
 * Static helpers that load UI views and rebind their sprites and labels to atlases and fonts
 * fetched through the resource manager, plus speech bubbles over objects and an auto-path marker.
 * LoadView first requests every atlas named in a "|"-separated list and counts completions. Only
 * after the last one arrives does it fetch the view, rebind its sprites and labels, call back, and
 * hide the loading cover. resourceManager must be assigned before any call. GameObjectTalk reuses
 * a TalkPanel child or builds one through LoadView; ShowAutoPath loads its view once and
 * afterwards only toggles it.
 */
using System;
using UnityEngine;
using Battle;
using Utils;

public class ViewUtils
{
    /// <summary>
    /// Used both as the view resource name and as the child's name, so a later talk on the same
    /// object finds the existing panel.
    /// </summary>
    public const string TALK_PANEL_NAME = "TalkPanel";
    /// <summary>
    /// Given to labels with no bitmap font; when null, those labels keep their font.
    /// </summary>
    public static Font commonFont;

    private static ResourceManager _resourceManager = null;
    public static ResourceManager resourceManager
    {
        set { _resourceManager = value; }
    }

    public static void LoadView(string viewName, string atlasName, GameObjectLoadHandler CallBack, bool isShowLoading = false, bool isShowCover = true)
    {
        string viewPrefixName = viewName;
        GameObjectLoadHandler callBack = CallBack;
        // The cover is shown only when requested and the view is not already available from
        // GetUIViewRes; the same flag decides whether it is hidden at the end.
        isShowCover = isShowCover && _resourceManager.GetUIViewRes(viewPrefixName) == null;

        if (isShowCover)
            LoadingView.ShowLoadingOpenViewPanel(true, "加载中");

        // Deferred until every listed atlas has reported back.
        Action action = () =>
        {
            _resourceManager.GetUIView(viewPrefixName, (obj) =>
            {
                // The LoadAtlas and LoadFont calls only start loads, so callBack can run before
                // the sprites and labels are rebound.
                UISprite[] sprites = obj.GetComponentsInChildren<UISprite>(true);
                foreach (UISprite s in sprites)
                {
                    LoadAtlas(s);
                }

                UILabel[] labels = obj.GetComponentsInChildren<UILabel>(true);
                foreach (UILabel l in labels)
                {
                    if (l.bitmapFont != null)
                        LoadFont(l);
                    else
                        ReplaceFont(l);
                }
                callBack(obj);

                if (isShowCover)
                    LoadingView.ShowLoadingOpenViewPanel(false, "加载中");
            });
        };

        // Example: "A|B||C" gives A, B and C with total 3, and an empty name gives no entries, so
        // the view loads at once.
        string[] atlases = atlasName.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
        if (atlases != null && atlases.Length > 0)
        {
            int total = atlases.Length;
            int count = 0;
            foreach (string item in atlases)
            {
                _resourceManager.GetUIAtlas(item, (GameObject obj) =>
                {
                    // count is shared by all the callbacks, so the view loads when the last atlas
                    // reports back, whatever order they finish in; with total 3, the third
                    // callback raises count to 3 and runs the action.
                    if (++count >= total)
                    {
                        action();
                    }
                }, false);
            }
        }
        else
        {
            action();
        }


    }

    public static void ReplaceFont(UILabel lab)
    {
        if (commonFont != null)
        {
            lab.trueTypeFont = commonFont;
        }
    }

    /// <summary>
    /// Serial variant: every atlas and font is loaded one after another before CallBack runs.
    /// </summary>
    private static void LoadAtlasAndFont(GameObject obj, GameObjectLoadHandler CallBack)
    {
        UISprite[] ss = obj.GetComponentsInChildren<UISprite>(true);
        UILabel[] ls = obj.GetComponentsInChildren<UILabel>(true);
        _Load(obj, ss, ls, 0, 0, CallBack);
    }

    /// <summary>
    /// Walks all sprites and then all labels, one index at a time, advancing only inside each load
    /// callback. Sprites with no atlas and labels with no bitmap font advance immediately. Example
    /// with 2 sprites and 1 label: (0,0), (1,0), (2,0), (2,1), then CallBack.
    /// </summary>
    static private void _Load(GameObject obj, UISprite[] ss, UILabel[] ls, int ssIndex, int lsIndex, GameObjectLoadHandler CallBack)
    {
        if (ssIndex < ss.Length)
        {
            UISprite s = ss[ssIndex];
            if (s.atlas != null)
            {
                string sName = s.atlas.name;
                _resourceManager.GetUIAtlas(sName, (GameObject o) =>
                {
                    UIAtlas atlas = _resourceManager.GetUIAtlasRes(sName);
                    if (atlas != null)
                    {
                        s.atlas = atlas;
                    }
                    _Load(obj, ss, ls, ssIndex + 1, lsIndex, CallBack);
                }, false);
            }
            else
            {
                _Load(obj, ss, ls, ssIndex + 1, lsIndex, CallBack);
            }

        }
        else if (lsIndex < ls.Length)
        {
            UILabel l = ls[lsIndex];
            if (l.bitmapFont != null)
            {
                string lName = l.bitmapFont.name;
                _resourceManager.GetUIFont(lName, (GameObject o) =>
                {
                    UIFont font = _resourceManager.GetUIFontRes(lName);
                    if (font != null)
                    {
                        l.bitmapFont = font;
                    }

                    _Load(obj, ss, ls, ssIndex, lsIndex + 1, CallBack);
                });
            }
            else
            {
                _Load(obj, ss, ls, ssIndex, lsIndex + 1, CallBack);
            }

        }
        else
        {
            CallBack(obj);
        }
    }

    static private void LoadAtlas(UISprite s)
    {
        // Falls back to the sprite's atlasName when it holds no atlas reference; with no name at
        // all nothing is loaded.
        string sName = s.atlas != null ? s.atlas.name : s.atlasName;
        if (string.IsNullOrEmpty(sName)) return;

        _resourceManager.GetUIAtlas(sName, (GameObject o) =>
        {
            UIAtlas atlas = _resourceManager.GetUIAtlasRes(sName);
            if (atlas != null)
            {
                s.atlas = atlas;
            }
        }, false);
    }

    /// <summary>
    /// The caller must pass a label whose bitmapFont is not null.
    /// </summary>
    static private void LoadFont(UILabel l)
    {
        string lName = l.bitmapFont.name;
        _resourceManager.GetUIFont(lName, (GameObject o) =>
        {
            UIFont font = _resourceManager.GetUIFontRes(lName);
            if (font != null)
            {
                l.bitmapFont = font;
            }
        });
    }

    /// <summary>
    /// Once the font arrives, its atlas is requested too, but CallBack runs right after that
    /// request, before the atlas is swapped. On failure only an error is logged and CallBack is not
    /// called.
    /// </summary>
    public static void LoadFont(string fontName, FontLoadHandler CallBack = null)
    {
        _resourceManager.GetUIFont(fontName, (GameObject o) =>
        {
            UIFont font = _resourceManager.GetUIFontRes(fontName);
            if (font != null)
            {
                string sName = font.atlas.name;
                _resourceManager.GetUIAtlas(sName, (GameObject go) =>
                {
                    UIAtlas atlas = _resourceManager.GetUIAtlasRes(sName);
                    if (atlas != null)
                    {
                        font.atlas = atlas;
                    }
                }, false);

                if (CallBack != null)
                    CallBack(font);
            }
            else
            {
                DebugUtil.LogError(string.Format("Load Font {0} Failed", fontName));
            }
        });
    }

    /// <summary>
    /// CallBack runs only when the atlas resource is found; otherwise an error is logged.
    /// </summary>
    public static void LoadAtlas(string atlasName, AtlasLoadHandler CallBack = null)
    {
        _resourceManager.GetUIAtlas(atlasName, (GameObject o) =>
        {
            UIAtlas atlas = _resourceManager.GetUIAtlasRes(atlasName);
            if (atlas != null)
            {
                if (CallBack != null)
                    CallBack(atlas);
            }
            else
            {
                DebugUtil.LogError(string.Format("Load Atlas {0} Failed", atlasName));
            }
        }, false);
    }

    /// <summary>
    /// member说msg话
    /// </summary>
    public static void MemberTalk(Member member, string msg)
    {
        ViewUtils.GameObjectTalk(member.view, msg, member.memberInfo.height);
    }

    /// <summary>
    /// A null object is ignored; a null talkTime is passed through to the panel unchanged.
    /// </summary>
    public static void GameObjectTalk(GameObject obj, string msg, float height, float? talkTime = null)
    {
        if (obj == null)
            return;

        // FindChild looks only at direct children, so the panel must sit directly under obj.
        Transform talkBox = obj.transform.FindChild(TALK_PANEL_NAME);
        if (talkBox != null)
        {
            ShowTalk(talkBox, msg, height, talkTime);
        }
        else
        {
            // The talk panel needs CommonViewAtlas, and it loads with no loading flag and no
            // cover.
            LoadView(TALK_PANEL_NAME, "CommonViewAtlas", (o) =>
            {
                // The loaded object is cloned and then deactivated, so only the clone, which is
                // still active, is attached to obj.
                GameObject panel = UnityEngine.Object.Instantiate(o) as GameObject;
                o.SetActive(false);
                panel.transform.parent = obj.transform;
                panel.name = TALK_PANEL_NAME;
                talkBox = panel.transform;
                ShowTalk(talkBox, msg, height, talkTime);

            }, false, false);
        }
    }

    static void ShowTalk(Transform talkBox, string msg, float height, float? talkTime = null)
    {
        // Puts the panel height units above its parent's origin in local space.
        talkBox.transform.localPosition = new Vector3(0, height, 0);
        UITalkPanel ctrl = talkBox.gameObject.AddMissingComponent<UITalkPanel>();
        ctrl.Talk(msg, talkTime);
    }

    #region 自动寻路标志
    private static bool isShowAutoPath = false;
    static GameObject autoView = null;
    /// <summary>
    /// The first call loads the view, and later calls only toggle it. If two calls arrive before
    /// the load completes, the null check keeps the first object, while each callback still applies
    /// its own isShowing.
    /// </summary>
    public static void ShowAutoPath(bool isShowing)
    {
        if (autoView == null)
        {
            // An empty atlas list makes LoadView fetch the view at once; the cover flag is passed
            // as true.
            LoadView("autoPath", string.Empty, (o) =>
            {
                if (autoView == null)
                    autoView = o;

                autoView.SetActive(isShowing);
                GameUITools.AddChild(GameUITools.ui.gameObject, autoView);
                // Placed 180 units up inside the UI root.
                autoView.transform.localPosition = new Vector3(0, 180, 0);

            }, false, true);
        }
        else
        {
            autoView.SetActive(isShowing);
        }
    }
    #endregion
}
