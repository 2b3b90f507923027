/*
 * Popup with a chat player's head, name and level, plus buttons to view their heroes, start a
 * private chat, open a comparison or add a friend. The castle model comes from InjectModel, and
 * the hero, user and chat models come from InjectOtherModels. Either injection can trigger a
 * render, but rendering waits until Awake has run and the castle model is present. Open stores the
 * player and shows the popup, and ToShow renders again. Clicking the cover or the close button
 * dismisses it.
 */
using UnityEngine;
using pb;
using Interface.Base;
using System.Collections.Generic;

public class PlayerInfoPanel : PopContainer {

	//战队等级要求10级
	private const int COMPARE_PLAYER_MIN_LEVEL = 10;

	//关闭容器
	private UIButton btnClose;

	//查看玩家信息
	private UIButton btnInfo;
	
	//私聊对方
	private UIButton btnChat;

	//点击比较
	private UIButton btnCompare;

	//点击添加好友
	private UIButton btnFriend;

	//玩家头像
	private UISprite head;

	//玩家等级
	private UILabel lvTxt;

	//玩家昵称
	private UILabel playerNameTxt;

	//战队名称
	private UILabel guildNameTxt;

	private bool initFlag = false;

	private bool updateFlag = false;

	private CastleModel model;

	private HeroModel heroModel;

	private UserModel userModel;

	private MyUserInfo myUserInfo;

	private ChatModel chatModel;

	//玩家信息
	private Player player;

	private void Awake() {
		btnClose = this.Find<UIButton>("btnClose");
		btnInfo = this.Find<UIButton>("btnInfo");
		btnChat = this.Find<UIButton>("btnChat");
		btnCompare = this.Find<UIButton>("btnCompare");
		btnFriend = this.Find<UIButton>("btnFriend");

		head = Find<UISprite> ("head");
		lvTxt = Find<UILabel>("txt_lv");
		playerNameTxt = Find<UILabel>("txt_player_name");
		guildNameTxt = Find<UILabel>("txt_guild_name");

		InitEventListener ();
		initFlag = true;

		
		UpdateData();
	}

	private void InitEventListener()
	{
		UIEventListener.Get (btnClose.gameObject).onClick = OnClickCloseBtn;
		UIEventListener.Get (btnInfo.gameObject).onClick = OnClickBtnInfo;
		UIEventListener.Get (btnChat.gameObject).onClick = OnClickBtnChat;
		UIEventListener.Get (btnCompare.gameObject).onClick = OnClickBtnCompare;
		UIEventListener.Get (btnFriend.gameObject).onClick = OnClickBtnFriend;
	}

	//点击添加好友
	private void OnClickBtnFriend(GameObject go)
	{
		// The friend button only shows a notice here; no request is sent.
		GameUITools.ShowMsg ("暂未开放，敬请期待");
	}

	//点击比较
	private void OnClickBtnCompare(GameObject go)
	{

		if (model.mainPlayer != null && player != null) {
			// The main player's cached level is first overwritten with the current team level, so
			// the check below uses up-to-date data.
			model.mainPlayer.user.level = (int)myUserInfo.teamLevel;
			// Both sides must reach level 10; for example, a team at level 9 sees the failure
			// message and no panel opens.
			if (model.mainPlayer.user.level < COMPARE_PLAYER_MIN_LEVEL) {		
				GameUITools.ShowMsg ("查看失败，您的战队不足" + COMPARE_PLAYER_MIN_LEVEL+"级");
				return;
			}
			
			if (player.user.level < COMPARE_PLAYER_MIN_LEVEL) {
				GameUITools.ShowMsg ("查看失败，对方战队不足" + COMPARE_PLAYER_MIN_LEVEL+"级");
				return;
			}
			// The castle model opens the comparison, which goes on to PlayerComparePanel.Open with
			// both players.
			model.OpenPlayerComparePanel (model.mainPlayer, player);

		}
	}

	//点击私聊
	private void OnClickBtnChat(GameObject go)
	{
		chatModel.ProceedPersonalChat (player.user.user_id, player.user.nick_name);
	}

	//点击玩家信息
	private void OnClickBtnInfo(GameObject go)
	{
		heroModel.OpenOtherHeroView (this.player.userId);
	}

	private void OnClickCloseBtn(GameObject go)
	{
		OnClose (go);
	}

	public override int ModelId {
		get {
			return (int)EnumModel.Id.castle;
		}
	}
		
	public override void InjectModel (IModel modelI)
	{
		model = modelI as CastleModel;
	}

	//额外模块
	public override int[] OtherModelId{
		get{
			return new int[]{(int)EnumModel.Id.hero,(int)EnumModel.Id.user,(int)EnumModel.Id.chat};
		}
	}
	
	/// <summary>
	/// The indexes follow the order of OtherModelId: 0 is hero, 1 is user, 2 is chat.
	/// </summary>
	public override void InjectOtherModels (List<IModel> modelsI)
	{
		heroModel = modelsI[0] as HeroModel;
		userModel = modelsI [1] as UserModel;
		chatModel = modelsI[2] as ChatModel;
		myUserInfo = userModel.myUserInfo;

		// Rendering is retried here because the other models may arrive after Awake.
		UpdateData ();
	}

	protected override void ToShow ()
	{
		isShowCoverPanel = true;
		base.ToShow ();

		
		if (isShowing == true) {
			this.UpdateData ();
		}
	}

	protected override void OnCoverPanel (GameObject go)
	{
		Show (false);
	}

	private void UpdateData()
	{
		// Without the castle model the render is deferred by setting updateFlag.
		if (!initFlag || model == null) {
			updateFlag = true;
			return;
		}
		DoUpdateData();
	}
	
	public void DoUpdateData()
	{
		updateFlag = false;
		
		// Reads player directly, so Open needs to have assigned one before a render reaches this
		// point.
		this.playerNameTxt.text = player.user.nick_name;
		this.guildNameTxt.text = string.Empty;
		
		this.lvTxt.text = player.user.level + "";
		
		IconUtils.LoadIcon (this.head, "Icon_HeroHead", this.player.user.head_id.ToString ());
	}

	public void Open(Player player)
	{
		this.player = player;
		Show(true);
	}
}
