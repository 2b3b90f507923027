// Stand-in for NGUI UIInput (plain: keeps its text, shows it on its label, by default its child label, runs onChange).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public Color activeTextColor = Color.white;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = "";
    UILabel mLabel;

    public UILabel label => mLabel != null ? mLabel : mLabel = GetComponentInChildren<UILabel>(true);

    public int cursorPosition { get; set; }
    public int selectionStart { get; set; }

    public string value
    {
        get => mValue;
        set
        {
            value ??= "";
            if (mValue == value) return;
            mValue = value;
            if (label != null) label.text = value;
            if (current != null) return;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }
}
