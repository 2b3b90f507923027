/*
 * Fills one side of the player comparison screen: name, level, head icon, power, stage badge, rank
 * digits and a row of scaled hero items. All of this comes from the panel-set player and an
 * sc_10021 reply. UpdateData stores the reply and renders only once Awake has run and a player is
 * assigned; otherwise it just marks updateFlag and keeps the data for a later DoUpdateData call.
 * DoUpdateData rebuilds the hero grid first, then the text and icon fields, then the rank. Dispose
 * clears both grids before the base cleanup.
 */
using UnityEngine;
using System.Collections.Generic;
using pb;

public class PlayerCompareCanvas : PopContainer {

	public Player player;

	private UILabel userNameTxt;
	private UISprite head;
	private UILabel lvTxt;
	private UISprite iconTitle;
	private UILabel rankTxt;
	private UILabel guildTxt;
	private UILabel fightingCapacityTxt;
	private UILabel guildRankTxt;

	private UIGrid gridHead;

	private GameObject heroCompareItemGo;

	private UIGrid rankGrid;
	private GameObject iconRankGo;


	private UILabel guildLabel;
	private UILabel guildRankLabel;

	private bool initFlag = false;
	private bool updateFlag = false;

	private pb.sc_10021 info;

	private void Awake() {
		userNameTxt = Find<UILabel>("userNameTxt");
		head = Find<UISprite>("head");
		lvTxt = Find<UILabel>("txt_lv");
		iconTitle = Find<UISprite>("iconTitle");
		rankTxt = Find<UILabel>("rank_txt");
		guildTxt = Find<UILabel>("guild_txt");
		fightingCapacityTxt = Find<UILabel>("fighting_capacity_txt");
		guildRankTxt = Find<UILabel>("guild_rank_txt");
		guildLabel = Find<UILabel>("guild/Label");
		guildRankLabel = Find<UILabel>("guild_rank/Label");
		// The guild captions are hidden from the start, and DoUpdateData blanks the matching
		// values.
		guildLabel.enabled = false;
		guildRankLabel.enabled = false;

		gridHead = Find<UIGrid>("grid_head");

		rankGrid = Find<UIGrid>("rankGrid");

		heroCompareItemGo = this.Find("HeroCompareItem");
		iconRankGo = this.Find("iconRank");
		// iconRankGo is only a template for the rank sprites, so it is hidden; UpdateRank clones
		// it into rankGrid.
		iconRankGo.SetActive(false);

		initFlag = true;
	}

	/// <summary>
	/// The reply is kept even when rendering is deferred, so a later DoUpdateData shows the latest
	/// one.
	/// </summary>
	public void UpdateData(pb.sc_10021 info)
	{
		this.info = info;
		// The panel assigns player before calling this, so a null player means there is no one to
		// show yet.
		if (!initFlag || player == null) {
			updateFlag = true;
			return;
		}
		DoUpdateData();
	}

	public void DoUpdateData() {
		updateFlag = false;

		// The grid rebuild reads info, so it can run before the header fields, which read only
		// player.
		UpdateGrid();

		userNameTxt.text = player.user.nick_name;
		lvTxt.text = player.user.level + "";

		guildRankTxt.text = guildTxt.text = string.Empty;

		IconUtils.LoadIcon(head, "Icon_HeroHead", player.user.head_id + "");

		UpdateBaseInfo();

	}

	/// <summary>
	/// A null info leaves power, stage badge and rank as they were.
	/// </summary>
	private void UpdateBaseInfo() {
		if (info != null) {
			fightingCapacityTxt.text = info.pvp_user.estimate.ToString();
			//名将府阶级
			iconTitle.spriteName = ResNameUtil.GetPhaseResName(info.pvp_user.stage);
			iconTitle.MakePixelPerfect();
			//排名
			UpdateRank(info.pvp_user.rank);
		}
	}

	/// <summary>
	/// Each call clears rankGrid before drawing. Ranks 1 to 3 get a single podium sprite sized
	/// 52x29 and return early; this branch does not move rankGrid, so it keeps the position set by
	/// an earlier call. Rank 0 gets one fixed sprite with the grid at x 109. Any other rank is
	/// drawn digit by digit with the grid at x 75.
	/// </summary>
	private void UpdateRank(int rank) {
		GameUITools.ClearChild(rankGrid.gameObject);
		if (rank >= 1 && rank <= 3) {
			string spName = "panel_1st";
			if (rank == 1) {
				spName = "panel_1st";
			} else if (rank == 2) {
				spName = "panel_2nd";
			} else {
				spName = "panel_3rd";
			}
			UISprite sp = GameUITools.AddNewChild<UISprite>(rankGrid.gameObject, iconRankGo);
			sp.spriteName = spName;
			UIWidget widget = sp.GetComponent<UIWidget>();
			if(widget)
			{
				widget.width = 52;
				widget.height = 29;
			}
			sp.gameObject.transform.localPosition = new Vector3(12f, 0, 0);
			sp.MakePixelPerfect();
			rankGrid.Reposition();
			return;
		} else if (rank == 0) {
			UISprite sp = GameUITools.AddNewChild<UISprite>(rankGrid.gameObject, iconRankGo);
			sp.spriteName = "panel_weishangbang";
			sp.MakePixelPerfect();
			rankGrid.transform.localPosition = new Vector3(109f, 0f, 0f);
		} else {

			rankGrid.transform.localPosition = new Vector3(75f, 0, 0);
			// For rank 27 the characters are '2' and '7', giving sprites "panel_2" and "panel_7",
			// each sized 27x29.
			string count = rank.ToString();
			char[] numArray = count.ToCharArray();
			for (int i = 0; i < numArray.Length; i++)
			{
				string temp = numArray[i].ToString();
				UISprite sp = GameUITools.AddNewChild<UISprite>(rankGrid.gameObject, iconRankGo);
				sp.spriteName = "panel_" + temp;
				sp.MakePixelPerfect();
				UIWidget widget = sp.GetComponent<UIWidget>();
				if (widget) {
					widget.width = 27;
					widget.height = 29;
				}
			}
		}
		rankGrid.Reposition();
	}

	private void UpdateGrid() {
		// Old hero items are removed first, so repeated updates do not stack rows.
		GameUITools.ClearChild(gridHead.gameObject);
		if (info != null) {
			List<map_hero_detail> list = info.pvp_user.hero_list;
			if (list != null && list.Count > 0) {
				for (int i = 0; i < list.Count; ++i) {
					AppendReward(list[i]);
				}
			}
		}
		gridHead.Reposition();
	}

	/// <summary>
	/// Clones the HeroCompareItem template under gridHead, fills it from one hero entry and shrinks
	/// it to two thirds.
	/// </summary>
	private void AppendReward(pb.map_hero_detail detail) {
		HeroCompareItem item = GameUITools.AddNewChild<HeroCompareItem>(gridHead.gameObject, heroCompareItemGo);
		float scale = 0.667f;
		item.UpdateData(detail);
		item.gameObject.transform.localScale = new Vector3(scale, scale, scale);
	}

	public override void Dispose ()
	{
		// The null checks cover a Dispose that runs before Awake has looked up the grids.
		if (rankGrid != null) {
			GameUITools.ClearChild(rankGrid.gameObject);
		}
		if (gridHead != null) {
			GameUITools.ClearChild(gridHead.gameObject);
		}
		base.Dispose ();
	}

}
