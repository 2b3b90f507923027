/// <summary>
/// Shop type codes 1 to 5: black market, goblin merchant, guild, pirate and rune shops.
/// </summary>
public class ShopConst
{
    //黑市商店
    public const int SHOP_TYPE_HEISHI = 1;
    //地精商人
    public const int SHOP_TYPE_DIJING = 2;
    //公会商店
    public const int SHOP_TYPE_GONGHUI = 3;
    //海盗商店
    public const int SHOP_TYPE_HAIDAO = 4;
    //符文商店
    public const int SHOP_TYPE_FUWEN = 5;
}
