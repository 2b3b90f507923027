/*
 * Keeps guide progress in memory: completion flags per guide id and per group, plus a registry of
 * IGuideView panels by name, which guide panels query for target elements. IsStateValid lets a
 * template run only while neither its group nor its own id is marked finished. Group flags
 * round-trip through a comma-separated string. Guide flags are only cleared all at once.
 */
using System;
using Battle;
using UnityEngine;
using System.Collections.Generic;

public class GuideManager : Singleton<GuideManager>
{
    /// <summary>
    /// GuideDescPanel.CheckCloseGuide resets this to 0.
    /// </summary>
    public int currGuideId = 0;
    private Dictionary<int, bool> guideStateDict = new Dictionary<int, bool>();
    private Dictionary<int, bool> groupStateDict = new Dictionary<int, bool>();

    /// <summary>
    /// Registering again under the same key replaces the earlier view.
    /// </summary>
    private Dictionary<string, IGuideView> guidePanelDict = new Dictionary<string, IGuideView>();
    public GuideManager()
	{
            
	}


    public void SetGuidePanelByType(string key, IGuideView container)
    {
        guidePanelDict[key] = container;
    }

    public IGuideView GetGuidePanelByType(string key)
    {
        if (guidePanelDict.ContainsKey(key))
        {
            return guidePanelDict[key];
        }
        return null;
    }

    public void UpdateGuideState(int guideId, bool state)
    {
        guideStateDict[guideId] = state;
    }

    public bool GetGuideState(int guideId)
    {
        if (guideStateDict.ContainsKey(guideId))
        {
            return guideStateDict[guideId];
        }
        return false;
    }


    public void UpdateGroupState(int group, bool state)
    {
        groupStateDict[group] = state;
    }

    public string GetGuideGroupStateString()
    {
        string str = string.Empty;
        // Writes every key whatever its flag, each followed by a comma: groups 3 and 7 give
        // "3,7,".
        foreach (KeyValuePair<int, bool> kv in groupStateDict)
        {
            str = str + kv.Key + ",";
        }
        return str;
    }

    public void SetGuideGroupByString(string groupStr)
    {
        // A null string throws here, before the dictionary is cleared.
        string[] str = groupStr.Split(',');
        groupStateDict.Clear();
        if (str != null && str.Length > 0)
        {
            foreach (string s in str)
            {
                // Empty pieces are skipped, such as the one after the trailing comma. A
                // non-numeric piece makes int.Parse throw after the old groups were already
                // cleared.
                if (!string.IsNullOrEmpty(s))
                {
                    UpdateGroupState(int.Parse(s), true);
                }
            }
        }
    }

    public bool GetGroupState(int group)
    {
        if (groupStateDict.ContainsKey(group))
        {
            return groupStateDict[group];
        }
        return false;
    }

    public bool IsStateValid(GuideTemplate template)
    {
        // The group is checked first. Ids never recorded read false, so a fresh template in an
        // unfinished group is valid.
        bool isGroupFinish = GetGroupState(template.group);
        if (isGroupFinish)
        {
            return false;
        }
        bool isSelfFinish = GetGuideState(template.template_id);
        if (isSelfFinish)
        {
            return false;
        }
        return true;
    }

    public void ClearGuideStateDict()
    {
        guideStateDict.Clear();
    }

}
