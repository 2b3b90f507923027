/*
 * Add sets the label text and shows the label; Clear empties the text and hides the label.
 */
using UnityEngine;

public class HUDText : MonoBehaviour
{
    public UILabel label;

    public void Add(string str, float stayDuration)
    {
        label.text = str;
        label.gameObject.SetActive(true);
    }

    public void Clear()
    {
        label.text = string.Empty;
        label.gameObject.SetActive(false);
    }
}
