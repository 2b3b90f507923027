/*
 * Keeps story state: instances built from templates, the running instance, and actor and effect
 * objects keyed by int. InitData rebuilds storyInstanceMap from a template map, merging every
 * template that shares an instance_id into one StoryInstance. ClearScene only raises CLEAR_SCENE
 * for listeners.
 */
using Interface.Base;
using UnityEngine;
using System.Collections.Generic;

//剧情
public class StoryModel : EventDispatcher, IModel
{

    public const string INIT_SCENE = "init_scene";
    public const string UPDATE = "update";
    public const string BEGIN = "begin_story";
    public const string CLEAR_SCENE = "clear_scene";
    public bool isStorying = false;
    public StoryInstance curStoryIns;
    public readonly Dictionary<int, StoryInstance> storyInstanceMap = new Dictionary<int, StoryInstance>();
    public readonly Dictionary<int, GameObject> storyActors = new Dictionary<int, GameObject>();
    public readonly Dictionary<int, GameObject> storyEffects = new Dictionary<int, GameObject>();
    public StoryEvent storyEvent;
    public System.Action storyEventCallBack;
    public bool isOpen = true;

    public int Id
    {
        get { return (int)EnumModel.Id.story; }
    }

    public void InitData(Dictionary<string, object> map)
    {
        // The map is emptied first, so each call replaces all instances rather than adding to
        // them.
        storyInstanceMap.Clear();
        foreach (KeyValuePair<string, object> i in map)
        {
            // Each value must be a StoryTemplate. Any other type gives null here, and reading
            // instance_id then throws.
            StoryTemplate template = i.Value as StoryTemplate;
            StoryInstance ins;
            // The first template for an id creates the instance, and later ones with the same id
            // are added to it in the order the map enumerates.
            if (!storyInstanceMap.TryGetValue(template.instance_id, out ins))
            {
                ins = new StoryInstance();
                storyInstanceMap.Add(template.instance_id, ins);
            }
            ins.AddTemplate(template);
        }
    }

    public void ClearScene()
    {
        DispatchEvent(new CustomEvent(CLEAR_SCENE));
    }

    public class UpdateInfo
    {
        public int count;
        public float deltaTime;
        public UpdateInfo(int count, float deltaTime)
        {
            this.count = count;
            this.deltaTime = deltaTime;
        }
    }
}
