// Stand-in for NGUI UIButton (plain: a click runs its onClick list while enabled; enabled follows its collider).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    bool mEnabled = true;

    public bool isEnabled
    {
        // No collider: stub uses mEnabled, NGUI gives false.
        get { var c = GetComponent<Collider>(); return enabled && (c != null ? c.enabled : mEnabled); }
        set
        {
            var c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
            mEnabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}
