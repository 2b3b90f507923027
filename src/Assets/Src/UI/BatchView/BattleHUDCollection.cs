/*
 * Keeps one BattleHUD per HUD type name on this GameObject, each made by HUDHolder.AddTo, and
 * routes text values to them. PreLoadSetup creates HUDs up front. Setup stores the holder config
 * that Add uses to find types and to create missing HUDs on demand, so Setup must come before Add.
 * Clear empties every HUD but keeps them for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;

/// <summary>
/// 攻击护盾顶士气的数值显示
/// </summary>
public class BattleHUDCollection : MonoBehaviour
{
    /// <summary>
    /// Holder config from Setup; Add checks every type against it.
    /// </summary>
    private Dictionary<string, HUDHolder> config;

    public Dictionary<string, BattleHUD> hudTab = new Dictionary<string, BattleHUD>();

    public void PreLoadSetup(Dictionary<string, HUDHolder> config)
    {
        foreach (var kv in config)
        {
            AddNewHUD(kv.Key, kv.Value);
        }
    }

    void AddNewHUD(string type, HUDHolder holder)
    {
        // Null holders are skipped; a type already present makes Dictionary.Add throw.
        if (holder == null) return;
        var hud = holder.AddTo(gameObject);
        hudTab.Add(type, hud);
    }

    public void DebugHUD(string hudName, HUDHolder holder)
    {
        string msg = string.Empty;
        msg += hudName + "\n";
        msg += GetTxtString(holder.text) + "\n";

        if (holder.sprites != null)
        {
            msg += holder.sprites.Length + "\n";
            msg = holder.sprites.Aggregate(msg, (current, sprite) => current + (GetSprString(sprite) + "\n"));
        }
        else
            msg += "sprtes: [NULL]";

        // Appends to holder.txt, relative to the working directory, on every call.
        StreamWriter stream = new StreamWriter("holder.txt", true);
        stream.WriteLine(hudName + "  :::  " + msg + "-----------------------------------------------\n");
        stream.Flush();
        stream.Close();
    }

    public string GetTxtString(HUDTextHolder textHolder)
    {
        if (textHolder == null) return "[NULL]";
        string str = string.Empty;

        str += "font: " + textHolder.font;
        return str;
    }

    public string GetSprString(HUDSpriteHolder sprHolder)
    {
        if (sprHolder == null) return "[NULL]";
        string str = string.Empty;

        str += "sprite: " + sprHolder.sprite;
        return str;
    }

    public void Add(string type, string val)
    {
        // Types that are missing or null in the config are only logged, and nothing is shown.
        if (config.ContainsKey(type) && config[type] != null)
        {
            if (hudTab.ContainsKey(type))
            {
                hudTab[type].Add(val, 0); //伤害值
            }
            else
            {
                // The HUD is created lazily on the first value of this type.
                var hud = config[type].AddTo(gameObject);
                hudTab.Add(type, hud);
                hud.Add(val, 0);
            }
        }
        else
        {
            DebugUtil.LogWarning("[Damage HUD] Can not find type : " + type + "  " + val);
        }
    }

    public void Setup(Dictionary<string, HUDHolder> dictionary)
    {
        this.config = dictionary;
    }

    public void Clear()
    {
        foreach (var item in hudTab)
        {
            item.Value.Clear();
        }
    }
}
