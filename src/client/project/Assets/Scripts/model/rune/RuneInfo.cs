public class RuneItemInfo
{
    /// <summary>
    /// Sent as rune_id when this rune is inset from the list.
    /// </summary>
    public int runeId;

    public RuneTemplate template;

    /// <summary>
    /// 背包中数量
    /// </summary>
    public int count;

    /// <summary>
    /// 镶嵌坑位信息
    /// </summary>
    public int sockSlotId;

    /// <summary>
    /// 是否已经镶嵌
    /// </summary>
    public bool isSocked;
}
