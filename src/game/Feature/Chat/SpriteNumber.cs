/*
 * Draws an integer as a row of digit sprites cloned from the "NumberPrefab" child. Show sets up
 * once, hides the current digits into a pool, then for each character of the number reuses or
 * creates a child, rewrites its sprite name and lays the digits out left to right.
 */
using UnityEngine;

public class SpriteNumber : MonoBehaviour
{
	private GameObject NumberPrefab;
    private BetterList<GameObject> prefabCache;
    private BetterList<GameObject> list;
    private bool mInitDone;

    public SpriteNumber() { }

    public void Show(int num)
    {
        if (!mInitDone)
        {
            NumberPrefab = GameUITools.FindChild(gameObject, "NumberPrefab");
            prefabCache = new BetterList<GameObject>();
            list = new BetterList<GameObject>();
            mInitDone = true;
        }
        Reset();

        // The decimal text of num decides the digits; a negative number also yields a '-'
        // character.
        char[] cStr = (num + string.Empty).ToCharArray();
        for (int i = 0; i < cStr.Length; i++)
        {
            AddNum(cStr[i]);
        }

        ResetPosition();
    }

    /// <summary>
    /// Sum of the digit widths, equal to the x where ResetPosition would place one more digit.
    /// </summary>
    public int width
    {
        get
        {
            int num = 0;
            GameObject prefab;
            for (int i = 0; i < list.size; i++)
            {
                prefab = list[i];
                num += prefab.GetComponent<UISprite>().width;
            }
            return num;
        }
    }

    private void AddNum(char num)
    {
        GameObject prefab = prefabCache.Pop();
        if (prefab == null)
        {
            prefab = NGUITools.AddChild(gameObject, NumberPrefab);
        }
        list.Add(prefab);

        UISprite sprite = prefab.GetComponent<UISprite>();
        // Only the last character of the sprite name is replaced, so a sprite named X7 showing '3'
        // becomes X3.
        sprite.spriteName = sprite.spriteName.Substring(0, sprite.spriteName.Length - 1) + num;

        prefab.SetActive(true);
    }

    private void ResetPosition()
    {
        int width = 0;
        GameObject prefab;
        for (int i = 0; i < list.size; i++)
        {
            prefab = list[i];
            prefab.transform.localPosition = new Vector3(width, 0);
            width += prefab.GetComponent<UISprite>().width;
        }
    }

    private void Reset()
    {
        // Pooled digits stay as hidden children and Show reuses them.
        while (list.size > 0)
        {
            GameObject prefab = list.Pop();
            prefab.SetActive(false);
            prefabCache.Add(prefab);
        }
    }
}
