/*
 * Holds the enchant open level and a map from keys 1 to 10 to hero card frame sprite names.
 */
using System.Collections.Generic;
public class EnchantConst
{
    public static int OPEN_LEVEL = 20;

    private static Dictionary<int, string> _HERO_FRAME_NAME_DIC = null;
    public static Dictionary<int, string> HERO_FRAME_NAME_DIC
    {
        get
        {
            // The map is built on first read, and the same instance is returned afterwards, so
            // changes made by callers persist. Keys outside 1 to 10 are absent, and the indexer
            // throws KeyNotFoundException for them.
            if (_HERO_FRAME_NAME_DIC == null)
            {
                _HERO_FRAME_NAME_DIC = new Dictionary<int, string>();
                _HERO_FRAME_NAME_DIC[1] = "panel_yingxiongkapai3bai";
                _HERO_FRAME_NAME_DIC[2] = "panel_yingxiongkapai3lv";
                _HERO_FRAME_NAME_DIC[3] = "panel_yingxiongkapai3lv";
                _HERO_FRAME_NAME_DIC[4] = "panel_yingxiongkapai3lan";
                _HERO_FRAME_NAME_DIC[5] = "panel_yingxiongkapai3lan";
                _HERO_FRAME_NAME_DIC[6] = "panel_yingxiongkapai3lan";
                _HERO_FRAME_NAME_DIC[7] = "panel_yingxiongkapai3zi";
                _HERO_FRAME_NAME_DIC[8] = "panel_yingxiongkapai3lan";
                _HERO_FRAME_NAME_DIC[9] = "panel_yingxiongkapai3lan";
                _HERO_FRAME_NAME_DIC[10] = "panel_yingxiongkapai3lan";
            }
            return _HERO_FRAME_NAME_DIC;
        }
    }
}
