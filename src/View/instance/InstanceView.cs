/*
 * Holds references to the five stage-related child panels, found by name under this object.
 * Install looks them up and then shows the container, and the Panel enum lists the same five
 * panels.
 */
using UnityEngine;


public class InstanceView : PopContainer
{
    public enum Panel
    {
        chapter,
        block,
        instance,
        heroTroop,
        swap,
    }


    public GameObject chapterPanel;
    public GameObject blockPanel;
    public GameObject instancePanel;
    public GameObject heroTroopPanel;
    public GameObject swapPanel;


    public void Install()
    {
        chapterPanel = GameUITools.FindChild(gameObject, "ChapterPanel");
        blockPanel = GameUITools.FindChild(gameObject, "BlockPanel");
        instancePanel = GameUITools.FindChild(gameObject, "InstancePanel");
        heroTroopPanel = GameUITools.FindChild(gameObject, "HeroTroopPanel");
        swapPanel = GameUITools.FindChild(gameObject, "SwapPanel");

        Show(true);
    }
}
