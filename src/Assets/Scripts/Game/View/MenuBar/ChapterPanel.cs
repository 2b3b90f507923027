/*
 * Runs the 3D chapter-select scene. Each time the panel shows, it finds the islands tagged
 * InstanceObject and the effects tagged InstanceEffect, and reads each one's chapter from the last
 * character of its name. Islands past model.normalChapter are greyed out and stop taking clicks.
 * The main camera switches to 3D event handling at a fixed pose and fog is turned off. The first
 * click on an island selects it, playing its animation and effect, and a second click on that
 * island opens BlockPanel. Hiding the panel turns the effects back on, returns the camera to the
 * castle, turns fog on and dispatches CHAPTER_PANEL_CLOSE.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;
using Battle;

public class ChapterPanel : PopContainer, IGuideView {
    const int EFFECT_GUIDE = 16019;
    public float POS_EFFECT_GUIDE = 9.3f;
    public const string CHAPTER_PANEL_CLOSE = "chapterPanelClose";
    /// <summary>
    /// Keyed by chapter number. It is rebuilt on each show and set to null on hide.
    /// </summary>
    private Dictionary<int, AnimationObject> aos;
    private const string FIRST_CHAPTER_NAME = "land_container_1";
    private GameObject[] mIslandObjs;
    private Dictionary<int, GameObject> mEffectObjs;
    //model
    private InstanceModel model;
    private GuideModel guideModel;
    private int selectedChapter;
    private UIEffectDisplay guideEffect;
    private GameObject effectGo;
    private bool mInitDone = false;
    private CastleModel castleModel;

    /// <summary>
    /// If no child is named after the first chapter, "guideEffect" is renamed to that name.
    /// OnChapterClick then reads chapter 1 from its last character.
    /// </summary>
    private void Awake() {
        guideEffect = FindChild<UIEffectDisplay>(FIRST_CHAPTER_NAME);
        if (guideEffect == null) {
            guideEffect = FindChild<UIEffectDisplay>("guideEffect");
            guideEffect.name = FIRST_CHAPTER_NAME;
        }
        guideEffect.gameObject.SetActive(false);
        UIEventListener.Get(guideEffect.gameObject).onClick = OnChapterClick;
    }

    public override int ModelId {
        get {
            return (int)EnumModel.Id.instance;
        }
    }

    public override void InjectModel(IModel modelI) {
        this.model = modelI as InstanceModel;
    }

    protected override void ToShow() {
        base.ToShow();
        if (isShowing) {
            // Runs only on the first show: the base Start and the close button binding.
            if (!mInitDone) {
                mInitDone = true;
                base.Start();
                UIEventListener.Get(FindChild("btn_close")).onClick = this.OnClose;
            }

            GameObject go = null;

            aos = new Dictionary<int, AnimationObject>();
            mIslandObjs = GameObject.FindGameObjectsWithTag("InstanceObject");
            foreach (GameObject island in mIslandObjs) {
                int chapter = GetChapterByName(island.name);
                AnimationObject ao = new AnimationObject(island);
                ao.Stop();
                aos[chapter] = ao;
                UIEventListener.Get(island).onClick = OnChapterClick;
                UISprite sprite = this.FindChild<UISprite>("c_" + chapter);
                // Chapters above normalChapter are locked. With normalChapter 3, chapter 5 gets
                // the grayscale shader, loses its collider and gets a black label.
                if (chapter > model.normalChapter) {
                    ChangeShaders(island, ShaderConst.Find("WarHero/Unlit/GrayScaleUnlit"));
                    island.GetComponent<Collider>().enabled = false;
                    sprite.color = Color.black;
                } else {
                    ChangeShaders(island, Shader.Find("Mobile/Unlit (Supports Lightmap)"));
                    island.GetComponent<Collider>().enabled = true;
                    sprite.color = Color.white;
                }
                // Preselects the chapter last opened, which BlockPanel records in
                // model.lastChapter.
                if (chapter == model.lastChapter) {
                    selectedChapter = model.lastChapter;
                    go = island;
                }
            }

            mEffectObjs = new Dictionary<int, GameObject>();
            GameObject[] effObjs = GameObject.FindGameObjectsWithTag("InstanceEffect");
            foreach (GameObject effObj in effObjs) {
                int chapter = GetChapterByName(effObj.name);
                mEffectObjs[chapter] = effObj;
                effObj.SetActive(false);
            }

            UICamera cam = NGUITools.AddMissingComponent<UICamera>(Camera.main.gameObject);
            cam.eventType = UICamera.EventType.World_3D;
            // A mask of 1 means the camera sends 3D events only to objects on layer 0.
            cam.eventReceiverMask = 1;

            Singleton<CameraHelper>.inst.SetFixed(InstanceConst.INSTANCE_CAMERA_POS, InstanceConst.INSTANCE_CAMERA_ROT);
            RenderSettings.fog = false;

            // ShowSelect does nothing if no island matched lastChapter.
            ShowSelect(go);

            RegisterGuidePanel();
            guideModel.EnableGuideSceneCamera(false);
            guideModel.CheckCloseMask();
            CheckGuideState();
        } else {
            // Expects an earlier show to have filled mEffectObjs and castleModel to have been
            // injected.
            HideGuideEffect();
            castleModel.CheckShowMask();
            foreach (GameObject go in mEffectObjs.Values) {
                go.SetActive(true);
            }
            aos = null;
            mIslandObjs = null;
            mEffectObjs = null;
            Singleton<CameraHelper>.inst.SetupCastle(castleModel.mainPlayerGo.transform);
            RenderSettings.fog = true;
            DispatchEvent(new CustomEvent(CHAPTER_PANEL_CLOSE));
        }
    }

    /// <summary>
    /// Turns on the scene object named after the first chapter, clones it, hides the original, and
    /// plays the clone inside guideEffect at a fixed position, scale and rotation.
    /// </summary>
    private void ShowGuideEffect() {
        if (effectGo == null) {
            effectGo = GameObject.Find(FIRST_CHAPTER_NAME);
        }
        if (effectGo != null) {
            effectGo.SetActive(true);
        }
        if (effectGo != null && effectGo.activeInHierarchy) {
            GameObject go = (GameObject)Instantiate(effectGo);
            go.name = guideEffect.name = effectGo.name;
            effectGo.SetActive(false);

            guideEffect.gameObject.SetActive(true);

            float scaleValue = 0.4f;
            Vector3 scale = new Vector3(scaleValue, scaleValue, scaleValue);
            Vector3 rotation = new Vector3(90, 174.860001f, 0);

            Vector3 newPos = new Vector3(0.7f, 0.59f, 9.3f);
            guideEffect.PlayGoEffect(go, newPos, scale, rotation, null);
        }
    }

    /// <summary>
    /// Turns the original back on and removes the clone if one is showing.
    /// </summary>
    private void HideGuideEffect() {
        if (effectGo != null) {
            effectGo.SetActive(true);
        }
        if (guideEffect.gameObject.activeInHierarchy) {
            guideEffect.DestroyGoEffect();
            guideEffect.gameObject.SetActive(false);
        }
    }

    private void ChangeShaders(GameObject obj, Shader shader) {
        MeshRenderer[] meshRenders = obj.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in meshRenders) {
            if (mr.material.shader.name != shader.name) {
                mr.material.shader = shader;
            }
        }
    }

    /// <summary>
    /// Plays the animation and turns on the effect for the chosen chapter only; every other chapter
    /// is stopped and hidden.
    /// </summary>
    private void ShowSelect(GameObject go) {
        if (go == null) {
            return;
        }
        int newChapter = GetChapterByName(go.name);
        foreach (KeyValuePair<int, AnimationObject> kv in aos) {
            if (newChapter == kv.Key) {
                kv.Value.Play();
            } else {
                kv.Value.Stop();
            }
        }

        foreach (KeyValuePair<int, GameObject> kv in mEffectObjs) {
            if (newChapter == kv.Key) {
                kv.Value.SetActive(true);
            } else {
                kv.Value.SetActive(false);
            }
        }
    }

    public override void Start() {

    }

    /// <summary>
    /// A click on "guideContainer" counts as the first chapter. Clicking a chapter that is not
    /// selected selects it, and clicking the selected one opens BlockPanel. The guide effect is
    /// hidden either way.
    /// </summary>
    private void OnChapterClick(GameObject target) {
        string name = target.name;
        if (target.name == "guideContainer") {
            name = FIRST_CHAPTER_NAME;
        }
        int tarChapter = GetChapterByName(name);
        if (tarChapter != selectedChapter) {
            selectedChapter = tarChapter;
            ShowSelect(target);
        } else {
            CheckGuideOnClose();
            model.lastChapter = tarChapter;
            model.OpenBlockPanel(tarChapter, 0, 0);
        }
        HideGuideEffect();
    }


    private int GetChapterByName(string name) {
        return int.Parse(name.Substring(name.Length - 1));
    }

    /// <summary>
    /// modelsI follows OtherModelId: castle first, then guide.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI) {
        castleModel = modelsI[0] as CastleModel;
        guideModel = modelsI[1] as GuideModel;
    }

    public override int[] OtherModelId {
        get {
            return new int[] {(int)EnumModel.Id.castle, (int)EnumModel.Id.guide};
        }
    }

    /// <summary>
    /// Reads the chapter from the third character of the name, so a "c_4" label opens chapter 4.
    /// </summary>
    private void OnLabelClick(GameObject target) {
        CheckGuideOnClose();
        int tmp = int.Parse(target.name.Substring(2, 1));
        model.OpenBlockPanel(tmp, 0, 0);
    }

    /// <summary>
    /// The key is ignored. The guide always gets the guideEffect object, which is first filled with
    /// the first chapter's clone.
    /// </summary>
    public GameObject GetElement(string key) {
        ShowGuideEffect();
        return guideEffect.gameObject;
    }

    public bool Showing() {
        return isShowing;
    }

    public void CheckGuideOnClose() {
        if (guideModel != null) {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE));
        }
    }

    /// <summary>
    /// guideModel must already be injected, because there is no null check here.
    /// </summary>
    public void CheckGuideState() {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "ChapterPanel"));
    }

    public void RegisterGuidePanel() {
        Singleton<GuideManager>.inst.SetGuidePanelByType("ChapterPanel", this);
    }
}
