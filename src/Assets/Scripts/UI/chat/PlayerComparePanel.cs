/*
 * Drives the two-sided comparison popup. Open stores both players, asks the castle model for
 * compare data on each, and shows the panel; InjectModel repeats the query so it runs once both
 * the model and the players exist. Each sc_10021 reply passed to UpdateInfo reaches only the
 * canvas whose player's user_id matches the reply's pvp_user. The VS effect replays on every
 * update and is destroyed when the panel hides.
 */
using UnityEngine;
using Interface.Base;

public class PlayerComparePanel : PopContainer {

	/// <summary>
	/// The effect id handed to PlayEffect for the VS animation.
	/// </summary>
	private const int VS_EFFECT_ID = 16516;

	//关闭按钮
	private UIButton btnClose;

	//对方界面画板
	private PlayerCompareCanvas otherCompareCanvas;

	//自己画板
	private PlayerCompareCanvas myCompareCanvas;

	private bool initFlag = false;
	
	private bool updateFlag = false;

	//比较的玩家信息
	private Player myPlayer = null;
	private Player otherPlayer = null;
	private pb.sc_10021 info;

	private CastleModel model;

	//vs特效
	private UIEffectDisplay vsEffectPlay;

	/// <summary>
	/// Public, so it can be set in the Unity inspector; used as the z offset of the VS effect.
	/// </summary>
	public float POS_EFFECT_VS = 1f;

	private void Awake() {

		btnClose = this.Find<UIButton>("btnClose");

		otherCompareCanvas = this.Find<PlayerCompareCanvas>("OtherCanvas");
		
		myCompareCanvas = this.Find<PlayerCompareCanvas>("MyCanvas");

		vsEffectPlay = this.Find<UIEffectDisplay>("vsEffect");

		InitEventListener ();

		initFlag = true;
		
		// Renders any players already handed over by an Open that ran before Awake.
		UpdateData();
	}

	private void InitEventListener()
	{
		UIEventListener.Get (btnClose.gameObject).onClick = OnClickCloseBtn;
	}

	public override int ModelId {
		get {
			return (int)EnumModel.Id.castle;
		}
	}
	
	public override void InjectModel (IModel modelI)
	{
		model = modelI as CastleModel;
		this.QueryInfo ();
	}

	private void OnClickCloseBtn(GameObject go)
	{
		Show (false);
	}

	protected override void ToShow ()
	{
		// Set before base.ToShow so the show call uses the downward tween.
		isShowTweenDown = true;
		base.ToShow ();

		if (isShowing == true) {
			this.UpdateData ();
		} else {
			vsEffectPlay.DestroyEffect();
		}
	}

	private void UpdateData()
	{
		if (!initFlag) {
			updateFlag = true;
			return;
		}
		DoUpdateData();
	}

	public void DoUpdateData()
	{
		updateFlag = false;
		// Both canvases get their player every time, even when the reply belongs to the other
		// side.
		this.myCompareCanvas.player = this.myPlayer;
		if (this.myPlayer != null && this.info != null) {
			// Matching on user_id lets two separate replies, one per player, each fill the correct
			// half.
			if (this.myPlayer.user.user_id == this.info.pvp_user.user_id) {
				this.myCompareCanvas.UpdateData (this.info);
			}
		}

		this.otherCompareCanvas.player = otherPlayer;
		if (this.otherPlayer != null && this.info != null) {
			if (this.otherPlayer.user.user_id == this.info.pvp_user.user_id) {
				this.otherCompareCanvas.UpdateData (this.info);
			}
		}

		vsEffectPlay.PlayEffect (VS_EFFECT_ID, new Vector3(0,0,POS_EFFECT_VS), null);
	}

	public void Open(Player myPlayer, Player otherPlayer)
	{
		this.myPlayer = myPlayer;
		this.otherPlayer = otherPlayer;

		this.QueryInfo ();

		Show(true);
	}

	/// <summary>
	/// Does nothing until the model is injected and both players are set, so whichever of Open or
	/// InjectModel runs last sends both queries.
	/// </summary>
	private void QueryInfo()
	{
		if (model != null && this.myPlayer != null && this.otherPlayer != null) {
			model.QueryPlayerCompareInfo (this.myPlayer.userId);
			model.QueryPlayerCompareInfo (this.otherPlayer.userId);
		}
	}

	public void UpdateInfo(pb.sc_10021 info)
	{
		this.info = info;
		UpdateData ();
	}
}
