/// <summary>
/// Builds icon resource names. For example, GetPhaseResName(3) gives "icon_phase0_3",
/// GetPhaseResName(3,1) gives "icon_phase1_3" and GetChannelResName(2) gives "icon_channel_2".
/// </summary>
public class ResNameUtil
{
    public static string GetItemQualityIcon(int quality)
    {
        return ResConst.COMMON_NAME_DIC["quality_rect_" + quality];
    }

    public static string GetPhaseResName(int phase, int type = 0)
    {
        return "icon_phase" + type + "_" + phase;
    }

    public static string GetPhaseResName2(int phase)
    {
        return "icon_phasetype_" + phase;
    }

    public static string GetChannelResName(int channel)
    {
        return "icon_channel_" + channel;
    }
}
