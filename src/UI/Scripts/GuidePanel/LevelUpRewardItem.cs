/*
 * A reward slot that shows a quality frame. Open stores the quality and item id, then shows the
 * slot. Drawing waits for Awake, and the frame sprite name comes from ResConst.COMMON_NAME_DIC
 * under the key "color_" plus quality, so quality 3 reads "color_3".
 */
using UnityEngine;
using Interface.Base;


public class LevelUpRewardItem : PopContainer
{
    private UISprite frameBg;
    private UISprite icon;

    private bool initFlag;
    private bool updateFlag;
    private int quality;
    private int itemId;

    void Awake()
    {
        frameBg = Find<UISprite>("frameBg");
        icon = Find<UISprite>("icon");
        initFlag = true;
        // Draws at once in case Open already stored a quality before Awake ran.
        UpdateData();
    }
    protected override void ToShow()
    {
        base.ToShow();

        if (isShowing)
        {
            UpdateData();

        }
    }
    void UpdateData()
    {
        if (!initFlag)
        {
            updateFlag = true;
        }
        else
        {
            DoUpdateData();
        }
    }

    public void DoUpdateData()
    {
        frameBg.spriteName = ResConst.COMMON_NAME_DIC["color_" + quality];
    }


    public void Open(int quality, int itemId)
    {
        this.quality = quality;
        this.itemId = itemId;
        Show(true);
    }
}
