/*
 * Drives two things: background and effect sounds, and scripted story sequences. SoundController
 * reacts to SoundModel events by fetching a pooled GameObject per SoundInfo from the resource
 * manager. It keeps that object's AudioSource keyed by the info and applies the info's state and
 * mute and the model's volume levels. Each tick it advances play time and hands stopped sounds
 * back to the pool. For stories, StoryInstance groups StoryTemplate rows by begin_case into
 * StoryEvents; each StoryEvent turns rows into StorySteps through StoryStep.Create, keeps them
 * ordered by step, and plays them one by one on an IStoryStage, moving on after a nextTime delay
 * or when something calls PlayNext.
 */
using Interface.Base;
using UnityEngine;
using System.Collections.Generic;
using Utils;
using Battle;
using Interface;
using System;

/// <summary>
/// Handlers use model, sceneModel and manager directly, so InjectModel, InjectOtherModels and
/// InjectManager must all run before sounds or scene changes arrive, and InjectManager needs model
/// already set because it calls PlayBgMusic.
/// </summary>
public class SoundController : IDisposable, IController, IModelInjection, IManagerInjection, ITick
{
    private SoundModel model;
    private SceneModel sceneModel;
    private BattleModel battleModel;
    private LoginModel loginModel;
    private Manager manager;
    /// <summary>
    /// Holds only sounds whose pooled object has arrived; the entry is written in the GetSound
    /// callback, not when the add is requested, so a requested but unloaded info has no key here.
    /// </summary>
    private Dictionary<SoundInfo, AudioSource> audios;
    /// <summary>
    /// Base volume per sound id, read from the AudioSource the first time that id loads; playing
    /// volume is this base times model.volume or model.bgVolume, and DelSoundInfo writes the base
    /// back before pooling.
    /// </summary>
    private Dictionary<int, float> volumns;
    /// <summary>
    /// The one current background track; ChangeSoundVolumn compares against it by reference to
    /// choose bgVolume over volume.
    /// </summary>
    private SoundInfo bg;

    public SoundController()
    {
        audios = new Dictionary<SoundInfo, AudioSource>();
        volumns = new Dictionary<int, float>();
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as SoundModel;
        model.AddEventListener("add_sound", AddSoundHandler);
        model.AddEventListener("del_sound", DelSoundHandler);
        model.AddEventListener("volume_change", VolumnChangeHandler);
        model.AddEventListener("bg_volumn_change", BgVolumnChangeHandler);
        model.AddEventListener("bg_mute_change", BgMuteChangeHandler);
    }

    public void InjectOtherModels(List<IModel> modelsI)
    {
        // The indexes follow the order returned by OtherModelId: scene, battle, login.
        sceneModel = modelsI[0] as SceneModel;
        battleModel = modelsI[1] as BattleModel;
        loginModel = modelsI[2] as LoginModel;

        sceneModel.AddEventListener("eventSceneReadyChange", SceneReadyChangeHandler);
    }

    public int ModelId
    {
        get 
        {
            return (int)EnumModel.Id.sound;
        }
    }

    public int[] OtherModelId
    {
        get
        {
            // The order here must match the indexes read in InjectOtherModels.
            return new int[] {(int)EnumModel.Id.scene, (int)EnumModel.Id.battle, (int)EnumModel.Id.login};
        }
    }

    public void Dispose()
    {
    }

    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        // Uses the same id that scene 45001 picks later, so entering that scene keeps this track
        // running: PlayBgMusic ignores an info whose id equals the current bg.
        PlayBgMusic(new SoundInfo(72003, true, SoundState.Play));
        // Registering the tick is what makes Update run, which advances sound time and releases
        // stopped sounds.
        manager.tickManager.AddTick(this);
    }
    private void SceneReadyChangeHandler(IEvent e)
    {
        if (sceneModel.sceneReady)
        {
            SoundInfo sound;
            // Scene 45001 gets track 72003 and every other scene gets 72001.
            if (sceneModel.sceneId == 45001)
            {
                sound = new SoundInfo(72003, true, SoundState.Play);
            }
            else
            {
                sound = new SoundInfo(72001, true, SoundState.Play);
            }
            // Copies the model's background mute into the new info so the setting carries across
            // scene changes; ChangeSoundMute applies it once the audio is attached.
            sound.mute = model.bgMute;
            PlayBgMusic(sound);
        }
        else
        {
            // Works on a copy of the keys because DelSoundInfo removes entries from audios during
            // the loop.
            List<SoundInfo> needDelSounds = new List<SoundInfo>(audios.Keys);
            foreach (var sound in needDelSounds)
            {
                // The background track is kept so music continues while the scene is not ready.
                if (sound != bg)
                {
                    DelSoundInfo(sound);
                }
            }
            // Turns the cached ids into the list of resources to destroy: bg's id is dropped from
            // the list and its base volume is kept, every other base volume is forgotten. Walking
            // backwards keeps RemoveAt from shifting unvisited items. Example: keys [72001, 5, 7]
            // with bg id 72001 give destroy list [5, 7], and volumns keeps only 72001.
            List<int> needDesIds = new List<int>(volumns.Keys);
            for (int i = needDesIds.Count - 1; i >= 0; i--)
            {
                if (bg != null && bg.id == needDesIds[i])
                {
                    needDesIds.RemoveAt(i);
                }
                else
                {
                    volumns.Remove(needDesIds[i]);
                }
            }
            // Runs after the loop above has returned those objects to the pool with DelSoundInfo.
            manager.resourceManager.DestroySounds(needDesIds);
        }
    }

    private void PlayBgMusic(SoundInfo info)
    {
        // A request for the id already playing changes nothing, and the passed info is discarded.
        if (bg == null || bg.id != info.id)
        {
            if (bg != null)
            {
                // The old track's resource is destroyed and its base volume forgotten, so a later
                // load of that id reads the volume afresh.
                model.DelSound(bg);
                manager.resourceManager.DestroySounds(new List<int> { bg.id });
                volumns.Remove(bg.id);
            }
            // bg is set before AddSound so that, when the audio arrives, ChangeSoundVolumn
            // recognises this info and scales by bgVolume.
            bg = info;
            model.AddSound(bg);
        }
    }

    private void AddSoundHandler(IEvent e)
    {
        SoundInfo info = e.eventData as SoundInfo;
        // Only infos already mapped are skipped; anything else starts an asynchronous load whose
        // callback does the mapping.
        if (!audios.ContainsKey(info))
        {
            manager.resourceManager.GetSound(info.id, delegate(GameObject go)
            {
                go.SetActive(true);
                AudioSource audio = go.GetComponent<AudioSource>();
                //这是Unity给的默认值。
                if (!volumns.ContainsKey(info.id))
                {
                    // Cached only on the first load of an id; since DelSoundInfo restores this
                    // value before pooling, later reuse of the object reads the same base.
                    volumns[info.id] = audio.volume;
                }

                AddSoundInfo(info, audio);
            });
        }
    }

    private void AddSoundInfo(SoundInfo info, AudioSource audio)
    {
        // audios must be filled before the Change calls below, as each of them reads audios[info].
        audio.loop = info.loop;
        audios[info] = audio;
        // time restarts at zero and duration comes from the clip length; Update compares the two
        // to end non-looping sounds.
        info.time = 0f;
        info.duration = audio.clip.length;
        // From here on, changes raised on the info itself reach the AudioSource through these
        // listeners.
        info.AddEventListener("sound_state_change", SoundStateChangeHandler);
        info.AddEventListener("sound_mute_change", SoundMuteChangeHandler);
        ChangeSoundState(info);
        ChangeSoundMute(info);
        ChangeSoundVolumn(info);
    }

    private void DelSoundHandler(IEvent e)
    {
        SoundInfo info = e.eventData as SoundInfo;
        // Infos that are still loading or already released have no entry and are ignored.
        if (audios.ContainsKey(info))
        {
            DelSoundInfo(info);
        }
    }

    private void DelSoundInfo(SoundInfo info)
    {
        // The AudioSource goes back to the pool stopped and at its base volume, and the listeners
        // are removed so the released info no longer drives it.
        AudioSource audio = audios[info];
        audio.Stop();
        audio.volume = volumns[info.id];
        manager.resourceManager.ReturnSound(info.id, audio.gameObject);
        info.RemoveEventListener("sound_state_change", SoundStateChangeHandler);
        info.RemoveEventListener("sound_mute_change", SoundMuteChangeHandler);
        audios.Remove(info);
    }

    private void VolumnChangeHandler(IEvent e)
    {
        // Iterating the live keys is fine here because ChangeSoundVolumn does not add or remove
        // entries.
        foreach (var info in audios.Keys)
        {
            ChangeSoundVolumn(info);
        }
    }

    private void BgVolumnChangeHandler(IEvent e)
    {
        if (bg != null)
        {
            AudioSource bgAudio = audios[bg];
            if (bgAudio != null)
            {
                // Example: base volume 0.8 with model.bgVolume 0.5 sets the track to 0.4.
                bgAudio.volume = volumns[bg.id] * model.bgVolume;
            }
        }
    }

    private void ChangeSoundVolumn(SoundInfo info)
    {
        AudioSource audio = audios[info];
        // Reference comparison: only the exact bg object uses the background level, even if
        // another info shares its id.
        if (bg == info)
        {
            audio.volume = volumns[info.id] * model.bgVolume;
        }
        else
        {
            audio.volume = volumns[info.id] * model.volume;
        }
    }

    private void BgMuteChangeHandler(IEvent e)
    {
        if (bg != null)
        {
            // Stores the mute on bg as well, so it is still applied if bg's AudioSource is
            // attached later.
            bg.mute = model.bgMute;
            ChangeSoundMute(bg);
        }
    }

    private void SoundStateChangeHandler(IEvent e)
    {
        // e.target is the SoundInfo that raised the change, as registered in AddSoundInfo.
        SoundInfo info = e.target as SoundInfo;
        ChangeSoundState(info);
    }

    private void ChangeSoundState(SoundInfo info)
    {
        AudioSource audio = audios[info];
        if (audio != null)
        {
            // Play starts only a source that is not already playing, Pause acts only on a playing
            // one, and Stop is always applied.
            switch (info.state)
            {
                case SoundState.Play:
                    if (!audio.isPlaying)
                    {
                        audio.Play();
                    }
                    break;

                case SoundState.Pause:
                    if (audio.isPlaying)
                    {
                        audio.Pause();
                    }
                    break;

                case SoundState.Stop:
                    // An info left in Stop is also released by the next Update.
                    audio.Stop();
                    break;
            }
        }
    }

    private void SoundMuteChangeHandler(IEvent e)
    {
        SoundInfo info = e.target as SoundInfo;
        ChangeSoundMute(info);
    }

    private void ChangeSoundMute(SoundInfo info)
    {
        AudioSource audio = audios[info];
        if (audio != null)
        {
            audio.mute = info.mute;
        }
    }

    public void Update(int count, float deltaTime)
    {
        // A copy of the keys is needed because the Stop case removes entries while looping.
        List<SoundInfo> infos = new List<SoundInfo>(audios.Keys);
        foreach (SoundInfo info in infos)
        {
            if (info != null)
            {
                // Play time is counted here from deltaTime, not read from the AudioSource.
                info.time += deltaTime;
                AudioSource audio = audios[info];
                if (audio != null)
                {
                    switch (info.state)
                    {
                        case SoundState.Play:
                            // Example: a non-looping clip of 2.5 s is switched to Stop on the
                            // first tick where the summed deltas reach 2.5; a later tick then
                            // takes the Stop branch and releases it.
                            if (!info.loop && info.time >= info.duration)
                            {
                                info.state = SoundState.Stop;
                            }
                            break;

                        case SoundState.Stop:
                            // DelSoundInfo removes this key from audios, which the loop allows
                            // because it runs over the copy.
                            DelSoundInfo(info);
                            break;
                    }
                }
            }
        }
    }
}

/// <summary>
/// Story Event
/// </summary>
public class StoryEvent
{
    /// <summary>
    /// 当前进行到的Step数
    /// </summary>
    private int curStep;

    /// <summary>
    /// 当该Event结束时赶回真
    /// </summary>
    private bool isEnd;

    /// <summary>
    /// 当前Step进度条
    /// </summary>
    private float curStepTime;

    /// <summary>
    /// 代表舞台的类
    /// </summary>
    private IStoryStage stage;

    /// <summary>
    /// 当该Event结束时赶回真
    /// </summary>
    public bool IsEnd
    {
        get { return isEnd; }
    }

    /// <summary>
    /// 该StoryEvent的所有StoryStep集合
    /// </summary>
    private readonly List<StoryStep> storySteps = new List<StoryStep>();

    /// <summary>
    /// 向Event中添加一个Template（根据Template的类型会生成实例化的二级Template子类）
    /// </summary>
    /// <param name="template"></param>
    public void Add(StoryTemplate template)
    {
        // Rows that Create cannot turn into a step are dropped; the list is re-sorted after every
        // add, so rows may be added in any order. List.Sort is not stable, so steps with equal
        // numbers can come out in either order.
        var step = StoryStep.Create(template);
        if (step == null)
        {
            return;
        }
        storySteps.Add(step);
        storySteps.Sort(Comparison);
    }

    /// <summary>
    /// StoryEvent中的Step的排序方法
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    private static int Comparison(StoryStep a, StoryStep b)
    {
        // Orders ascending by step number.
        if (a.step < b.step)
            return -1;
        if (a.step > b.step)
            return 1;
        return 0;
    }

    /// <summary>
    /// 每帧刷新
    /// </summary>
    /// <param name="count"></param>
    /// <param name="deltaTime"></param>
    public void Update(int count, float deltaTime)
    {
        // -1 is the value Init sets: the first Update only starts step 0 and adds no time. Without
        // Init, curStep starts at 0 and step 0 is timed without ever being played.
        if (curStep == -1)
        {
            PlayNext();
            return;
        }
        // Any index outside the list other than -1 ends the event.
        if (curStep < 0 || curStep >= storySteps.Count)
        {
            isEnd = true;
            return;
        }
        curStepTime += deltaTime;
        var step = storySteps[curStep];
        // nextTime is in milliseconds. Example: 1500 advances once more than 1.5 s have passed on
        // this step; 0 advances on the next Update with a positive delta; -1 never advances here.
        // Steps whose isNotUseNextTime is true also wait for an outside call to PlayNext.
        if (!step.isNotUseNextTime && step.nextTime >= 0 && curStepTime > step.nextTime / 1000f)
        {
            PlayNext();
        }
    }

    /// <summary>
    /// 播放下一个Step
    /// </summary>
    public void PlayNext()
    {
        // Can be called from outside as well as from Update; the timer restarts for the new step.
        // With no steps, the first call moves to index 0, finds it past the end and ends the
        // event.
        curStep = curStep + 1;
        curStepTime = 0;
        if (curStep >= storySteps.Count)
        {
            isEnd = true;
            return;
        }
        var step = storySteps[curStep];
        step.Play(stage);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="stage"></param>
    public void Init(IStoryStage stage)
    {
        // Resets the cursor so the same steps can be replayed; curStepTime is reset by the first
        // PlayNext.
        this.stage = stage;
        curStep = -1;
        isEnd = false;
    }
}

/// <summary>
/// 剧情副本实例
/// </summary>
public class StoryInstance
{
    /// <summary>
    /// 副本Id
    /// </summary>
    public int instanceId;

    /// <summary>
    /// 根据Case_Id索引的StoryEvent集合
    /// </summary>
    private readonly Dictionary<int, StoryEvent> storyEventMap = new Dictionary<int, StoryEvent>();

    /// <summary>
    /// 尝试获取该Id对应的StoryEvent
    /// </summary>
    /// <param name="id"></param>
    /// <param name="storyEvent"></param>
    /// <returns></returns>
    public bool TryGetStoryEvent(int id, out StoryEvent storyEvent)
    {
        return storyEventMap.TryGetValue(id, out storyEvent);
    }

    /// <summary>
    /// 添加StoryTemplate
    /// </summary>
    /// <param name="template"></param>
    public void AddTemplate(StoryTemplate template)
    {
        StoryEvent storyEvent;
        // The first template for a begin_case creates that case's event; later templates with the
        // same begin_case join it.
        if (!storyEventMap.TryGetValue(template.begin_case, out storyEvent))
        {
            storyEvent = new StoryEvent();
            storyEventMap.Add(template.begin_case, storyEvent);
        }

        storyEvent.Add(template);
    }
}

/// <summary>
/// StoryActor的标识
/// </summary>
public class StoryActorInfo
{
    /// <summary>
    /// 剧情敌我角色信息
    /// </summary>
    public int side;

    /// <summary>
    /// 剧情信息第一项
    /// </summary>
    public int info1;

    /// <summary>
    /// 剧情信息第二项
    /// </summary>
    public int info2;

    /// <summary>
    /// 获取UKey
    /// </summary>
    /// <returns></returns>
    public int GetUKey()
    {
        // Example: info1 12 and info2 3 give 3000012. Keys stay distinct only while info1 is below
        // 1000000, and side plays no part, so actors that differ only in side share a key.
        return info2 * 1000000 + info1;
    }
}

/// <summary>
/// StoryStep
/// </summary>
public abstract class StoryStep
{
    /// <summary>
    /// 步数
    /// </summary>
    public int step;

    /// <summary>
    /// 进度条时间 单位ms
    /// </summary>
    public int time;

    /// <summary>
    /// 当该Step延时到时间时切换到下一个Step，
    /// -1表示该剧情不延时跳入下一条剧情（等待后方剧情对话/动作或过程完成，再进入后方剧情信息（即前方剧情不延时出发）），
    /// 0 表示立即执行后方剧情信息
    /// </summary>
    public int nextTime;

    /// <summary>
    /// 剧情角色信息
    /// </summary>
    public StoryActorInfo actorInfo;

    /// <summary>
    /// 播放
    /// </summary>
    /// <param name="stage"></param>
    public abstract void Play(IStoryStage stage);

    /// <summary>
    /// StoryStep的构造方法
    /// </summary>
    /// <param name="template"></param>
    protected StoryStep(StoryTemplate template)
    {
        // The actor and timing are read before step; a parse exception thrown here leaves the
        // constructor and so leaves Create.
        ParseActor(template);
        ParseTime(template);
        step = template.step;
    }

    /// <summary>
    /// The default means the event advances after nextTime; subclasses returning true ignore it.
    /// </summary>
    public virtual bool isNotUseNextTime { get { return false; } }

    /// <summary>
    /// 设置 时间
    /// </summary>
    /// <param name="template"></param>
    private void ParseTime(StoryTemplate template)
    {
        // time is in milliseconds and is passed on as each subclass needs; nextTime is read by
        // StoryEvent.Update.
        time = template.time;
        nextTime = template.next_story_time;
    }

    /// <summary>
    /// 设置角色
    /// </summary>
    /// <param name="template"></param>
    private void ParseActor(StoryTemplate template)
    {
        // With no character string, actorInfo stays null; steps such as camera reset do not use
        // it.
        if (string.IsNullOrEmpty(template.character))
        {
            return;
        }

        // Format is "type|info1|info2". Example: "0|12" makes an NPC with info1 12 and info2 0;
        // "2|5|7" makes side 2, info1 5, info2 7. Missing fields raise IndexOutOfRangeException
        // and non-numbers raise FormatException, neither caught here.
        string[] res = template.character.Split('|');
        int type = Int32.Parse(res[0]);

        switch (type)
        {
            case 0: // NPC
                int info2 = 0;
                if (res.Length == 3)
                {
                    info2 = Int32.Parse(res[2]);
                }
                actorInfo = new StoryActorInfo { info1 = Int32.Parse(res[1]), info2 = info2 };
                break;
            case 1: // 我方角色
                actorInfo = new StoryActorInfo { side = 1, info1 = Int32.Parse(res[1]) };
                break;
            case 2: // 敌方角色
                actorInfo = new StoryActorInfo { side = 2, info1 = Int32.Parse(res[1]), info2 = Int32.Parse(res[2]) };
                break;
            default:
                // An unknown type only logs; the step is still built with a null actorInfo.
                DebugUtil.LogWarning("[Story]err when parse actor: " + template.story_id + "    " + template.character);
                break;
        }
    }

    /// <summary>
    /// Returns null for rows that yield no step, which StoryEvent.Add skips.
    /// </summary>
    public static StoryStep Create(StoryTemplate template)
    {
        return Parse(template);
    }

    /// <summary>
    /// 根据不同类型，产生不同的StoryTemplate子类
    /// </summary>
    /// <param name="template"></param>
    private static StoryStep Parse(StoryTemplate template)
    {
        // Types 1 to 3 are dialogue rows; every other type, including 0 and negatives, is read
        // from the action string.
        if (template.type > 0 && template.type < 4)
        {
            switch (template.type)
            {
                case 3:
                    return new StorySpeakStep(template, template.talk_text);

                case 1:
                case 2:
                    // Type 1 puts the speaker on the left, type 2 on the right.
                    bool isLeft = template.type == 1;
                    return new StoryTalkViewStep(template, isLeft, template.talk_text, template.name);

                default:
                    DebugUtil.LogError("WTF" + template.type);
                    return null;
            }
        }
        else
        {
            // The first field names the action, compared without case, and the rest are its
            // arguments. Example: "move|1|0|2|3" gives a StoryMoveStep to (1, 0, 2) at speed 3.
            string[] result = template.action.Split('|');
            if (string.IsNullOrEmpty(result[0]))
            {
                DebugUtil.LogWarning("[ Story ]  Empty Action!!  @" + template.instance_id);
                return null;
            }

            switch (result[0].ToLower())
            {
                case "cameramovet":
                    //根据配置索引是否够，为了数据不会出错
                    if (result.Length < 5)
                    {
                        DebugUtil.LogWarning(result[0] + " parse error: length: " + template.story_id);
                        return null;
                    }
                    // Fields are speed, distance, rotateX, rotateY.
                    return new StoryCameraMoveTStep(template, float.Parse(result[1]), float.Parse(result[2]), float.Parse(result[3]), float.Parse(result[4]));

                case "action":
                    // The third field equal to 1 sets isRepeat; this case checks no length, so a
                    // short row throws.
                    return new StoryActionStep(template, result[1], Int32.Parse(result[2]) == 1);

                case "camerareset":
                    return new StoryCameraReset(template);

                case "create":
                    if (result.Length < 5)
                    {
                        DebugUtil.LogWarning(result[0] + " parse error: length: " + template.story_id);
                        return null;
                    }
                    // Fields are x, y, z and angle.
                    return new StoryCreateActor(template, float.Parse(result[1]), float.Parse(result[2]), float.Parse(result[3]), float.Parse(result[4]));

                case "disapear":
                    return new StoryDisapearStep(template);

                case "move":
                    if (result.Length < 5)
                    {
                        DebugUtil.LogWarning(result[0] + " parse error: length: " + template.story_id + "   " + template.action);
                        return null;
                    }
                    // Fields are the target x, y, z and then speed.
                    return new StoryMoveStep(template, float.Parse(result[1]), float.Parse(result[2]), float.Parse(result[3]), float.Parse(result[4]));

                case "cameramovep":
                    if (result.Length < 6)
                    {
                        DebugUtil.LogWarning(result[0] + " parse error: length: " + template.story_id + "   " + template.action);
                        return null;
                    }
                    // Fields are speed, distance, then x, y, z.
                    return new StoryCameraMovePStep(template, float.Parse(result[1]), float.Parse(result[2]),
                                                    float.Parse(result[3]), float.Parse(result[4]), float.Parse(result[5]));

                case "cast":
                    // Rejected outright, so Parse never builds a StoryCastStep.
                    DebugUtil.LogError("*CAST* action is Abort!!");
                    return null;
                case "effectp":
                    if (result.Length < 5)
                    {
                        DebugUtil.LogWarning(result[0] + " parse error: length: " + template.story_id + "   " + template.action);
                        return null;
                    }
                    // Fields are effectId, x, y, z; id is left null because it is not passed.
                    return new StoryEffectPStep(template, Int32.Parse(result[1]), float.Parse(result[2]), float.Parse(result[3]), float.Parse(result[4]));

                case "effectt":
                    // Accepts 2, 3, 5 or 6 fields; any other count falls through to the warning.
                    // Example: "effectt|9|2" plays effect 9 with id 2 and no offset.
                    if (result.Length == 2)
                    {
                        return new StoryEffectTStep(template, Int32.Parse(result[1]));
                    }
                    if (result.Length == 3)
                    {
                        return new StoryEffectTStep(template, Int32.Parse(result[1]), Int32.Parse(result[2]));
                    }
                    if (result.Length == 5)
                    {
                        return new StoryEffectTStep(template, Int32.Parse(result[1]), Single.Parse(result[2]), Single.Parse(result[3]), Single.Parse(result[4]));
                    }
                    if (result.Length == 6)
                    {
                        return new StoryEffectTStep(template, Int32.Parse(result[1]), Single.Parse(result[2]), Single.Parse(result[3]), Single.Parse(result[4]), Int32.Parse(result[5]));
                    }

                    DebugUtil.LogWarning(result[0] + " parse error: length: " + template.story_id + "   " + template.action);
                    return null;

                case "destroyeffect":
                    if (result.Length < 2)
                    {
                        DebugUtil.LogWarning(result[0] + " parse error: length: " + template.story_id + "   " + template.action);
                        return null;
                    }
                    return new StoryDestoryEffectStep(template, Int32.Parse(result[1]));

                case "hide":
                    if (result.Length < 3)
                    {
                        DebugUtil.LogWarning(result[0] + " parse error: length: " + template.story_id + "   " + template.action);
                        return null;
                    }
                    int hideType = Int32.Parse(result[1]);

                    // Only types 1 and 2 are accepted; hideType 3 logs an error and yields no
                    // step.
                    if (hideType == 2 || hideType == 1)
                    {
                        return new StoryHideStep(template, hideType, Int32.Parse(result[2]));
                    }
                    else
                    {
                        DebugUtil.LogError("[Story]*hide*不能隐藏 1&2以外的！！ id:" + template.story_id);
                        return null;
                    }

                case "show":
                    if (result.Length < 3)
                    {
                        DebugUtil.LogWarning(result[0] + " parse error: length: " + template.story_id + "   " + template.action);
                        return null;
                    }

                    int showType = Int32.Parse(result[1]);

                    if (showType == 2 || showType == 1)
                    {
                        return new StoryShowStep(template, showType, Int32.Parse(result[2]));
                    }
                    DebugUtil.LogError("[Story]*show*不能操作 1&2以外的！！ id:" + template.story_id);

                    return null;
            }
            // Unknown action names log and reach the null return below.
            DebugUtil.LogWarning("NotImplement Action: " + result[0]);
        }
        return null;
    }
}

/// <summary>
/// 播放动作
/// </summary>
public class StoryActionStep : StoryStep
{
    private string actionName;

    /// <summary>
    /// 是否重复播放，默认为false
    /// </summary>
    private bool isRepeat;

    public StoryActionStep(StoryTemplate template, string actionName, bool isRepeat)
        : base(template)
    {
        this.actionName = actionName;
        this.isRepeat = isRepeat;
    }

    public override void Play(IStoryStage stage)
    {
        var go = stage.GetActorGameObject(actorInfo);
        if (go == null)
        {
            DebugUtil.LogWarning("[ Story ] Can not find actor!");
            return;
        }
        var ani = go.GetComponent<Animator>();
        if (ani == null)
        {
            DebugUtil.LogWarning("[ Story ] Can not find animator in actor: " + go.name);
            return;
        }
        // Switches to the named state with no transition time on layer 0, starting from the
        // beginning of the clip.
        ani.CrossFade(actionName, 0, 0, 0);
    }
}

/// <summary>
/// 摄像机 PAN
/// </summary>
public class StoryCameraMovePStep : StoryStep
{
    private float speed;
    private float distance;
    private float x;
    private float y;
    private float z;

    public StoryCameraMovePStep(StoryTemplate template, float speed, float distance, float x, float y, float z)
        : base(template)
    {
        this.speed = speed;
        this.distance = distance;
        this.x = x;
        this.y = y;
        this.z = z;
    }


    /// <summary>
    /// True makes the event ignore nextTime for this step.
    /// </summary>
    public override bool isNotUseNextTime
    {
        get { return true; }
    }

    public override void Play(IStoryStage stage)
    {
        // stage.NextStep goes to CameraHelper as the final argument, giving this step its route to
        // the next step since nextTime is ignored.
        CameraHelper.inst.DoMovePositionAction(new Vector3(x, y, z), speed, distance, time, null, null, stage.NextStep);
    }
}

/// <summary>
/// 摄像机 移动、旋转
/// </summary>
public class StoryCameraMoveTStep : StoryStep
{
    private float speed;
    private float distance;
    private float rotateX;
    private float rotateY;

    public StoryCameraMoveTStep(StoryTemplate template, float speed, float distance, float rotateX, float rotateY)
        : base(template)
    {
        this.speed = speed;
        this.distance = distance;
        this.rotateX = rotateX;
        this.rotateY = rotateY;
    }

    public override bool isNotUseNextTime
    {
        get { return true; }
    }

    public override void Play(IStoryStage stage)
    {
        // If the actor is missing, the method returns without handing NextStep to the camera.
        GameObject go = stage.GetActorGameObject(actorInfo);
        if (go == null)
        {
            DebugUtil.LogWarning("Play Move Target not set Actor!!!");
            return;
        }
        CameraHelper.inst.DoMoveTargetAction(go.transform, speed, distance, rotateX, rotateY, this.time, stage.NextStep);
    }
}

public class StoryCameraReset : StoryStep
{
    public StoryCameraReset(StoryTemplate template)
        : base(template)
    {
    }

    public override void Play(IStoryStage stage)
    {
        // Needs no actor and moves on through nextTime.
        CameraHelper.inst.ResetCamera();
    }
}

/// <summary>
/// 放技能
/// </summary>
public class StoryCastStep : StoryStep
{
    public StoryCastStep(StoryTemplate template)
        : base(template)
    {
    }

    public override void Play(IStoryStage stage)
    {
        // Only shows a message; Parse never creates this class.
        GameUITools.ShowMsg("Do Cast Story Action");
    }
}

/// <summary>
/// 创建角色
/// </summary>
public class StoryCreateActor : StoryStep
{
    private float x;
    private float y;
    private float z;
    private float angle;

    public StoryCreateActor(StoryTemplate template, float x, float y, float z, float angle)
        : base(template)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.angle = angle;
    }

    public override bool isNotUseNextTime
    {
        get { return true; }
    }

    public override void Play(IStoryStage stage)
    {
        // Position and angle go to the stage together with actorInfo to place the new actor.
        stage.CreateNewActor(actorInfo, new UnityEngine.Vector3(x, y, z), angle);
    }
}

public class StoryDestoryEffectStep : StoryStep
{
    private int id;

    public StoryDestoryEffectStep(StoryTemplate template, int id)
        : base(template)
    {
        this.id = id;
    }

    public override void Play(IStoryStage stage)
    {
        // id is the value given to the effect step that spawned it.
        stage.DestroyEffect(id);
    }
}

/// <summary>
/// 销毁角色
/// </summary>
public class StoryDisapearStep : StoryStep
{
    public StoryDisapearStep(StoryTemplate template) : base(template) {}

    public override void Play(IStoryStage stage) {
        // Removes the actor named by this row's character field.
        stage.DestroyActor(actorInfo);
    }
}

/// <summary>
/// 播放特效【世界坐标】
/// </summary>
public class StoryEffectPStep : StoryStep
{
    private int effectId;
    private UnityEngine.Vector3 offset = UnityEngine.Vector3.zero;
    private int? id;

    public StoryEffectPStep(StoryTemplate template, int effectId, float x, float y, float z, int? id = null)
        : base(template)
    {
        this.effectId = effectId;
        this.offset = new UnityEngine.Vector3(x, y, z);
        this.id = id;
    }

    public override void Play(IStoryStage stage)
    {
        // id stays null from Parse, since the effectp case does not pass one.
        stage.PlayEffectP(effectId, offset, time, id);
    }
}

/// <summary>
/// 播放特效【相对偏移】
/// </summary>
public class StoryEffectTStep : StoryStep
{
    private int effectId;
    private StoryTemplate template;
    private UnityEngine.Vector3 offset = UnityEngine.Vector3.zero;
    private int? id;

    public StoryEffectTStep(StoryTemplate template, int effectId, float x, float y, float z)
        : base(template)
    {
        this.effectId = effectId;
        this.offset = new UnityEngine.Vector3(x, y, z);
    }

    public StoryEffectTStep(StoryTemplate template, int effectId) : base(template)
    {
        this.effectId = effectId;
    }

    public StoryEffectTStep(StoryTemplate template, int effectId, int id)
        : base(template)
    {
        this.effectId = effectId;
        this.id = id;
    }

    public StoryEffectTStep(StoryTemplate template, int effectId, float x, float y, float z, int id)
        : base(template)
    {
        this.template = template;
        this.effectId = effectId;
        this.offset = new UnityEngine.Vector3(x, y, z);
        this.id = id;
    }

    public override void Play(IStoryStage stage)
    {
        // The offset is zero and id null when the matching constructor did not set them; actorInfo
        // is the anchor.
        stage.PlayEffectT(effectId, this.actorInfo, this.offset, this.time, this.id);
    }
}

/// <summary>
/// 隐藏内容
/// </summary>
public class StoryHideStep : StoryStep
{
    private StoryTemplate template;
    private int type;
    private int index;

    public StoryHideStep(StoryTemplate template, int type, int index)
        : base(template)
    {
        this.template = template;
        this.type = type;
        this.index = index;
    }

    public override void Play(IStoryStage stage)
    {
        stage.Hide(this.type, this.index);
    }
}

/// <summary>
/// 角色移动
/// </summary>
public class StoryMoveStep : StoryStep
{
    private UnityEngine.Vector3 targetPosition;
    private float speed;

    public StoryMoveStep(StoryTemplate template, float x, float y, float z, float speed)
        : base(template)
    {
        this.targetPosition = new UnityEngine.Vector3(x, y, z);
        this.speed = speed;
    }

    public override void Play(IStoryStage stage)
    {
        UnityEngine.GameObject target = stage.GetActorGameObject(actorInfo);

        if (target == null)
        {
            DebugUtil.LogError("没有角色，你Move个神马？");
            return;
        }

        // Each Play creates its own controller; the lambda below keeps it alive and ticked by the
        // stage's update list.
        var moveCtrl = new CharacterCtrl
        {
            Character = target
        };

        moveCtrl.MoveTo(targetPosition);
        moveCtrl.Speed = speed;

        stage.AddUpdate(new StoryUpdate((count, delta) => moveCtrl.Update(count, delta)));

    }
}

/// <summary>
/// 显示内容
/// </summary>
public class StoryShowStep : StoryStep
{
    private StoryTemplate template;

    private int type;
    private int index;

    public StoryShowStep(StoryTemplate template, int type, int index) : base(template) {
        this.template = template;
        this.type = type;
        this.index = index;
    }

    public override void Play(IStoryStage stage) {
        stage.Show(type, index);
    }
}

/// <summary>
/// 角色说话 头顶
/// </summary>
public class StorySpeakStep : StoryStep
{
    private string talkMsg;

    public StorySpeakStep(StoryTemplate template, string talkMsg) : base(template)
    {
        this.talkMsg = talkMsg;
    }

    public override void Play(IStoryStage stage)
    {
        var go = stage.GetActorGameObject(actorInfo);
        var txt = stage.RevertMsg(this.talkMsg);
        // time is converted from milliseconds to seconds; the actor object is used as returned,
        // without a null check.
        ViewUtils.GameObjectTalk(go, txt, 2, time / 1000f);
    }
}

/// <summary>
/// 角色说话 屏幕
/// </summary>
public class StoryTalkViewStep : StoryStep
{
    private bool isLeft;
    private string talkMsg;
    private string talkName;

    public StoryTalkViewStep(StoryTemplate template, bool isLeft, string talkMsg, string talkName)
        : base(template)
    {
        this.isLeft = isLeft;
        this.talkMsg = talkMsg;
        this.talkName = talkName;
    }

    public override bool isNotUseNextTime
    {
        get { return true; }
    }

    public override void Play(IStoryStage stage)
    {
        // Duration is passed in seconds, and because isNotUseNextTime is true the event waits for
        // an outside PlayNext instead of a timer.
        stage.Talk(actorInfo, isLeft, talkMsg, talkName, this.time / 1000f);
    }
}
