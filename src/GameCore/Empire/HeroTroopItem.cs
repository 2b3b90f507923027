/*
 * Shows one hero slot in a troop: portrait, level, up to five stars, a quality frame, and
 * optionally HP and fury bars plus a dead mark. Awake looks up the child widgets by name and
 * starts with the portrait shown and the dead and selected marks hidden. Assigning heroInfo then
 * redraws everything from the hero's data. showExternalInfoFlag is read only during that redraw,
 * so it has to be set before heroInfo is assigned to take effect.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// HeroTroopItem
/// </summary>
public class HeroTroopItem : UIContainer
{
	/// <summary>
	/// 最大星星个数
	/// </summary>
	private const int MAX_STAR_NUM = 5;
    public int index;
	public UISprite iconFrame;
	public UISprite icon;
	public UISprite iconDead;
	public UISprite iconSelect;
	public UISprite iconLight;

	private UILabel numFight;
	private UIGrid starGrid;
	
	private UISprite star0;
	private UISprite star1;
	private UISprite star2;
	private UISprite star3;
	private UISprite star4;
	private UIProgressBar hp;
	private UIProgressBar mp;

	/// <summary>
	/// 星星列表
	/// </summary>
	private List<UISprite> starList = new List<UISprite>();
	
	void Awake()
	{
		numFight = Find<UILabel>("num_fight");
		icon = Find<UISprite>("icon");
		iconDead = Find<UISprite>("icon_dead");
		iconSelect = Find<UISprite>("icon_select");
		starGrid = Find<UIGrid>("star_grid");
		iconFrame = Find<UISprite>("icon_frame");
		iconLight=Find<UISprite>("icon_light");
		hp = Find<UIProgressBar>("hp");
		mp = Find<UIProgressBar>("mp");
		hp.gameObject.SetActive(false);
		mp.gameObject.SetActive(false);
		// Collects child sprites star0 to star4 in order, so starList index i is the i-th star.
		for(int i = 0; i < MAX_STAR_NUM; i ++)
		{
			UISprite star = Find<UISprite>("star" + i);
			starList.Add(star);
		}
		updateState (true, false, false);
	}
	
    public void updateState(bool hasIcon, bool isDead, bool isSelect)
	{
	 	icon.gameObject.SetActive(hasIcon);
        iconDead.gameObject.SetActive(isDead);
		iconSelect.gameObject.SetActive(isSelect);
	}
	
	private HeroInfo _heroInfo;
	public HeroInfo heroInfo 
	{
		get { return _heroInfo; }
		set 
		{
			// A null hero only hides the portrait; level, stars and frame keep whatever the
			// previous hero left.
			if(value == null)
			{
				icon.gameObject.SetActive(false);
			}
			else
			{
				icon.gameObject.SetActive(true);
				//更新英雄信息
				UpdateHeroInfo(value);
			}
			_heroInfo = value;
		}
	}
	
	/// <summary>
	/// 是否显示外置信息
	/// </summary>
	public bool showExternalInfoFlag= false;
	
	///<summary>
	///更新当前位置信息
	///</summary>
	private void UpdateHeroInfo(HeroInfo value)
	{
        //头像
      	IconUtils.LoadIcon(icon, value.heroTemplate.icon);
        //等级
      	numFight.text = value.level + "";
		//累加星星
        int starLv = value.starLv;
		UISprite star;
		for(int i = 0; i < starList.Count; i ++)
		{
			star = starList[i];
            // Lights the first starLv stars: starLv 3 shows star0 to star2 and hides star3 and
            // star4, and values above five light all five.
            if (i < starLv)
            {
                star.gameObject.SetActive(true);
            }
            else
            {
                star.gameObject.SetActive(false);
            }
		}
		// Repositions after toggling so the grid lays out only the visible stars.
		starGrid.Reposition();
        iconFrame.spriteName = ResConst.COMMON_NAME_DIC["quality_rect_" + value.qualityLv];
		if(showExternalInfoFlag)
        {
            //显示当前hp，当前mp
            hp.gameObject.SetActive(true);
            mp.gameObject.SetActive(true);
            hp.value =value.currentHp / value.battleAttribute.hp;
            // Fury is shown as a fraction of 1000, so a currentFury of 500 fills half the bar.
            mp.value=value.currentFury/1000f;
            iconDead.gameObject.SetActive (!value.live);
        }
        else
        {
            if (hp)
            {
                hp.gameObject.SetActive(false);
            }
            if (mp)
            {
                mp.gameObject.SetActive(false);
            }
            if (iconDead)
            {
                iconDead.gameObject.SetActive(false);
            }
         
        }
	}
    public void SetLighting(bool lighting)
    {
        if (iconLight!=null)
        {
            iconLight.gameObject.SetActive(lighting);
        }
        
    }
}
