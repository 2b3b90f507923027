/*
 * Lays out a chat string as a run of NGUI labels and face sprites that wrap within lineWidth.
 * Setting text recycles the previous pieces. ParseText then splits the string into text runs and
 * face codes #00 to #19, and ShowText places each piece left to right. posX/posY act as a cursor
 * that drops by lineHeight on each wrap. A leading six-character colour tag with a closing [-] is
 * stripped and re-applied to each label. Pieces are cloned from the "Label" and "Face" children
 * and pooled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class ChatText : MonoBehaviour
{
    private GameObject Label;
    private GameObject Face;
    private string mText;
    private bool mInitDone;
    /// <summary>
    /// Layout cursor in local pixels; posY is zero or negative and falls by lineHeight per line.
    /// </summary>
    private int posX;
    private int posY;
    private BetterList<GameObject> labelCaches;
    private BetterList<GameObject> faceCaches;
    private BetterList<GameObject> labelsCur;
    private BetterList<GameObject> facesCur;
    /// <summary>
    /// '#', then 0 or 1, then one digit.
    /// </summary>
    private string faceParttern = @"#[01]\d";
    /// <summary>
    /// A leading tag such as [ff5400]; ParseText also requires the string to end with [-].
    /// </summary>
    private string colorParttern = @"^\[[A-Za-z0-9]{6}\]";
    /// <summary>
    /// Tag put in front of each label's text; Reset clears it.
    /// </summary>
    private string color;

    public int lineWidth = 500;
    public int lineHeight = 25;

    public enum ItemType
    {
        Text,
        Face
    }

    public class ItemInfo
    {
        public string value;
        public ItemType type;

        public ItemInfo(string str, ItemType it)
        {
            this.value = str;
            this.type = it;
        }
    }

    private void Init()
    {
        if (mInitDone)
            return;

        mInitDone = true;

        Label = GameUITools.FindChild(gameObject, "Label");
        Face = GameUITools.FindChild(gameObject, "Face");

        labelCaches = new BetterList<GameObject>();
        faceCaches = new BetterList<GameObject>();
        labelsCur = new BetterList<GameObject>();
        facesCur = new BetterList<GameObject>();
    }

    public string text
    {
        get
        {
            return mText;
        }

        set
        {
            // Init must come before Reset, which works on the lists Init creates.
            Init();
            Reset();

            mText = value;
            ShowText(ParseText(value));
        }
    }

    public int height
    {
        get
        {
            // Example: after two wraps posY is -50, so height is 50 + 25 = 75.
            return Mathf.Abs(posY) + lineHeight;
        }
    }

    public BetterList<ItemInfo> ParseText(string value)
    {
        // Returns null for null or empty input, and ShowText ignores null.
        if (string.IsNullOrEmpty(value))
            return null;

        if (Regex.IsMatch(value, colorParttern) && value.EndsWith("[-]"))
        {
            // The tag is 8 characters and the closing "[-]" is 3. Example: "[ff5400]hi[-]" (13
            // chars) gives Substring(8, 2) = "hi".
            color = value.Substring(0, 8);
            value = value.Substring(8, value.Length - 11);
        }

        BetterList<ItemInfo> list = new BetterList<ItemInfo>();

        int startIndex = 0;
        int endIndex = 0;

        string strSpare = value;
        MatchCollection mc = Regex.Matches(value, faceParttern);

        if (mc.Count > 0)
        {
            string s;
            // Each match is found in the text that remains: what precedes the code becomes a Text
            // item, the code becomes a Face item, and strSpare keeps what follows. Example:
            // "a#01b" yields Text "a", Face "#01", Text "b".
            foreach (Match m in mc)
            {
                startIndex = strSpare.IndexOf(m.Value);
                endIndex = startIndex + m.Value.Length;

                if (startIndex > -1)
                {
                    s = strSpare.Substring(0, startIndex);

                    if (!string.IsNullOrEmpty(s))
                        list.Add(new ItemInfo(s, ItemType.Text));

                    if (!string.IsNullOrEmpty(m.Value))
                        list.Add(new ItemInfo(m.Value, ItemType.Face));

                    strSpare = strSpare.Substring(endIndex);
                }
            }
            if (!string.IsNullOrEmpty(strSpare))
                list.Add(new ItemInfo(strSpare, ItemType.Text));
        }
        else
        {
            // Without face codes the whole string is one Text item.
            list.Add(new ItemInfo(strSpare, ItemType.Text));
        }

        return list;
    }

    public void ShowText(BetterList<ItemInfo> list)
    {
        if (list == null)
            return;

        for (int i = 0; i < list.size; i++)
        {
            var item = list[i];
            switch (item.type)
            {
                case ItemType.Text:
                    CreateLabel(item.value);
                    break;
                case ItemType.Face:
                    CreateFace(item.value);
                    break;
            }
        }
    }

    private void CreateLabel(string value)
    {
        // Shows only as much of value as fits in the width left on the current line. The rest is
        // laid out by a recursive call starting at x 0 on the next line.
        GameObject prefab = labelCaches.Pop();
        if (prefab == null)
        {
            prefab = Instantiate(Label) as GameObject;
            prefab.transform.parent = transform;
            prefab.transform.localScale = Vector3.one;
        }
        prefab.SetActive(true);
        labelsCur.Add(prefab);

        UILabel label = prefab.GetComponent<UILabel>();
        string finalText = string.Empty;
        string glyphText = string.Empty;

        // WrapText reads these static NGUIText settings, so they are set right before the call.
        NGUIText.finalSize = label.fontSize;
        NGUIText.dynamicFont = label.trueTypeFont;
        NGUIText.rectWidth = (lineWidth - posX);
        NGUIText.rectHeight = lineHeight;
        NGUIText.maxLines = 10;
        NGUIText.WrapText(value, out finalText);

        int num = finalText.IndexOf("\n");
        if (num > -1)
        {
            glyphText = finalText.Substring(0, num);
        }
        else
        {
            glyphText = finalText;
        }

        label.text = color + glyphText;
        label.gameObject.transform.localPosition = new Vector3(posX, posY);

        // Advances the cursor by the label's width so the next piece starts after it.
        posX += label.width;

        // Removes the shown characters from the original value, not from the wrapped text; any
        // remainder goes to the next line with its line breaks dropped.
        finalText = value.Remove(0, glyphText.Length);
        if (finalText.Length > 0)
        {
            posX = 0;
            posY -= lineHeight;
            finalText = finalText.Replace("\n", string.Empty);
            CreateLabel(finalText);
        }
    }

    private void CreateFace(string value)
    {
        GameObject prefab = faceCaches.Pop();
        if (prefab == null)
        {
            prefab = Instantiate(Face) as GameObject;
            prefab.transform.parent = transform;
            prefab.transform.localScale = Vector3.one;
        }
        prefab.SetActive(true);
        facesCur.Add(prefab);

        // Every face code shows the same sprite; the code's value does not choose the image.
        prefab.GetComponent<UISprite>().spriteName = "button_biaoqing_a";
        UIWidget widget = prefab.GetComponent<UIWidget>();
        // Top-left pivot makes localPosition the face's top-left corner, matching how the cursor
        // is used.
        widget.pivot = UIWidget.Pivot.TopLeft;
        // Wraps before placing when the face would run past lineWidth.
        if (lineWidth < posX + widget.width)
        {
            posX = 0;
            posY -= lineHeight;
        }

        prefab.transform.localPosition = new Vector3(posX, posY);

        posX += widget.width;
    }

    private void Reset()
    {
        posX = 0;
        posY = 0;
        color = string.Empty;
        Recycle(labelsCur, labelCaches);
        Recycle(facesCur, faceCaches);
    }

    private void Recycle(BetterList<GameObject> cur, BetterList<GameObject> cache)
    {
        // Pops from the end until empty, hiding each object and appending it to the cache.
        while (cur.size > 0)
        {
            var prefab = cur.Pop();
            prefab.SetActive(false);
            cache.Add(prefab);
        }
    }
}
