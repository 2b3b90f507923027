// Stand-in for NGUI NGUIText (plain: wraps text by counting characters of finalSize width; nothing is drawn).
using System.Text;
using UnityEngine;

public static class NGUIText
{
    public static int finalSize;
    public static Font dynamicFont;
    public static int rectWidth;
    public static int rectHeight;
    public static int maxLines;

    public static bool WrapText(string text, out string finalText)
    {
        // Breaks mid-word and ignores rectHeight; NGUI wraps at spaces and limits lines by height.
        int perLine = Mathf.Max(1, rectWidth / Mathf.Max(1, finalSize));
        var sb = new StringBuilder();
        int col = 0, lines = 1;
        foreach (char c in text ?? "")
        {
            if (c != '\n' && col >= perLine) { sb.Append('\n'); col = 0; ++lines; }
            if (maxLines > 0 && lines > maxLines) { finalText = sb.ToString().TrimEnd('\n'); return false; }
            sb.Append(c);
            if (c == '\n') { col = 0; ++lines; } else ++col;
        }
        finalText = sb.ToString();
        return true;
    }
}
