/*
 * Shows one hero's head icon, quality frame, level and stars. Open stores the values and
 * refreshes; a refresh asked for before Awake finds the child widgets is deferred until Awake
 * applies the stored values.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuardHeroItem : PopContainer
{
    private UISprite icon;
    private UISprite iconFrame;
    private UILabel txtLevel;
    private UIGrid gridStar;
    private List<UISprite> starList = new List<UISprite>();

    public int headId;
    public int starNum;
    public int level;
    public int quality;	

    private void Awake()
    {
        txtLevel = this.Find<UILabel>("num_fight");
        icon = this.Find<UISprite>("icon");
        iconFrame = this.Find<UISprite>("icon_frame");
        gridStar = this.Find<UIGrid>("star_grid");
        starList = this.Find<UISprite>(new string[] { "star0", "star1", "star2", "star3", "star4" });

        initFlag = true;
        UpdateData();
    }

    public void Open(int headId, int starNum, int level, int quality)
    {
        this.headId = headId;
        this.starNum = starNum;
        this.level = level;
        this.quality = quality;

        this.Show(true);
        UpdateData();
    }

    public void ToShow()
    {
        base.ToShow();
    }

    bool initFlag = false;
    bool updateFlag = false;
    /// <summary>
    /// Before Awake the widgets are not yet found, so the request is only flagged; Awake sets
    /// initFlag and calls this again.
    /// </summary>
    public void UpdateData()
    {
        if (!initFlag)
        {
            updateFlag = true;
            return;
        }

        DoUpdateData();
    }

    public void DoUpdateData()
    {
        updateFlag = false;
        // A headId of zero or less leaves the widgets unchanged.
        if (headId <= 0)
            return;

        IconUtils.LoadIcon(icon, "Icon_HeroHead", headId.ToString());
        IconUtils.LoadIcon(icon, headId);
        iconFrame.spriteName = ResConst.COMMON_NAME_DIC["quality_rect_" + quality];

        txtLevel.text = level + string.Empty;
        txtLevel.text = level + string.Empty;

        SetStarLevel(starNum);
    }

    /// <summary>
    /// Star i is shown only when i is below starNum, so 3 shows star0 to star2; the grid is then
    /// repositioned.
    /// </summary>
    private void SetStarLevel(int starNum)
    {
        for (int i = 0; i < starList.Count; i++)
        {
            var star = starList[i];
            star.gameObject.SetActive(i < starNum);
        }
        gridStar.Reposition();
    }
}
