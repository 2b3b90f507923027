/*
 * Keeps battle objects for reuse so they are not rebuilt each time. It holds a list of AI info
 * records, pre-filled with ten, plus HUD sprite and text entries grouped in lists by name. Each
 * Get takes the first pooled item and creates one when the list is empty. Each Return resets the
 * item and appends it, so every list behaves as a queue. SetUp must run before any other call,
 * because it creates the collections.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    public class BattlePool : Singleton<BattlePool>
    {
        // AI 信息池
        private List<NormalAIInfo> normalAIPool;
        // HUD Sprite 池
        private Dictionary<string, List<HUDSpriteEntry>> hudSprites;
        private Dictionary<string, List<HUDTextEntry>> hudTexts;

        public void SetUp()
        {
            normalAIPool = new List<NormalAIInfo>();
            // Ten records are made ahead of time, and the pool still grows on demand past that
            // count.
            for (int i = 0; i < 10; ++i)
            {
                normalAIPool.Add(new NormalAIInfo());
            }
            hudSprites = new Dictionary<string, List<HUDSpriteEntry>>();
            hudTexts = new Dictionary<string, List<HUDTextEntry>>();
        }

        public NormalAIInfo GetNormalAIInfo()
        {
            // An empty pool never fails: a new record is created and handed out straight away.
            if (normalAIPool.Count == 0)
            {
                normalAIPool.Add(new NormalAIInfo());
            }
            NormalAIInfo info = normalAIPool[0];
            normalAIPool.RemoveAt(0);
            return info;
        }

        public void ReturnNormalAIInfo(NormalAIInfo info)
        {
            // The three collections are cleared on return so the next user starts with empty data;
            // all other fields keep their values.
            info.common_solid.Clear();
            info.events.Clear();
            info.events_solid.Clear();
            normalAIPool.Add(info);
        }

        public HUDSpriteEntry GetHUDSpriteEntry(UIAtlas atlas, string name)
        {
            List<HUDSpriteEntry> list = null;
            // The first request for a name creates that name's list, so any name is accepted.
            if (!hudSprites.ContainsKey(name)) hudSprites[name] = new List<HUDSpriteEntry>();
            list = hudSprites[name];
            if (list.Count == 0)
            {
                list.Add(HUDSpriteEntry.Create(atlas, name));
            }
            HUDSpriteEntry entry = list[0];
            list.RemoveAt(0);
            return entry;
        }

        public void ReturnHUDSpriteEntry(HUDSpriteEntry entry)
        {
            // Detaching and hiding the sprite keeps a pooled object out of the hierarchy and out
            // of sight while it waits.
            entry.sprite.gameObject.transform.parent = null;
            entry.sprite.gameObject.SetActive(false);
            List<HUDSpriteEntry> list = null;
            // Returned entries are filed under the sprite object's name, so an entry rejoins the
            // list a Get used only when that name equals the name that was requested.
            if (!hudSprites.ContainsKey(entry.sprite.name)) hudSprites[entry.sprite.name] = new List<HUDSpriteEntry>();
            list = hudSprites[entry.sprite.name];
            list.Add(entry);
        }

        public void ClearHUDSpriteEntry()
        {
            // Only the sprite game objects are destroyed, and entries whose sprite is already gone
            // are skipped; all lists are dropped afterwards.
            foreach (var list in hudSprites.Values)
            {
                foreach (var entry in list)
                {
                    if (entry.sprite != null)
                    {
                        GameObject.Destroy(entry.sprite.gameObject);
                    }

                }
            }
            hudSprites.Clear();

        }

        public HUDTextEntry GetHUDTextEntry(UIFont font)
        {
            // Text entries are pooled per font and keyed by the font's name.
            string type = font.name;
            List<HUDTextEntry> list = null;
            if (!hudTexts.ContainsKey(type)) hudTexts[type] = new List<HUDTextEntry>();
            list = hudTexts[type];
            if (list.Count == 0)
            {
                list.Add(HUDTextEntry.Create(font));
            }
            HUDTextEntry entry = list[0];
            list.RemoveAt(0);
            return entry;
        }

        public void ReturnHUDTextEntry(HUDTextEntry entry)
        {
            // The return key is the label object's name rather than the font name, so an entry
            // rejoins its font's list only when the two names match.
            string type = entry.label.name;
            entry.label.gameObject.transform.parent = null;
            entry.label.gameObject.SetActive(false);
            List<HUDTextEntry> list = null;
            if (!hudTexts.ContainsKey(type)) hudTexts[type] = new List<HUDTextEntry>();
            list = hudTexts[type];
            list.Add(entry);
        }

        public void ClearHUDTextEntry()
        {
            foreach (var list in hudTexts.Values)
            {
                foreach (var entry in list)
                {
                    if (entry.label != null)
                    {
                        GameObject.Destroy(entry.label.gameObject);
                    }
                }
            }
            hudTexts.Clear();
        }
    }
}
