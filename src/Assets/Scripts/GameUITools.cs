/*
 * Static helpers for an NGUI hierarchy under the object named "UI Root": layer panels that are
 * found or created on first use, depth ordering, object creation and destruction, and lookup of
 * descendants by short name. A lookup walks a node's subtree once into a UINamePathMap of short
 * names to relative paths, caches it in nameMaps under a caller-supplied full name, and resolves
 * the result through Transform.FindChild. ToTop and ResetDepth raise one object's panel depths,
 * and optionally widget depths, above everything under a target root. OptimizeDrawCall regroups
 * widget depths per panel by material and overlap. All cached references are static and shared by
 * every caller.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameUITools
{
    /// <summary>
    /// Maps a node's short name to every relative path where that name occurs, in the order AddPath
    /// received them.
    /// </summary>
    protected class UINamePathMap
    {
        private Dictionary<string, List<string>> map;

        public UINamePathMap()
        {
            map = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// A name without '/' resolves to the first recorded path. A name with '/' is keyed by its
        /// last segment and matched by suffix, scanning from the most recently added entry and
        /// falling back to the first: with "btn" mapped to ["a/btn", "b/c/btn"], "c/btn" gives
        /// "b/c/btn" and "x/btn" gives "a/btn". An unknown name yields an empty string, which
        /// FindChild turns into null.
        /// </summary>
        public string GetPath(string name)
        {
            string path = string.Empty;
            if (!name.Contains("/"))
            {
                if (map.ContainsKey(name))
                {
                    List<string> list = map[name];
                    if (list.Count > 0)
                    {
                        path = list[0];
                    }
                }
            }
            else
            {
                string shortName = name.Substring(name.LastIndexOf('/') + 1);
                if (map.ContainsKey(shortName))
                {
                    List<string> list = map[shortName];
                    if (list.Count > 0)
                    {
                        for (int i = list.Count - 1; i >= 0; i--)
                        {
                            if (list[i].EndsWith(name))
                            {
                                path = list[i];
                                break;
                            }
                        }
                        if (path.Equals(string.Empty))
                        {
                            path = list[0];
                        }
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// Duplicate short names are kept; each call appends another path.
        /// </summary>
        public void AddPath(string name, string path)
        {
            if (!map.ContainsKey(name))
            {
                map[name] = new List<string>();
            }
            map[name].Add(path);
        }
    }

    /// <summary>
    /// Cached references; each getter resolves again whenever its field is null, which also covers
    /// destroyed Unity objects, since those compare equal to null.
    /// </summary>
    private static UICamera _uiCamera;
    private static Camera _camera;
    private static UIRoot _uiRoot;
    private static UIPanel _ui_battle;
    private static UIPanel _ui;
    private static UIPanel _nobattle;
    private static UIPanel _message;
    private static GameObject _temp;
    private static GameObject _top;

    /// <summary>
    /// Name maps keyed by the fullName passed to FindByName or RebuildNameMap; an entry stays until
    /// RebuildNameMap replaces it.
    /// </summary>
    private static Dictionary<string, UINamePathMap> nameMaps = new Dictionary<string, UINamePathMap>();

    public static UICamera uiCamera
    {
        get
        {
            if (_uiCamera == null)
            {
                // uiCamera and camera both read the same "Camera" child; FindChild<T> adds the
                // component if the child lacks it.
                _uiCamera = FindChild<UICamera>(uiRoot.gameObject, "Camera");
            }
            return _uiCamera;
        }
    }
    public static Camera camera
    {
        get
        {
            if (_camera == null)
            {
                _camera = FindChild<Camera>(uiRoot.gameObject, "Camera");
            }
            return _camera;
        }
    }
    public static UIRoot uiRoot
    {
        get
        {
            if (_uiRoot == null)
            {
                // Needs an active object named "UI Root"; GameObject.Find returns null when there
                // is none.
                _uiRoot = GameObject.Find("UI Root").GetComponent<UIRoot>();
            }
            return _uiRoot;
        }
    }
    public static int uiLayer
    {
        get
        {
            return uiRoot.gameObject.layer;
        }
    }
    public static UIPanel ui_battle
    {
        get
        {
            if (_ui_battle == null)
            {
                // Reuses an existing "ui_battle" child of the root and creates one only when none
                // exists; ui below does the same one level deeper.
                _ui_battle = FindChild<UIPanel>(uiRoot.gameObject, "ui_battle");
                if (_ui_battle == null)
                {
                    _ui_battle = NGUITools.AddChild<UIPanel>(uiRoot.gameObject);
                    _ui_battle.name = "ui_battle";
                }
            }
            return _ui_battle;
        }
    }
    public static UIPanel ui
    {
        get
        {
            if (_ui == null)
            {
                _ui = FindChild<UIPanel>(ui_battle.gameObject, "ui");
                if (_ui == null)
                {
                    _ui = NGUITools.AddChild<UIPanel>(ui_battle.gameObject);
                    _ui.name = "ui";
                }
            }
            return _ui;
        }
    }
    public static UIPanel nobattle
    {
        get
        {
            if (_nobattle == null)
            {
                // Unlike ui_battle and ui, no existing child is searched for, so a new "nobattle"
                // panel is created whenever the cached one is null.
                _nobattle = NGUITools.AddChild<UIPanel>(ui_battle.gameObject);
                _nobattle.name = "nobattle";
            }
            return _nobattle;
        }
    }
    public static UIPanel message
    {
        get
        {
            if (_message == null)
            {
                _message = NGUITools.AddChild<UIPanel>(uiRoot.gameObject);
                _message.name = "message";
                _message.depth = 10000;
            }
            return _message;
        }
    }
    public static GameObject temp
    {
        get
        {
            if (_temp == null)
            {
                _temp = NGUITools.AddChild(uiRoot.gameObject);
                _temp.name = "temp";
                // Kept inactive so objects parked here by Destroy stop rendering and updating
                // before their deferred destruction.
                _temp.SetActive(false);
            }
            return _temp;
        }
    }

    /// <summary>
    /// Last object raised by ToTop; only ToTop writes it.
    /// </summary>
    public static GameObject top
    {
        get { return _top; }
    }

    /// <summary>
    /// Takes the highest panel depth under tag, and with isSetWidget the highest widget depth too,
    /// including inactive objects and never below 0, then renumbers go's depths to start one above
    /// it. For example, panels under tag at 0, 3 and 5 make go start at 6. A second call for the
    /// same go returns early without re-checking depths.
    /// </summary>
    public static void ToTop(GameObject tag, GameObject go, bool isSetWidget = false)
    {
        if (_top == go)
        {
            return;
        }

        UIPanel[] oUIPanels = tag.GetComponentsInChildren<UIPanel>(true);
        int depth = 0;
        foreach (UIPanel oPanel in oUIPanels)
        {

            if (oPanel.depth > depth)
            {
                depth = oPanel.depth;
            }
        }
        if (isSetWidget)
        {
            UIWidget[] oUIWidgets = tag.GetComponentsInChildren<UIWidget>(true);
            foreach (UIWidget oWidget in oUIWidgets)
            {
                if (oWidget.depth > depth)
                {
                    depth = oWidget.depth;
                }
            }
        }
        _top = go;
        ResetDepth(go, depth + 1, isSetWidget);
    }

    /// <summary>
    /// Replaces each distinct depth under tag by its rank in sorted order plus depth, so order and
    /// ties are kept but gaps close: [2, 7, 2] with depth 6 becomes [6, 7, 6]. With isSetWidget,
    /// panels and widgets share one ranking.
    /// </summary>
    private static void ResetDepth(GameObject tag, int depth, bool isSetWidget)
    {
        List<int> depths = new List<int>();
        UIPanel[] oUIPanels = tag.GetComponentsInChildren<UIPanel>(true);
        foreach (UIPanel oPanel in oUIPanels)
        {
            if (!depths.Contains(oPanel.depth))
            {
                depths.Add(oPanel.depth);
            }
        }
        UIWidget[] oUIWidgets = null;
        if (isSetWidget)
        {
            oUIWidgets = tag.GetComponentsInChildren<UIWidget>(true);
            foreach (UIWidget oWidget in oUIWidgets)
            {
                if (!depths.Contains(oWidget.depth))
                {
                    depths.Add(oWidget.depth);
                }
            }
        }
        depths.Sort();

        foreach (UIPanel oPanel in oUIPanels)
        {
            oPanel.depth = depths.IndexOf(oPanel.depth) + depth;
        }
        if (isSetWidget)
        {
            foreach (UIWidget oWidget in oUIWidgets)
            {
                oWidget.depth = depths.IndexOf(oWidget.depth) + depth;
            }
        }
    }

    #region layer && depth
    public static void AddChild(GameObject parent, GameObject go)
    {
        // Setting transform.parent keeps the world position; the scale is then copied from the
        // parent rather than reset to one.
        go.transform.parent = parent.transform;
        go.transform.localScale = parent.transform.localScale;
    }

    public static void AddToMessage(GameObject obj)
    {
        // Depth is raised against message's existing children before obj is moved under message.
        GameUITools.ToTop(message.gameObject, obj.gameObject, false);
        GameUITools.AddChild(message.gameObject, obj.gameObject);
    }

    #endregion

    #region create && find

    /// <summary>
    /// Depth-first walk that records each descendant's path relative to the node of the first call.
    /// That call passes prefix null, so the node itself is not recorded, its children get prefixes
    /// equal to their own names, and deeper nodes get "child/grandchild". Children are visited from
    /// the highest index down, so among repeated names the node reached first in that order sits at
    /// list[0].
    /// </summary>
    private static void GetFindNames(UINamePathMap nameMap, Transform go, string prefix = null)
    {
        string shortName = go.name;
        if (prefix == null)
        {
            prefix = string.Empty;
        }
        else
        {
            if (prefix.Equals(string.Empty))
            {
                prefix = shortName;
            }
            else
            {
                prefix = prefix + "/" + shortName;
            }
            nameMap.AddPath(shortName, prefix);
        }
        Transform t = go.transform;
        if (t.childCount > 0)
        {
            for (int i = t.childCount - 1; i >= 0; i--)
            {
                GetFindNames(nameMap, t.GetChild(i), prefix);
            }
        }
    }

    /// <summary>
    /// An empty tagFullName builds a new map on every call. Otherwise the map is built once per
    /// tagFullName and reused, so children added or renamed later are not found until
    /// RebuildNameMap runs.
    /// </summary>
    public static GameObject FindByName(GameObject tag, string tagFullName, string name)
    {
        UINamePathMap nameMap = null;
        if (string.IsNullOrEmpty(tagFullName))
        {
            nameMap = new UINamePathMap();
            GetFindNames(nameMap, tag.transform);
        }
        else if (!nameMaps.ContainsKey(tagFullName))
        {
            nameMap = new UINamePathMap();
            GetFindNames(nameMap, tag.transform);
            nameMaps[tagFullName] = nameMap;
        }
        else
        {
            nameMap = nameMaps[tagFullName];
        }
        return FindChild(tag, nameMap.GetPath(name));
    }

    /// <summary>
    /// Rebuilds and overwrites the cached map for tagFullName, for use after tag's hierarchy
    /// changes.
    /// </summary>
    public static void RebuildNameMap(GameObject tag, string tagFullName)
    {
        UINamePathMap nameMap = new UINamePathMap();
        GetFindNames(nameMap, tag.transform);
        nameMaps[tagFullName] = nameMap;
    }

    /// <summary>
    /// 飘字提示
    /// </summary>
    public static void ShowMsg(string msg)
    {
        TextMsg.ShowMsgUp(msg);
    }

    /// <summary>
    /// The new texture's pixels are not filled here; the widget's color and alpha tint it. The
    /// object is left unparented.
    /// </summary>
    public static UITexture CreatRect(int w, int h, Color color, float alpah = 1f)
    {
        UITexture rect = Creat<UITexture>();
        rect.name = "rect";
        rect.width = w;
        rect.height = h;
        rect.color = color;
        rect.alpha = alpah;
        rect.mainTexture = new Texture2D(w, h, TextureFormat.RGB24, false);
        rect.material = new Material(Shader.Find("Sprites/Default"));
        return rect;
    }

    /// <summary>
    /// Reading uiLayer triggers the UI Root lookup; the object is not parented.
    /// </summary>
    public static GameObject Creat()
    {
        GameObject obj = new GameObject();
        obj.name = "newCreat";
        obj.layer = uiLayer;
        return obj;
    }

    public static T Creat<T>() where T : Component
    {
        GameObject obj = Creat();
        T t = obj.AddComponent<T>();
        return t;
    }

    public static UILabel CreatLab()
    {
        UILabel lab = Creat<UILabel>();
        // font is null when no Arial font is loaded.
        lab.trueTypeFont = font;
        return lab;
    }

    /// <summary>
    /// tag serves as a template; it is activated for the copy so the copy starts active, then set
    /// back to its earlier state. The copy is renamed to the template's name. A null template
    /// returns null.
    /// </summary>
    public static GameObject AddNewChild(GameObject parent, GameObject tag)
    {
        if (tag == null)
        {
            return null;
        }
        bool isActive = tag.activeSelf;
        tag.SetActive(true);
        GameObject go = NGUITools.AddChild(parent, tag);
        go.name = tag.name;
        tag.SetActive(isActive);
        return go;
    }

    public static T AddNewChild<T>(GameObject parent, GameObject tag) where T : Component
    {
        GameObject go = AddNewChild(parent, tag);
        if (go == null)
        {
            return null;
        }
        // Returns the existing component when there is one, otherwise adds one.
        T t = NGUITools.AddMissingComponent<T>(go);
        return t;
    }

    /// <summary>
    /// name may be a slash-separated path relative to tag, as UINamePathMap produces; a null tag or
    /// an empty name yields null.
    /// </summary>
    public static GameObject FindChild(GameObject tag, string name)
    {
        if (tag == null || string.IsNullOrEmpty(name))
        {
            return null;
        }
        Transform t = tag.transform.FindChild(name);
        if (t != null)
        {
            return t.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Adds T when the found child lacks it, so the result is null only when the child itself is
    /// missing.
    /// </summary>
    public static T FindChild<T>(GameObject tag, string name) where T : Component
    {
        GameObject go = FindChild(tag, name);
        if (go == null)
        {
            return null;
        }
        T t = go.GetComponent<T>();
        if (t == null)
        {
            t = go.AddComponent<T>();
        }
        return t;
    }


    #endregion

    /// <summary>
    /// In play mode GameObject.Destroy is deferred to the end of the frame, so the object is first
    /// moved under the inactive temp node. This takes it out of its parent's children and out of
    /// view at once. Outside play mode it is destroyed immediately. Null is ignored.
    /// </summary>
    public static void Destroy(GameObject tag)
    {
        if (tag != null)
        {
            if (Application.isPlaying)
            {
                AddChild(temp, tag);
                GameObject.Destroy(tag);
            }
            else
            {
                GameObject.DestroyImmediate(tag);
            }
        }
    }

    /// <summary>
    /// Activates the first num children by index and deactivates the rest, then repositions the
    /// grid; num of 0 or less hides all, and num at or above the child count shows all.
    /// </summary>
    public static void GridChildNum(UIGrid uiGrid, int num)
    {
        int count = uiGrid.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            GameObject childObj = uiGrid.transform.GetChild(i).gameObject;
            childObj.SetActive(i < num);
        }
        uiGrid.Reposition();
    }

    /// <summary>
    /// 清除子节点
    /// </summary>
    public static void ClearChild(GameObject tag)
    {
        int count = tag.transform.childCount;
        if (count > 0)
        {
            // Walks from the last index down because each Destroy moves the child under temp at
            // once, which would shift the indices of a forward loop.
            for (int i = count - 1; i >= 0; i--)
            {
                GameUITools.Destroy(tag.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// For each panel under tag, reorders its widgets so that same-material widgets sit together
    /// where no overlapping widget lies between them, then rewrites widget depths from that order.
    /// Widgets are taken from the end of the sorted list. Each one scans the placed list back from
    /// its end, passing widgets it does not overlap, and lands just after the earliest
    /// same-material widget reached before the scan stops at an overlapping one. With no such
    /// widget it is appended.
    /// </summary>
    public static void OptimizeDrawCall(GameObject tag)
    {
        UIPanel[] oUIPanels = tag.GetComponentsInChildren<UIPanel>(true);
        foreach (UIPanel oPanel in oUIPanels)
        {
            oPanel.SortWidgets();

            List<UIWidget> widgets = new List<UIWidget>();
            for (int i = oPanel.widgets.Count - 1; i >= 0; i--)
            {
                UIWidget widget = oPanel.widgets[i];
                int index = widgets.Count;
                for (int j = widgets.Count - 1; j >= 0; j--)
                {
                    UIWidget widget2 = widgets[j];
                    if (widget == widget2)
                    {
                        continue;
                    }
                    if (widget2.material == widget.material)
                    {
                        index = widgets.IndexOf(widget2) + 1;
                        if (IsOverlay(widget, widget2))
                        {
                            break;
                        }
                    }
                    else if (IsOverlay(widget, widget2))
                    {
                        break;
                    }
                }
                widgets.Insert(index, widget);
            }

            int depth = 0;
            int drawCall = 0;
            // Walks the new order from its end and bumps a counter whenever a widget's original
            // depth differs from the last one seen, writing the counter as the new depth. The
            // counter starts at 0, so the first group gets 1 unless its depth was already 0:
            // original depths 4, 4, 9 in walking order become 1, 1, 2.
            for (int i = widgets.Count - 1; i >= 0; i--)
            {
                UIWidget widget = widgets[i];
                if (widget.depth != depth)
                {
                    depth = widget.depth;
                    drawCall++;
                }
                widget.depth = drawCall;
            }
            oPanel.SortWidgets();
        }
    }

    /// <summary>
    /// Tests whether two widgets' axis-aligned rectangles overlap in w1's parent space. w2's world
    /// position passes through its own camera's viewport into w1's camera's world space, so widgets
    /// drawn by different cameras are compared by where they appear on screen. Sizes come from
    /// width and height, without transform scale or rotation.
    /// </summary>
    public static bool IsOverlay(UIWidget w1, UIWidget w2)
    {
        Camera c1 = NGUITools.FindCameraForLayer(w1.gameObject.layer);
        Camera c2 = NGUITools.FindCameraForLayer(w2.gameObject.layer);

        Vector3 c2wp = w2.transform.position;
        c2wp = c2.WorldToViewportPoint(c2wp);
        c2wp = c1.ViewportToWorldPoint(c2wp);

        Transform parent = w1.transform.parent;
        Vector3 c2lp = (parent != null) ? parent.InverseTransformPoint(c2wp) : c2wp;
        Vector3 lw1 = w1.transform.localPosition;
        Rect r1 = new Rect();
        r1.width = w1.width;
        r1.height = w1.height;
        // pivotOffset runs from 0 to 1 on each axis, so this shifts from the pivot to the
        // rectangle's centre, and x and y hold centres, not corners. Example: width 100 with
        // pivotOffset.x 0 at x 20 gives a centre at 70.
        r1.x = lw1.x + (0.5f - w1.pivotOffset.x) * r1.width;
        r1.y = lw1.y + (0.5f - w1.pivotOffset.y) * r1.height;

        Rect r2 = new Rect();
        r2.width = w2.width;
        r2.height = w2.height;
        r2.x = c2lp.x + (0.5f - w2.pivotOffset.x) * r2.width;
        r2.y = c2lp.y + (0.5f - w2.pivotOffset.y) * r2.height;

        float xo = r2.x - r1.x;
        if (xo < 0f)
        {
            xo = -xo;
        }
        float yo = r2.y - r1.y;
        if (yo < 0f)
        {
            yo = -yo;
        }

        // The rectangles overlap when the centre distance is less than half the summed size on
        // both axes; rectangles that only touch edges do not count. Example: widths 100 and 50
        // with centres 70 apart give 150 > 140, so x overlaps.
        if (r1.width + r2.width > xo * 2f && r1.height + r2.height > yo * 2f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ratio of the root's active height in UI units to screen pixels. For example, activeHeight
    /// 720 on a 1920x1080 screen gives 0.667, so uiWidth is 1280 and uiHeight is 720.
    /// </summary>
    public static float uiRatio
    {
        get
        {
            if (uiRoot != null)
            {
                return (float)uiRoot.activeHeight / Screen.height;
            }
            return 1f;
        }
    }

    public static float uiWidth
    {
        get
        {
            return uiRatio * Screen.width;
        }
    }

    public static float uiHeight
    {
        get
        {
            return uiRatio * Screen.height;
        }
    }

    private static Font _font;
    /// <summary>
    /// Searches every loaded Font, including ones not placed in the scene, for one named "Arial";
    /// if none is found it stays null and the search repeats on each access.
    /// </summary>
    public static Font font
    {
        get
        {
            if (_font == null)
            {
                Font[] fs = Resources.FindObjectsOfTypeAll<Font>();
                foreach (Font f in fs)
                {
                    if (f.name == "Arial")
                    {
                        _font = f;
                        break;
                    }
                }
            }
            return _font;
        }
    }
}
