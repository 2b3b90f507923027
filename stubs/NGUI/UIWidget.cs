// Stand-in for NGUI UIWidget (plain, keeps state; nothing is drawn).
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, TopRight, Left, Center, Right }

    public Color color { get; set; } = Color.white;
    public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }
    public int depth { get; set; }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    public Pivot pivot { get; set; } = Pivot.Center;
    public Material material { get; set; }

    public Vector2 pivotOffset => new Vector2((int)pivot % 3 * 0.5f, 1f - (int)pivot / 3 * 0.5f);
    public Vector2 localSize => new Vector2(width, height);

    /// <summary>
    /// Does nothing in this stub, unlike NGUI, which snaps the widget's size to its content in
    /// whole pixels.
    /// </summary>
    public void MakePixelPerfect() { }
    public void Invalidate(bool includeChildren) { }
}
