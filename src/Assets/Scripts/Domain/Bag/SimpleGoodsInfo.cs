/// <summary>
/// Plain data for displaying one goods item and its item template.
/// </summary>
public class SimpleGoodsInfo
{
	public int icon;
	public int quality;
	public int amount;
	public int type;
	public int tId;
	public ItemTemplate itemTemplate;

}
