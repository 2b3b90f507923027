// Stand-in for NGUI UILabel (plain, keeps its text and settings; nothing is drawn).
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ResizeFreely }

    string mText = "";

    public string text { get => mText; set => mText = value ?? ""; }
    public int fontSize { get; set; } = 16;
    public UIFont bitmapFont { get; set; }
    public Font trueTypeFont { get; set; }
    public Overflow overflowMethod { get; set; }

    /// <summary>
    /// Always null in this stub, unlike NGUI, which returns the url under that point.
    /// </summary>
    public string GetUrlAtPosition(Vector3 worldPos) => null;
}
