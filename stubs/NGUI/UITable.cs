// Stand-in for NGUI UITable (plain: stacks its active children downwards by their widget heights).
using UnityEngine;

public class UITable : MonoBehaviour
{
    public void Reposition()
    {
        float y = 0f;
        for (int i = 0; i < transform.childCount; ++i)
        {
            var t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
            var w = t.GetComponent<UIWidget>();
            // Only the child's own widget height is added; NGUI's UITable measures child bounds
            // and adds padding.
            y -= w != null ? w.height : 0f;
        }
    }
}
