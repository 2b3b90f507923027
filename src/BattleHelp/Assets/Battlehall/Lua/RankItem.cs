/*
 * One row of a rank list that switches between two layouts. The base row shows the rank badge,
 * head, level and name, plus a highlight when the row belongs to the local user. The detail row
 * adds phase sprites, score, total power and hero icons. Init looks up the child widgets the first
 * time it is called, and every public entry point calls it first. The owning list sets userId
 * through ShowBaseInfo, hears clicks through onItemClick, then passes the server reply to
 * ShowDetail. ToBase restores the base layout. InjectOtherModels must run before ToBase or
 * ShowDetail, because they read the injected models.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankItem : BaseView {

	/// <summary>
	/// The row passes itself, so the listener knows which row and which userId was clicked.
	/// </summary>
	public delegate void OnItemClick(RankItem target);

	public OnItemClick onItemClick;
	
	private GameObject detail;
	private GameObject head;
    private UISprite spHead;
	private UILabel txtLv;
	private UISprite spNum123;
	private SpriteNumber rankNum;
	private UILabel txtName;
	private GameObject heroBar;
	private UISprite spPhase;
	private UISprite spPhaseHg;
	private UILabel txtGroup;
	private UILabel txtScore;
	private UILabel txtPower;

	private GameObject line;
	private GameObject bgMy;
	public long userId;
	/// <summary>
	/// Guards Init, so widgets are looked up and components added once only; a second pass would
	/// add another SpriteNumber and UIDragScrollView.
	/// </summary>
	private bool isInit = false;
	private bool _isDetail = false;
	private HeroModel heroModel;
	private MyUserInfo myUserInfo;
    
	public RankItem()
    {}

	private void Init()
    {
		if (isInit) return;
		isInit = true;
		base.Start();

		detail = GameUITools.FindChild(gameObject, "detail");
		spPhase = GameUITools.FindChild<UISprite>(detail, "sp_phase");
        spPhaseHg = GameUITools.FindChild<UISprite>(detail, "sp_phase_hg");
		txtGroup = GameUITools.FindChild<UILabel>(detail, "txt_group");
		txtPower = GameUITools.FindChild<UILabel>(detail, "txt_power");
		txtScore = GameUITools.FindChild<UILabel>(detail, "txt_score");
		heroBar = GameUITools.FindChild(detail, "hero");
		
		head = GameUITools.FindChild(gameObject, "bg_head");
        spHead = GameUITools.FindChild<UISprite>(head, "sp_head");
		txtLv = GameUITools.FindChild<UILabel>(head, "txt_lv");
        // SpriteNumber is added at runtime to the num child and draws ranks above 3.
        rankNum = GameUITools.FindChild(gameObject, "num").AddComponent<SpriteNumber>();
        spNum123 = GameUITools.FindChild<UISprite>(gameObject, "sp_num123");
        txtName = GameUITools.FindChild<UILabel>(gameObject, "txt_name");	
		line = GameUITools.FindChild(gameObject, "line");
        bgMy = GameUITools.FindChild(gameObject, "bg_my");

        // UIDragScrollView lets drags that start on a row scroll the list, and the click goes to
        // OnGoClick.
        gameObject.AddComponent<UIDragScrollView>();
        UIEventListener.Get(gameObject).onClick = OnGoClick;
	}

	public void ToBase()
    {
		Init();
		_isDetail = false;
		detail.SetActive(false);
		line.SetActive(true);
		line.transform.localPosition = new Vector3(0, 40);

		// Reads myUserInfo, so the user model must already be injected.
		bgMy.SetActive(userId == myUserInfo.id);

        // These positions belong to the base layout, and ShowDetail sets its own, so moving a
        // widget means editing both methods.
        spNum123.transform.localPosition = new Vector3(-155,81);
        // Only y is reset; x keeps the value ShowRank derived from the number's width.
        rankNum.transform.localPosition = new Vector3(rankNum.transform.localPosition.x, 80);

		head.transform.localPosition = new Vector3(-65, 81);

		txtName.transform.localPosition = new Vector3(60, 81);
	}

	public void ShowBaseInfo(pb.user_brief userBrief, int rank)
    {
		userId = userBrief.user_id;
		// userId is assigned before ToBase because ToBase compares it with the local user's id.
		ToBase();
		ShowRank(rank);
        txtLv.text = userBrief.level + string.Empty;
        txtName.text = userBrief.user_name;
        IconUtils.LoadIcon(spHead, userBrief.head_id);
	}

	public void ShowDetail(pb.sc_16302 sc)
    {
		Init();
		// The detail layout never shows the local-user highlight.
		bgMy.SetActive(false);
		_isDetail = true;
		detail.SetActive(true);
		line.SetActive(false);

        spNum123.transform.localPosition = new Vector3(-155,47);
		head.transform.localPosition = new Vector3(-65, 51);
		txtName.transform.localPosition = new Vector3(60, 92);
        rankNum.transform.localPosition = new Vector3(rankNum.transform.localPosition.x, 50);

        txtPower.text = "总战力：" + sc.total_estimate;
		txtScore.text = "积分：" + sc.point;

		HeroHelper.ShowRankPhase(spPhase, sc.stage);
        // A stage of 0 or below has no sp_phase_hg sprite name, so that widget is hidden.
        if (sc.stage > 0)
        {
            spPhaseHg.spriteName = ResNameUtil.GetPhaseResName(sc.stage, 1);
            spPhaseHg.gameObject.SetActive(true);
        }
        else
            spPhaseHg.gameObject.SetActive(false);
        // Each icon_list entry becomes a HeroInfo built on the template heroModel returns for its
        // tmp_id and star; HeroHelper.ShowHero then fills heroBar, with 5 passed as its count
        // argument.
        List<BaseHeroInfo> heros = new List<BaseHeroInfo>();
        for (int i = 0; i < sc.icon_list.Count; i++)
        {
            HeroTemplate t = heroModel.GetHeroTemplate(sc.icon_list[i].tmp_id, sc.icon_list[i].star);
            HeroInfo hero = new HeroInfo(sc.icon_list[i].tmp_id, t, 0);
            hero.level = sc.icon_list[i].hero_lv;
            hero.starLv = sc.icon_list[i].star;
            hero.qualityLv = sc.icon_list[i].quality;

            hero.tId = sc.icon_list[i].tmp_id;
            heros.Add(hero);
        }
        HeroHelper.ShowHero(heroBar, 5, heros);
	}

	private void ShowRank(int rank)
    {
        // Ranks 1 to 3 use fixed sprites and anything higher uses SpriteNumber; a rank of 0 or
        // less falls to the last branch and shows panel_3rd.
        if (rank > 3)
        {
            rankNum.gameObject.SetActive(true);
			rankNum.Show(rank);
			// The number is centred left of x = -160: for rank 12 drawn 40 units wide, x = -160 -
			// 20 = -180, so its right edge sits at -160.
			rankNum.transform.localPosition = new Vector3(-160-rankNum.width/2f, 80);
            spNum123.gameObject.SetActive(false);
        }
        else
        {
            spNum123.gameObject.SetActive(true);
            rankNum.gameObject.SetActive(false);
            if (rank == 1)
                spNum123.spriteName = "panel_1st";
            else if(rank == 2)
                spNum123.spriteName = "panel_2nd";
            else
                spNum123.spriteName = "panel_3rd";
        }
    }

	public bool isDetail
    {
		get { return _isDetail; }
	}
    private void OnGoClick(GameObject go)
    {
		// Clicks on an expanded row are ignored, so an open row cannot request its detail again.
		if (isDetail)
			return;
        if (onItemClick != null)
            onItemClick(this);
    }

	/// <summary>
	/// The order of ids matters: InjectOtherModels reads index 0 as the hero model and index 1 as
	/// the user model.
	/// </summary>
	public override int[] OtherModelId {
		get {return new int[] {(int)EnumModel.Id.hero, (int)EnumModel.Id.user};}
	}
	public override void InjectOtherModels (List<Interface.Base.IModel> modelsI)
	{
		heroModel = modelsI[0] as HeroModel;
		myUserInfo = (modelsI[1] as UserModel).myUserInfo;
	}
}
