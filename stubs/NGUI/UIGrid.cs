// Stand-in for NGUI UIGrid (plain: sorts its children, orders them and places them in cells).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Sorts its children and sets each one's cell position and sibling order.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();

    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement;
    public Sorting sorting = Sorting.Alphabetic;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public OnReposition onReposition;
    public System.Comparison<Transform> onCustomSort;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update() { if (repositionNow) Reposition(); }

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            var t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        switch (sorting)
        {
            // This sort is ordinal and stable, while NGUI sorts by name with the culture-aware
            // string.Compare through the unstable List.Sort.
            case Sorting.Alphabetic: return list.OrderBy(t => t.name, System.StringComparer.Ordinal).ToList();
            case Sorting.Horizontal: return list.OrderBy(t => t.localPosition.x).ToList();
            case Sorting.Vertical: return list.OrderBy(t => -t.localPosition.y).ToList();
            case Sorting.Custom when onCustomSort != null:
                return list.OrderBy(t => t, Comparer<Transform>.Create(onCustomSort)).ToList();
        }
        return list;
    }

    public void Reposition()
    {
        repositionNow = false;
        var list = GetChildList();
        for (int i = 0; i < list.Count; ++i)
        {
            var t = list[i];
            int a = maxPerLine > 0 ? i % maxPerLine : i, b = maxPerLine > 0 ? i / maxPerLine : 0;
            if (arrangement == Arrangement.Vertical) (a, b) = (b, a);
            t.localPosition = new Vector3(cellWidth * a, cellHeight * -b, t.localPosition.z);
            t.SetSiblingIndex(i);
        }
        onReposition?.Invoke();
    }
}
