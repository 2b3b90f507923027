/*
 * Builds the settings popup by attaching a SetMainPanel to its "mainPanel" child.
 */
using UnityEngine;

public class SetView : PopContainer 
{
    public SetMainPanel setMainPanel;

    private void Awake()
    {
        setMainPanel = Find("mainPanel").AddComponent<SetMainPanel>();
    }
}
