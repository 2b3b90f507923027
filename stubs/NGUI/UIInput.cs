// Stand-in for NGUI UIInput (plain: keeps its text, shows it on its label, runs onChange / onSubmit).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public Color activeTextColor = Color.white;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = "";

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
            if (label == null) label = GetComponentInChildren<UILabel>();
            if (label != null) label.text = value;
            Notify(onChange);
        }
    }

    public void Submit() { Notify(onSubmit); }

    void Notify(List<EventDelegate> list)
    {
        if (current != null) return;
        current = this;
        try { EventDelegate.Execute(list); }
        finally { current = null; }
    }
}
