/*
 * Extends HeroItem for a recruited hero, adding level, stars, an equipment bar, a star-up stone
 * bar, a max-star label, and a red point when the hero can be promoted. Show(HeroInfo) stores the
 * hero before calling the base Show, because the overridden ShowIcon and ShowStone read it. For
 * the player's own hero it then subscribes to hero events, which Dispose removes.
 */
using Interface.Base;
using UnityEngine;
public class HeroItemCalled : HeroItem
{
	private UILabel txtLv;
	private GameObject txtMax;

	private GameObject star;
	//装备栏
	private GameObject equip;

	private HeroModel heroModel;
	
	public HeroInfo heroInfo;

	protected override void Init()
	{
        base.Init();

		txtLv = GameUITools.FindChild<UILabel>(icon,"txt_lv");
		txtMax = GameUITools.FindChild(gameObject,"txt_max");
		star = GameUITools.FindChild(icon,"star");
        equip = GameUITools.FindChild(gameObject, "equip");
        equip.SetActive(true);
        // Hides the base "stone" bar and points stone at "stone1", 118 wide, so the inherited
        // ShowStone draws into this smaller bar.
        stone.SetActive(false);
        stone = GameUITools.FindChild(gameObject, "stone1");
        progressWidth = 118;
	}

    protected override void ShowIcon(bool gray)
    {
        HeroHelper.ShowHeroIcon(icon, heroTemplate.icon, false, heroInfo.qualityLv, heroInfo.level, heroInfo.starLv);
    }


	public void Show(HeroInfo info)
	{
        heroInfo = info;
		// Passes gray as false; the overridden ShowIcon ignores it and draws quality, level and
		// stars.
		Show(info.heroTemplate,false);
		ShowEquip();

		txtName.text  = heroInfo.heroTemplate.name + HeroHelper.GetQualityLevelText(heroInfo.qualityLv);

		if (info.isMine)
		{
			CheckRedPointState();
			heroInfo.AddEventListener("levelUpdate",OnLevelUpdate);
			heroInfo.AddEventListener("starLvUpdate",ShowStar);
			heroInfo.AddEventListener("qualityLvUpdate", OnQualityLvUpdate);
			heroInfo.AddEventListener("equipAdded",ShowEquip);
			heroInfo.AddEventListener("equipRemoveAll",ShowEquip);
		}
		else
		{
			redPoint.SetActive(false);
			stone.SetActive(false);
		}
	}

	void OnLevelUpdate(IEvent e)
	{
		txtLv.text = heroInfo.level + "";
		CheckRedPointState();
	}
	void ShowStar(IEvent e = null)
	{
		HeroHelper.ShowStar(star,5,heroInfo.starLv);
		if(heroInfo.isMine)
		{
			if(heroInfo.starLv < 5)
			{
				stone.SetActive(true);
				txtMax.SetActive(false);
			}
			else
			{
				stone.SetActive(false);
				txtMax.SetActive(true);
			}
			ShowStone();
		}
		else
		{
			stone.SetActive(false);
			txtMax.SetActive(false);
		}
	}
	void OnQualityLvUpdate(IEvent e)
	{
		txtName.text  = heroInfo.heroTemplate.name + HeroHelper.GetQualityLevelText(heroInfo.qualityLv);
        HeroHelper.ShowHeroIcon(icon, heroInfo.heroTemplate.icon, false, heroInfo.qualityLv, heroInfo.level, heroInfo.starLv);
		CheckRedPointState();
	}
	void ShowEquip(IEvent e = null)
	{
        
		EquipBar eS = equip.GetComponent<EquipBar>();

		if(eS == null)
		{
			eS = equip.AddComponent<EquipBar>();
            eS.yieldStateSpName = "panel_zhuangbeimeizhuangbei";
            eS.enableStateSpName = "panel_zhuangbeikezhuangbei";
            eS.composeStateSpName = "panel_zhuangbeikezhuangbei";
		}
		eS.Show(heroInfo);
		if (heroInfo.isMine)
		{
			CheckRedPointState ();
		}
	}

	protected override void ShowStone()
	{
		// The limit is the stone count for the next star from the hero model, not the template's
		// amount; txtCall is hidden afterwards.
		stoneLimit = heroModel.GetHeroStarUpStoneAmount(heroInfo.tId,heroInfo.starLv);
		base.ShowStone ();
		txtCall.SetActive(false);

	}
	protected override void OnUpdateGoods(IEvent e)
	{
		base.OnUpdateGoods(e);
		ShowEquip ();
		CheckRedPointState ();
	}

	private void CheckRedPointState()
	{
		if(CanPromoteHero(heroInfo))
		{
			redPoint.SetActive(true);
		}
		else
		{
			redPoint.SetActive(false);
		}
	}

	/// <summary>
	/// True when all slots are filled and quality is below 10, when the bag holds enough stones for
	/// the next star below five, or when an empty slot's item is in the bag or can be composed and
	/// the hero's level meets its hero_level. At level 20, an item needing level 25 does not count.
	/// </summary>
	private bool CanPromoteHero(HeroInfo info)
	{
		if(info.equipedAmount  >= HeroConst.EQUIP_PLACE.Length && info.qualityLv < 10)
		{
			return true;
		}
		if(bagModel.GetGoodsNum(info.heroTemplate.soul_stone) >= heroModel.GetHeroStarUpStoneAmount(info.tId,info.starLv) && info.starLv < 5)
		{
			return true;
		}

		foreach (int item in HeroConst.EQUIP_PLACE)
		{
			if(info.GetEquipInfo(item)!= null)
			{
				continue;
			}
			int temp = heroModel.GetHeroEquipId(info.tId,info.qualityLv,item);
			if (bagModel.GetGoodsNum(temp) > 0 || bagModel.IsCanCompose(temp, 1))
			{
				if (info.level >= BagModel.GetItemTemplate(temp).hero_level)
				{
					return true;
				}
			}
        }
		return false;
	}

	public override void Dispose ()
	{
		base.Dispose ();
		if (equip != null)
		{
			equip.SetActive(false);
		}
        if (stone != null)
        {
            stone.SetActive(false);
        }
        if (txtMax != null)
        {
            txtMax.SetActive(false);
        }
		if (heroInfo != null && heroInfo.isMine)
		{
			heroInfo.RemoveEventListener("levelUpdate",OnLevelUpdate);
			heroInfo.RemoveEventListener("starLvUpdate",ShowStar);
			heroInfo.RemoveEventListener("qualityLvUpdate", OnQualityLvUpdate);
			heroInfo.RemoveEventListener("equipAdded",ShowEquip);
			heroInfo.RemoveEventListener("equipRemoveAll",ShowEquip);
		}
	}

	#region implemented abstract members of MediatorView
	public override int ModelId
	{
		get 
		{
			return (int)EnumModel.Id.hero;
		}
	}
	public override void InjectModel (IModel modelI)
	{
		heroModel = modelI as HeroModel;
	}
	#endregion
}
