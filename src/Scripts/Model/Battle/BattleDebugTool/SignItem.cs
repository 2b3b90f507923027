/// <summary>
/// Plain holder; hero and goods start null, goods_id 0 until set.
/// </summary>
public class SignItem
{
    /// <summary>
    /// 拥有此物品的角色
    /// </summary>
    public HeroInfo hero;

    /// <summary>
    /// 物品数据
    /// </summary>
    public GoodsInfo goods;

    /// <summary>
    /// 物品ID
    /// </summary>
    public int goods_id;
}
