// Stand-in for NGUI NGUITools (plain GameObject helpers).
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent) => AddChild(parent, (GameObject)null);

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
        if (parent != null)
        {
            var t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        var go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        var c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }

    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        var box = AddMissingComponent<BoxCollider>(go);
        var w = go.GetComponent<UIWidget>();
        // This stub sets only the size from the widget's width and height and leaves the center at
        // zero. NGUI's version fits the collider to the widget bounds, center included, so pivot
        // offsets are not applied here.
        if (w != null) box.size = new Vector3(w.width, w.height, 0f);
        return box;
    }

    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (var c in Object.FindObjectsOfType<Camera>())
            if ((c.cullingMask & mask) != 0) return c;
        return null;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (var t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            var c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform t in go.transform) SetLayer(t.gameObject, layer);
    }
}
