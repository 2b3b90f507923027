/*
 * List entry for a hero template, showing its name, category, icon and soul-stone progress, with
 * txtCall shown once the bag holds enough stones. Show runs Init once, fills the widgets and
 * subscribes to bag updates so the stone bar refreshes; Dispose hides the stone widgets and
 * unsubscribes. Subclasses change behaviour through the virtual members and progressWidth.
 */
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;

public class HeroItem : BaseView
{
    protected GameObject icon;
	protected UILabel txtName;
	private UISprite spCategory;
    protected GameObject stone;
	public GameObject txtCall;

	protected int stoneLimit ;
	public HeroTemplate heroTemplate;

	protected BagModel bagModel;
	protected GameObject redPoint;
    private bool isInit;
    /// <summary>
    /// Bar width passed to ShowProgress; subclasses may change it in Init.
    /// </summary>
    protected int progressWidth = 188;

    protected virtual void Init()
    {
        if (isInit)
           return;
        isInit = true;
		base.Start();

		txtName = GameUITools.FindChild<UILabel>(gameObject,"txt_name");
		icon = GameUITools.FindChild(gameObject,"icon");

		spCategory = GameUITools.FindChild<UISprite>(gameObject,"sp_category");

		stone = GameUITools.FindChild(gameObject,"stone");
		txtCall = GameUITools.FindChild(gameObject,"txt_call");
		redPoint = GameUITools.FindChild(gameObject,"red_point");
    }

	/// <summary>
	/// bagModel must already be injected, since ShowStone and the subscription use it.
	/// </summary>
	public void Show(HeroTemplate t,bool gray)
	{
        Init();
		heroTemplate = t;
		stoneLimit = t.stone_amount;
		txtName.text = t.name;

		spCategory.spriteName = HeroHelper.GetCategoryIconName(t.category);

		redPoint.SetActive(false);

        ShowIcon(gray);

		ShowStone();
		stone.SetActive(true);

		bagModel.AddEventListener("bagGoodsUpdateList",OnUpdateGoods);
	}

    protected virtual void ShowIcon(bool gray)
    {
        HeroHelper.ShowHeroIcon(icon, heroTemplate.icon, gray);
    }

	protected virtual void ShowStone()
	{
		int stoneTemp = bagModel.GetGoodsNum(heroTemplate.soul_stone);
		UILabel label  = GameUITools.FindChild<UILabel>(stone,"txt");
		// A limit of zero draws a full bar with "count/MAX". txtCall shows when count reaches the
		// limit, such as 12 stones against 10, so with a zero limit it always shows.
		if (stoneLimit > 0)
		{
			HeroHelper.ShowProgress(stone,progressWidth,stoneTemp,stoneLimit);
		}
		else
		{
			HeroHelper.ShowProgress(stone,progressWidth,1,1);
			label.text = stoneTemp + "/MAX";
		}
		
		if (stoneTemp >= stoneLimit)
		{
			txtCall.SetActive(true);
		}
		else
		{
			txtCall.SetActive(false);
		}
	}
	protected virtual void OnUpdateGoods(IEvent e)
	{
		ShowStone();
	}

	/// <summary>
	/// Left empty; Init calls base.Start itself.
	/// </summary>
	public override void Start ()
	{

	}
	public override int[] OtherModelId
	{
		get 
		{
			return new int[] {(int)EnumModel.Id.bag,(int)EnumModel.Id.hero};
		}
	}
	
	/// <summary>
	/// Only index 0, the bag model, is read.
	/// </summary>
	public override void InjectOtherModels (List<IModel> modelsI)
	{
		bagModel = modelsI [0] as BagModel;
	}

	public override void Dispose ()
	{
		base.Dispose ();

		if (stone != null)
		{
			stone.SetActive(false);
		}
		if (txtCall != null)
		{
			txtCall.SetActive(false);
		}
		if(bagModel != null)
		{
			bagModel.RemoveEventListener("bagGoodsUpdateList",OnUpdateGoods);
		}
	}

}
