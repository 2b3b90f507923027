/// <summary>
/// Chest constants: box ids 1 and 2, with MAX_BOX 3 as the upper bound. The chestName and COST_TYPE
/// arrays are indexed by box id, so slot 0 is a blank placeholder, and only that slot keeps the
/// ChestCostType defaults. Each cost entry gives an icon sprite name, a single cost and a ten-open
/// cost.
/// </summary>
public class ChestConst
{
	public class ChestCostType{
		public string spr = string.Empty;
		public int cost = 9527;
		public int ten_cost = 95270;
	}

	public const int IRON_BOX = 1;
	public const int GOLD_BOX = 2;
	public const int MAX_BOX = 3;
	public static readonly string[] chestName = new string[]{string.Empty, "黑铁宝箱", "黄金宝箱"};
	public static ChestCostType[] COST_TYPE = new ChestCostType[]{
		new ChestCostType(),
		new ChestCostType(){spr="icon_jinbi",cost=10000,ten_cost=90000},
		new ChestCostType(){spr="icon_zuanshi",cost=268,ten_cost=2290}
	};
	
	public const int ONEDAY_FREE_TIME = 5;
	
	public const int S_CD = 14100;
	
	public const int S_OPEN_CHEST = 14101;
	
	public const int MODEL_ID = 32007;

	public static UnityEngine.Vector3 POSITION = new UnityEngine.Vector3(0f, -0.2f, 2f);
	public static UnityEngine.Vector3 ROTATION = new UnityEngine.Vector3(0f, 180f, 0f);

	/// <summary>
	/// 开箱子动画时间.0.22秒
	/// </summary>
	public const float CHEST_AWARD_SHOW_TIME = 0.22f;
}
