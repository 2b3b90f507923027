/*
 * Plain data holders: SwapInfo groups gold, experience, extra goods and per-times SingleSwapInfo
 * entries.
 */
using System.Collections.Generic;

public class SingleSwapInfo
{
    public int times;
    public BetterList<SimpleGoodsInfo> goods;
}

public class SwapInfo
{
    public int awardGoldSingle;
    public int awardExpSingle;
    public List<SingleSwapInfo> items;
    public BetterList<SimpleGoodsInfo> awardExt;
}
