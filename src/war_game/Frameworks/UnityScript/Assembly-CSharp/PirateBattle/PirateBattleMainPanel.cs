/*
 * Drives the pirate-battle screen: a draggable overview of 15 island objects in a 3D scene, plus a
 * zoomed view of one island that shows its defenders and a reward box. InjectOtherModels wires the
 * event listeners, asks the model for land data and switches the scene to 45004. Once OnSceneReady
 * finds the cameras and islands, UpdateLandInfo and UpdateElementInfo redraw the view whenever the
 * model dispatches updates. ShowLand swaps the overview camera and panel1 for the zoom camera and
 * panel2. The overview camera snaps between three horizontal stops through ChangeMinLand. Guide
 * hooks report state changes to GuideModel and expose child objects by key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;

/// <summary>
/// Popup panel registered with the guide manager. The scene camera, the zoom camera and the island
/// list stay null or empty until OnSceneReady runs, and several methods return early until then.
/// </summary>
public class PirateBattleMainPanel : PopContainer, IGuideView {
    private const string FIRST_CHAPTER_NAME = "island_min_1";
    private PirateBattleModel model;
    private InstanceModel instanceModel;
    private UserModel userModel;
    private HeroModel heroModel;
    private SceneModel sceneModel;
    private ShopModel shopModel;
    private GuideModel guideModel;
    private MainViewModel mainViewModel;

    private UIButton btnClose;
    private UIButton btnRefersh;
    private UIButton btnLog;
    private UIButton btnShop;
    private UILabel labRefersh;
    private UILabel labTagId;

    private GameObject panel1;
    private GameObject panel2;
    private UIButton btnBack;
    private UILabel labLandName2;
    private UILabel labLandLv2;
    private UISprite titleIcon2;
    private UILabel labBoxGold;
    private UILabel labBoxGoods;
    private GameObject talkBox;
    private UITexture boxModel;
    private UIEffectDisplay boxStateEffect;
    private PirateBattleTopPanel topPanel;
    private UILabel labLandGold;
    private PirateBattleHeroItem heroItemTem;
    private UIGrid heroGrid;
    private UIContainer landItem;
    private UISprite talkBg;
    private GameObject currland3D;
    public bool isShowLand = false;

    private UIButton btnLast;
    private UIButton btnNext;

    private UIEffectDisplay landEffect;

    private UIEffectDisplay guideEffect;
    private GameObject effectGo;

    private List<PirateBattleHeroItem> heroItems = new List<PirateBattleHeroItem>();
    private List<GameObject> land3Ds = new List<GameObject>();
    private bool isRequiredOpenBox = false;

    private Camera sceneCamera;
    private Camera bigLandCamera;
    private GameObject anchorTopLeft;
    private GameObject anchorBottomRight;
    private UIWidget moveContainer;
    /// <summary>
    /// Horizontal range for the overview camera. With landNum 3, the camera has three stops spaced
    /// (204 - 4) / 2 = 100 apart, at x = 4, 104 and 204.
    /// </summary>
    private float cameraMinX = 4f;
    private float cameraMaxX = 204;
    /// <summary>
    /// Camera position captured on press, so release can measure how far the drag moved.
    /// </summary>
    private Vector3 cameraOldV = Vector3.zero;
    private int landNum = 3;
    /// <summary>
    /// Island under the pointer at the last mouse-down, set by IsHitLand and read by
    /// OnClickMoveContainer.
    /// </summary>
    GameObject hitLand;
    /// <summary>
    /// Index of the camera stop the overview currently targets, 0 to landNum - 1.
    /// </summary>
    private int currMinLand;

    void Awake()
    {
        btnClose = Find<UIButton>("btnClose");
        btnRefersh = Find<UIButton>("btnRefersh");
        labRefersh = Find<UILabel>("btnRefersh/Label");
        btnLog = Find<UIButton>("btnLog");
        btnShop = Find<UIButton>("btnShop");
        topPanel = Find<PirateBattleTopPanel>("topPanel");
        panel1 = Find("panel1");
        labTagId = Find<UILabel>("labTagId");
        panel2 = Find("panel2");
        btnBack = Find<UIButton>("btnBack");
        labLandName2 = Find<UILabel>("panel2/title/name");
        labLandLv2 = Find<UILabel>("panel2/title/lv");
        titleIcon2 = Find<UISprite>("panel2/title/titleIcon");
        panel1.SetActive(true);
        panel2.SetActive(false);
        talkBox = Find("talkBox");
        labBoxGold = Find<UILabel>("boxGold");
        labBoxGoods = Find<UILabel>("boxGoods");
        labLandGold = Find<UILabel>("landGold");
        boxStateEffect = Find<UIEffectDisplay>("boxStateEffect");
        boxModel = Find<UITexture>("boxModel");

        heroGrid = Find<UIGrid>("heroGrid");
        heroItemTem = Find<PirateBattleHeroItem>("heroItem");

        landItem = Find<UIContainer>("landItem");
        talkBg = landItem.Find<UISprite>("talkBg");
        landEffect = landItem.Find<UIEffectDisplay>("landEffect");

        UIEventListener.Get(btnClose.gameObject).onClick = OnBtnClose;
        UIEventListener.Get(btnRefersh.gameObject).onClick = OnRefersh;
        UIEventListener.Get(btnLog.gameObject).onClick = OnLog;
        UIEventListener.Get(btnShop.gameObject).onClick = OnBtnShop;
        UIEventListener.Get(btnBack.gameObject).onClick = OnBtnBack;

        talkBox.SetActive(true);
        UIEventListener.Get(boxStateEffect.gameObject).onClick = OnToBattle;
        anchorBottomRight = Find("anchorBottomRight");
        anchorTopLeft = Find("anchorTopLeft");
        //move
        moveContainer = Find<UIWidget>("moveContainer");
        BoxCollider boxCollider = Find<BoxCollider>("moveContainer");
        // The drag surface is sized slightly larger than the UI, and its collider matches, so a
        // press anywhere on screen reaches OnPressMoveContainer and OnClickMoveContainer.
        moveContainer.width = (int)GameUITools.uiWidth + 2;
        moveContainer.height = (int)GameUITools.uiHeight + 2;
        boxCollider.size = new Vector3(moveContainer.width, moveContainer.height);
        UIEventListener.Get(moveContainer.gameObject).onPress = OnPressMoveContainer;
        UIEventListener.Get(moveContainer.gameObject).onClick = OnClickMoveContainer;

        btnLast = Find<UIButton>("btnLast");
        btnNext = Find<UIButton>("btnNext");
        // Both arrow buttons share one handler, which tells them apart by comparing the clicked
        // object with btnLast.
        UIEventListener.Get(btnLast.gameObject).onClick = OnChangeMinLand;
        UIEventListener.Get(btnNext.gameObject).onClick = OnChangeMinLand;

        guideEffect = Find<UIEffectDisplay>("guideEffect");
        guideEffect.gameObject.SetActive(false);
        UIEventListener.Get(guideEffect.gameObject).onClick = OnClickModel;

        RegisterGuidePanel();
    }
    /// <summary>
    /// Clones the first island object into the guideEffect widget so the guide can point at a UI
    /// copy of it. The original is hidden while the copy is shown, and HideGuideEffect reactivates
    /// it. The clone's Animator is disabled so the copy stays still, and the fixed offset, scale
    /// and rotation place it inside the widget.
    /// </summary>
    private void ShowGuideEffect() {
        if (this.effectGo == null) {
            this.effectGo = GameObject.Find(FIRST_CHAPTER_NAME);
        }
        if (this.effectGo != null) {
            this.effectGo.SetActive(true);
        }
        // activeInHierarchy can still be false after SetActive(true) if a parent is inactive, and
        // in that case no clone is made.
        if (this.effectGo != null && this.effectGo.activeInHierarchy) {
            GameObject effectClone = (GameObject)GameObject.Instantiate(this.effectGo);
            this.effectGo.SetActive(false);
            this.guideEffect.gameObject.SetActive(true);
            Animator anim = effectClone.GetComponent<Animator>();
            if ((bool)anim) {
                anim.enabled = false;
            }
            float s = 0.4f;
            Vector3 scaleV = new Vector3(s, s, s);
            Vector3 detaV = new Vector3(-53.06f, -33.32f, 44.36f);
            Vector3 detaP = new Vector3(-0.03f, 0.06f, 0.89f);
            guideEffect.PlayGoEffect(effectClone, detaP, scaleV, detaV);
        }
    }
    /// <summary>
    /// The original island is reactivated even when no clone was made, so the island is not left
    /// hidden after ShowGuideEffect.
    /// </summary>
    private void HideGuideEffect() {
        if (this.effectGo != null) {
            this.effectGo.SetActive(true);
        }
        if (this.guideEffect.gameObject.activeInHierarchy) {
            this.guideEffect.DestroyGoEffect();
            this.guideEffect.gameObject.SetActive(false);
        }
    }
    void OnChangeMinLand(GameObject go)
    {
        CheckGuideOnClose();
        // Stop indices outside 0 to 2 are clamped by ChangeMinLand, so pressing past either end
        // has no visible effect.
        if (go == btnLast.gameObject)
        {
            ChangeMinLand(currMinLand - 1);
        }
        else
        {
            ChangeMinLand(currMinLand + 1);
        }
    }
    void OnBtnClose(GameObject go)
    {
        // Closing the panel also clears the castle scene and switches the scene id away from
        // 45004, the id OnSceneReady reacts to.
        base.OnClose();
        instanceModel.ClearSceneCastle();
        sceneModel.sceneId = 45001;
    }

    void OnBtnShop(GameObject go)
    {
        shopModel.OpenMainPanel(4);
    }
    void OnToBattle(GameObject go)
    {
        // The box only responds while the talk box is visible. UpdateElementInfo hides it when
        // there is nothing to fight or open.
        if (!this.talkBox.activeInHierarchy) return;
        int currLandId = model.currLandId;
        // Clicking the box on the current target island, while the run is not over, starts a
        // battle. On any other island it can only open a box.
        if (currLandId == model.tagLandId && !model.isOver)
        {
            ToBattle();
        }
        else
        {
            int boxOpen = model.boxOpen;
            // isRequiredOpenBox blocks repeat clicks during the opening animation. The request
            // goes out 2.1 s later, after the animation, and the flag is then cleared.
            if (boxOpen == 1 && !isRequiredOpenBox)
            {
                this.isRequiredOpenBox = true;
                Battle.Singleton<UIModelDisplay>.inst.PlayAction(this.boxModel, "CommonState.atsk100");
                //open animation 2s
                TimerUtils.ins.AddTask(2.1f, () =>
                {
                    model.RequiredOpenBox(currLandId);
                    this.isRequiredOpenBox = false;
                }, 1);
            }
        }
    }
    /// <summary>
    /// Before opening the troop panel, sets each hero's HP, fury and live flag from the last battle
    /// record. Heroes flagged default == 1, and heroes missing from the record, get full HP from
    /// battleAttribute and zero fury. Other recorded heroes keep their stored HP and fury and count
    /// as dead at HP 0 or below. Every hero's live flag is reset to true first, so a hero that died
    /// earlier can come back.
    /// </summary>
    private void ToBattle()
    {
        //判断是否上一次战斗有死亡的英雄,死亡的英雄没有满血不能出阵
        foreach (HeroInfo hero in heroModel.heroInfoMap.Values)
        {
            hero.live = true;
            bool isInHis = false;
            foreach (pb.our_hero hinfo in model.battleHeroInfo)
            {
                if (hinfo.hero_id == hero.id)
                {
                    isInHis = true;
                    if (hinfo.@default == 1)//此英雄是否是不能上阵英雄
                    {
                        hero.currentHp = (int)hero.battleAttribute.hp;
                        hero.currentFury = 0;
                    }
                    else {
                        hero.currentHp = hinfo.hp;
                        if (hinfo.hp <= 0)
                        {
                            hero.live = false;
                        }
                        hero.currentFury = hinfo.fury;
                    }
                }
            }
            if (!isInHis) {
                hero.currentHp = (int)hero.battleAttribute.hp;
                hero.currentFury = 0;
            }
        }
        instanceModel.OpenHeroTroopPanel(1, 0, null);
    }

    /// <summary>
    /// Shows landEffect only if at least one hero of level 20 or more can still fight, and the run
    /// is not over. A hero can fight if it is absent from the battle record, or its record has
    /// default == 1 or HP above 0. For example, a single level-25 hero recorded with HP 0 and
    /// default 0 leaves the effect hidden. The inner break exits only the record loop, and the
    /// outer check then stops the hero loop.
    /// </summary>
    private void UpdateBattleInfo(IEvent obj = null)
    {
        if (this.heroModel == null || heroModel == null || this.model.battleHeroInfo == null)
        {
            return;
        }
        //是否有血量没满，还可以出战的英雄
        bool state = false;
        foreach (HeroInfo hero in heroModel.heroInfoMap.Values)
        {
            if (hero.level >= 20)
            {
                bool isInHit = false;
                foreach (pb.our_hero hinfo in model.battleHeroInfo)
                {
                    if (hinfo.hero_id == hero.id)
                    {
                        isInHit = true;
                        if (hinfo.@default == 1 || hinfo.hp > 0)
                        {
                            state = true;
                            break;
                        }
                    }
                }
                if (!isInHit)
                {
                    state = true;
                }
            }
            if (state)
            {
                break;
            }
        }
        this.landEffect.gameObject.SetActive(state);
        //over
        if (this.model.isOver)
        {
            this.landEffect.gameObject.SetActive(false);
        }
    }
    public void OnBtnBack(GameObject go = null)
    {
        this.CheckGuideOnClose();
        ShowLand(false);
    }

    void OnClickLand(GameObject go)
    {
        UIContainer obj = go.GetComponent<UIContainer>();
        // The island record comes from the date field that UpdateLandInfo stored on the land
        // widget.
        pb.island_info info = obj.date as pb.island_info;
        model.currLandId = info.islandno;
        ShowLand(true);
        CheckGuideOnClose();
    }
    void OnClickModel(GameObject go)
    {
        HideGuideEffect();
        // The guide clone always stands for the first entry in landInfos.
        model.currLandId = model.landInfos[0].islandno;
        ShowLand(true);
        CheckGuideOnClose();
    }
    void OnLog(GameObject go)
    {
        model.OpenLogPanel();
    }
    void OnRefersh(GameObject go)
    {
        model.RequiredRefresh();
    }
    /// <summary>
    /// ToShow runs on both show and hide, and isShowing decides which. Showing requests fresh land
    /// data, switches the scene and loads the box model. Hiding removes the guide clone, notifies
    /// the guide, clears the hero items and destroys the box model and effects.
    /// </summary>
    protected override void ToShow()
    {
        base.ToShow();
        if (isShowing)
        {
            if (model != null)
            {
                model.RequiredLandInfo();
            }
            ShowLandScene();
        }
        else {
            HideGuideEffect();
            this.CheckGuideOnClose();
            DestroyHero();
        }
        if (isShowing)
        {
            boxModel.width = 640;
            boxModel.height = 640;
            Battle.Singleton<UIModelDisplay>.inst.Show(boxModel,
             32007, new Vector3(0, -1.7f, 4), new Vector3(0, -180f, 0), "CommonState.idle", null, false);
        }
        else
        {
            Battle.Singleton<UIModelDisplay>.inst.Destroy(boxModel, null);
            boxStateEffect.DestroyEffect();
            landEffect.DestroyEffect();
        }
        HideMainView();
    }
    /// <summary>
    /// Runs only while the panel is showing and mainViewModel is injected. It sets the main view's
    /// isOpen to false and btnPanelState to true.
    /// </summary>
    private void HideMainView() {
        if (this.isShowing && mainViewModel!=null) {
            mainViewModel.isOpen = false;
            mainViewModel.btnPanelState = true;
        }
    }
    /// <summary>
    /// show scene
    /// </summary>
    void ShowLandScene()
    {
        if (sceneModel == null) { return; }
        // Setting sceneId to 45004 leads to OnSceneReady once that scene reports ready.
        // OnSceneReady then sets up the cameras and islands.
        instanceModel.ClearSceneCastle();
        sceneModel.sceneId = 45004;
    }
    /// <summary>
    /// show land
    /// </summary>
    void ShowLand(bool isShow)
    {
        // Does nothing until OnSceneReady has found the cameras, and isShowLand is left unchanged
        // in that case. OnSceneReady later calls ShowLand with the stored isShowLand, so the
        // chosen mode is applied then.
        if (sceneCamera == null) { return; }
        isShowLand = isShow;
        if (isShow)
        {
            sceneCamera.enabled = false;
            bigLandCamera.enabled = true;
            // Islands are grouped five to a camera position. For example, land 7 gives (7 - 1) / 5
            // = 1 and uses cameraPosition_2.
            int index = (model.currLandId - 1) / 5;
            GameObject go = GameObject.Find("cameraPosition_" + (index+1));
            // The zoom camera starts from the overview camera's pose, so the 0.5 s tween looks
            // like one continuous move.
            bigLandCamera.transform.localPosition = sceneCamera.transform.localPosition;
            bigLandCamera.transform.localRotation = sceneCamera.transform.localRotation;
            TweenPosition.Begin(bigLandCamera.gameObject, 0.5f, go.transform.localPosition);
            TweenRotation trot = TweenRotation.Begin(bigLandCamera.gameObject, 0.5f, go.transform.localRotation);
            // Both values repeat the current panel state, so panel1 stays visible during the
            // tween. The swap to panel2, and the request for the island's elements, happen only
            // when the rotation tween finishes.
            panel1.SetActive(isShow);
            panel2.SetActive(!isShow);
            trot.SetOnFinished(delegate()
            {
                model.RequiredElementInfo(model.currLandId);
                panel1.SetActive(!isShow);
                panel2.SetActive(isShow);
            });
        }
        else
        {
            sceneCamera.enabled = true;
            bigLandCamera.enabled = false;
            panel1.SetActive(!isShow);
            panel2.SetActive(isShow);
            DestroyHero();
        }
        // The floating island label above the overview only makes sense when the overview is
        // visible.
        landItem.gameObject.SetActive(!isShow);
        if (!isShow)
        {
            // The effect is replayed only if UpdateBattleInfo left its object active, meaning some
            // hero can still fight.
            if (landEffect.gameObject.activeInHierarchy)
                landEffect.PlayEffect(16028, new Vector3(0, 0, 1.5f));
        }
        else
        {
            landEffect.DestroyEffect();
        }
    }

    public override void Start()
    {
        base.Start();
    }
    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.pirateBattle;
        }
    }
    public override void InjectModel(IModel modelI)
    {
        this.model = modelI as PirateBattleModel;
    }
    /// <summary>
    /// The order here must match the index order InjectOtherModels reads from modelsI.
    /// </summary>
    public override int[] OtherModelId
    {
        get
        {
            return new int[] {
                (int)EnumModel.Id.instance
                ,(int)EnumModel.Id.user
                ,(int)EnumModel.Id.hero
                ,(int)EnumModel.Id.scene
                ,(int)EnumModel.Id.shop
                 ,(int)EnumModel.Id.guide
                 ,(int)EnumModel.Id.mainview
            };
        }
    }
    /// <summary>
    /// Expects modelsI in the same order as OtherModelId: instance, user, hero, scene, shop, guide,
    /// mainview. UpdateBattleInfo runs once before its listener is added, so the current record is
    /// applied straight away.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI)
    {
        instanceModel = modelsI[0] as InstanceModel;
        userModel = modelsI[1] as UserModel;
        userModel.myUserInfo.AddEventListener("eventUserInfoUpdate", UpdateLandGold);
        heroModel = modelsI[2] as HeroModel;
        sceneModel = modelsI[3] as SceneModel;
        shopModel = modelsI[4] as ShopModel;
        guideModel = modelsI[5] as GuideModel;
        mainViewModel = modelsI[6] as MainViewModel;

        sceneModel.AddEventListener("eventSceneReadyChange", OnSceneReady);
        model.AddEventListener(PirateBattleModel.UPDATE_LAND_INFO, UpdateLandInfo);
        model.AddEventListener(PirateBattleModel.UPDATE_ELEMENT_INFO, UpdateElementInfo);
        this.UpdateBattleInfo();
        model.AddEventListener(PirateBattleModel.UPDATE_BATTLE_INFO, UpdateBattleInfo);
        
        model.RequiredLandInfo();
        UpdateLandGold();
        ShowLandScene();
        HideMainView();
    }
    public override void Dispose()
    {
        // Removes the same listeners InjectOtherModels added, so callbacks stop reaching this
        // panel after it is disposed.
        userModel.myUserInfo.RemoveEventListener("eventUserInfoUpdate", UpdateLandGold);
        sceneModel.RemoveEventListener("eventSceneReadyChange", OnSceneReady);
        model.RemoveEventListener(PirateBattleModel.UPDATE_LAND_INFO, UpdateLandInfo);
        model.RemoveEventListener(PirateBattleModel.UPDATE_ELEMENT_INFO, UpdateElementInfo);
        model.RemoveEventListener(PirateBattleModel.UPDATE_BATTLE_INFO, this.UpdateBattleInfo);
        if (this.heroGrid != null && this.heroItems != null) {
            DestroyHero();
        }
        base.Dispose();
    }

    /// <summary>
    /// Redraws the zoomed island when the model sends element data. When this is not the live
    /// target island (or the run is over) and boxOpen is 0, the box plays a one-off action, and the
    /// talk box and its click effect are hidden. Otherwise the box idles and the talk box shows the
    /// gold value, with effect 16517 on the target island and 16518 elsewhere. The hero items are
    /// then rebuilt from battleElementsShow.
    /// </summary>
    void UpdateElementInfo(IEvent obj)
    {
        pb.island_info landInfo = model.GetLandInfo(model.currLandId);
        labLandName2.text = "[ff5400]" + landInfo.islandname + "[-]的小岛卫士们";
        labLandLv2.text = landInfo.team_lv + "";
        IconUtils.LoadIcon(titleIcon2, landInfo.head_id);

        if ((model.currLandId != model.tagLandId || model.isOver) && model.boxOpen == 0)
        {
            boxStateEffect.gameObject.SetActive(false);
            Battle.Singleton<UIModelDisplay>.inst.Show(boxModel,
            32007, new Vector3(0, -1.7f, 4), new Vector3(0, -180f, 0), "CommonState.atsk101", null, true);
            talkBox.SetActive(false);
        }
        else
        {
            Battle.Singleton<UIModelDisplay>.inst.PlayAction(boxModel, "CommonState.idle");
            talkBox.SetActive(true);

            BoatTreasureTemplate boatt = model.GetBoatTreasureTemplate(model.currLandId);
            labBoxGold.text = model.goldcoin + "";
            labBoxGoods.text = "神秘奖励";
            bool isTag = false;
            int currId = model.currLandId;
            if (currId == model.tagLandId && !model.isOver)
            {
                isTag = true;
            }
            //effect
            boxStateEffect.gameObject.SetActive(true);
            boxStateEffect.DestroyEffect();
            boxStateEffect.PlayEffect(isTag ? 16517 : 16518, new Vector3(0, 0, 1));
            this.CheckGuideState();
        }
        // Old hero items are destroyed before new ones are added, so repeated updates do not stack
        // items in the grid.
        model.isHeroTalk = false;
        DestroyHero();
        List<pb.battle_element> list = model.battleElementsShow;
        foreach (pb.battle_element element in list)
        {
            PirateBattleHeroItem item = GameUITools.AddNewChild<PirateBattleHeroItem>(heroGrid.gameObject, heroItemTem.gameObject);
            item.battleElement = element;
            heroItems.Add(item);
        }
        // Reposition lays out the newly added children in the grid.
        heroGrid.Reposition();
    }
    public void DestroyHero()
    {
        // Each item's own DestroyHero runs before the grid's children are removed and the list is
        // replaced.
        foreach (PirateBattleHeroItem item in heroItems)
        {
            item.DestroyHero();
        }
        heroItems = new List<PirateBattleHeroItem>();
        GameUITools.ClearChild(heroGrid.gameObject);
    }
    void UpdateLandGold(IEvent obj=null)
    {
        labLandGold.text = userModel.myUserInfo.pirateGold + "";
    }
    /// <summary>
    /// Needs the scene camera and landInfos. It reads the island record whose islandno equals
    /// tagLandId, which assumes one such record is present. Islands numbered up to the target
    /// island get the lit shader and a working collider. Later islands are grayed out with their
    /// collider off, so IsHitLand cannot select them.
    /// </summary>
    void UpdateLandInfo(IEvent obj=null)
    {
        if (sceneCamera == null || model.landInfos == null)
        {
            return;
        }
        labRefersh.text = "刷新([ff5400]" + model.refreshTimes + "[-])";
        labTagId.text = "目标：占领 [ff5400]" + model.tagLandId + "[-]/15";
        pb.island_info landInfo = model.landInfos.Find((info) => { return info.islandno == model.tagLandId; });
        int currIndex = 0;
        foreach (GameObject go in land3Ds)
        {
            currIndex++;
            if (currIndex <= landInfo.islandno)
            {
                ChangeShaders(go, true);
            }
            else
            {
                ChangeShaders(go, false);
            }
        }

        // land3Ds is indexed from 0 while island numbers start at 1. The label above the overview
        // follows this object in Update.
        GameObject land3D = land3Ds[landInfo.islandno - 1];
        currland3D = land3D;
        UILabel name = landItem.Find<UILabel>("name");
        UILabel lv = landItem.Find<UILabel>("lv");
        name.text = landInfo.islandname;
        lv.text = landInfo.team_lv + "";
        UIContainer land = landItem.Find<UIContainer>("land");
        land.date = landInfo;
        UIEventListener.Get(land.gameObject).onClick = OnClickLand;
        UISprite icon = landItem.Find<UISprite>("icon");
        IconUtils.LoadIcon(icon, landInfo.head_id);

        // Moves the camera to the stop that holds the target island. For example, target 12 gives
        // (12 - 1) / 5 = 2, the last stop.
        int minIndex = (model.tagLandId - 1) / 5;
        ChangeMinLand(minIndex);
    }
    void ChangeShaders(GameObject obj, bool isOpen)
    {
        obj.GetComponent<Collider>().enabled = isOpen;
        Shader shader = ShaderConst.Find(isOpen ? "Mobile/Unlit (Supports Lightmap)" : "WarHero/Unlit/GrayScaleUnlit");
        MeshRenderer[] renders = obj.GetComponentsInChildren<MeshRenderer>(true);
        foreach (MeshRenderer render in renders)
        {
            // Compares shader names so a material that already uses the wanted shader is not
            // reassigned. A null lookup leaves materials unchanged.
            if (shader != null && render.material.shader.name != shader.name)
            {
                render.material.shader = shader;
            }
        }
    }
    void Update()
    {
        // IsHitLand runs on the raw mouse-down so that hitLand is set before the drag surface's
        // click handler reads it.
        if (Input.GetMouseButtonDown(0))
        {
            IsHitLand(true);
        }
        if (landItem != null && currland3D != null)
        {
            // Projects the island's world position to the screen through the scene camera, then
            // back into the UI camera's space, so the label tracks the island as the camera moves.
            Vector3 point = currland3D.transform.position;
            point = sceneCamera.WorldToScreenPoint(point);
            point = GameUITools.camera.ScreenToWorldPoint(point);
            point.z = 0;
            landItem.transform.position = point;
            bool isOpen = landItem.gameObject.activeInHierarchy;
            if (!isOpen && sceneCamera.enabled) {
                CheckGuideState();
            }
            // Position is set afresh each frame before the offset is added, so the offset does not
            // build up. Target islands in slots 3 and 4 of their group of five put the label up
            // and to the left. All other slots put it up and to the right, and flip the talk
            // bubble.
            int currIndex = (model.tagLandId - 1) % 5;
            if (currIndex != 3 && currIndex != 4)
            {
                talkBg.transform.localRotation = new Quaternion(0, 180f, 0, 0);
                landItem.transform.localPosition += new Vector3(144, 80, 0);
                landEffect.transform.localPosition = new Vector3(-144, -80, 0);
            }
            else
            {
                talkBg.transform.localRotation = new Quaternion(0, 0, 0, 0);
                landItem.transform.localPosition += new Vector3(-144, 80, 0);
                landEffect.transform.localPosition = new Vector3(144, -80, 0);
            }
        }
    }

    void OnSceneReady(IEvent obj)
    {
        // Acts only when the ready scene is 45004. Both cameras render layer 0 only, and the zoom
        // camera starts disabled.
        if (sceneModel != null && sceneModel.sceneReady && sceneModel.sceneId == 45004)
        {
            GameObject go = GameObject.Find("45004(Clone)");
            sceneCamera = GameObject.Find("landCamera").GetComponent<Camera>();
            sceneCamera.cullingMask = 1;

            bigLandCamera = GameObject.Find("bigLandCamera").GetComponent<Camera>();
            bigLandCamera.cullingMask = 1;
            bigLandCamera.enabled = false;

            // UIViewport keeps the scene camera's view inside the area between the two anchors.
            UIViewport viewPort = sceneCamera.gameObject.AddComponent<UIViewport>();
            viewPort.sourceCamera = GameUITools.camera;
            viewPort.topLeft = anchorTopLeft.transform;
            viewPort.bottomRight = anchorBottomRight.transform;

            //move camera
            UIDraggableCamera dragCamera = sceneCamera.gameObject.AddComponent<UIDraggableCamera>();
            dragCamera.rootForBounds = moveContainer.transform;
            dragCamera.scale.x = 0.08f;
            dragCamera.scale.y = 0;
            dragCamera.momentumAmount = 0f;
            UIDragCamera dcamera = moveContainer.GetComponent<UIDragCamera>();
            dcamera.draggableCamera = dragCamera;

            land3Ds = new List<GameObject>();
            // The list position fixes the land id: index i holds island_min_(i + 1), and the click
            // handlers add 1 back.
            for (int i = 0; i < 15; i++)
            {
                GameObject land3D = GameObject.Find("island_min_" + (i + 1));
                land3Ds.Add(land3D);
            }
            // Both calls returned early before the cameras existed, so they are repeated now that
            // setup is done.
            UpdateLandInfo();
            ShowLand(isShowLand);
            this.CheckGuideState();
        }
    }
    /// <summary>
    /// 小岛出海是否是点中当前对象
    /// </summary>
    private void IsHitLand(bool click)
    {
        if (sceneCamera == null) { return; }
        Ray ray = sceneCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Layer mask 1 means only layer 0 is tested, up to 100 units from the camera.
        int lyerMask = 1;

        bool isHit = Physics.Raycast(ray, out hit, 100, lyerMask);
        if (isHit)
        {
            hitLand = hit.transform.gameObject;
        }
        else
        {
            hitLand = null;
        }
    }
    void OnClickMoveContainer(GameObject go)
    {
        if (hitLand != null && !isShowLand)
        {
            // The land id is the hit island's position in land3Ds plus 1.
            model.currLandId = land3Ds.IndexOf(hitLand.transform.gameObject) + 1;
            ShowLand(true);
        }
    }
    void OnPressMoveContainer(GameObject go, bool state)
    {
        if (sceneCamera == null) { return; }
        CheckGuideOnClose();
        Vector3 v = sceneCamera.transform.localPosition;
        if (state)
        {
            cameraOldV = v;
        }
        else
        {
            // On release, the drag direction picks the next stop relative to the stop under the
            // starting position. For example, starting at x = 104 gives index 1; a drag of at
            // least 5 units with positive x goes to index 2, and a shorter move snaps back to 1.
            // The 5-unit threshold uses the full vector length, but only the x change decides the
            // direction.
            float spaceX = (cameraMaxX - cameraMinX) / (landNum - 1f);
            int index = (int)(cameraOldV.x / spaceX);
            if ((v - cameraOldV).magnitude >= 5)
            {
                if ((v.x - cameraOldV.x) > 0)
                {
                    index++;
                }
                else
                {
                    index--;
                }
            }
            ChangeMinLand(index);
        }
    }

    void ChangeMinLand(int index)
    {
        float x = 0;
        // Out-of-range indices are clamped. For example, index 3 gives x = 304, which clamps to
        // 204 and index 2; index -1 gives -96, which clamps to 4 and index 0. The clamped index is
        // saved in currMinLand for the arrow buttons.
        float spaceX = (cameraMaxX - cameraMinX) / (landNum - 1f);
        x = 4 + index * spaceX;
        if (x >= cameraMaxX)
        {
            x = cameraMaxX;
            index = landNum - 1;
        }
        if (x <= cameraMinX)
        {
            x = cameraMinX;
            index = 0;
        }

        Vector3 v = sceneCamera.transform.localPosition;
        TweenPosition.Begin(sceneCamera.gameObject, 0.1f, new Vector3(x, v.y, v.z));
        currMinLand = index;
    }

    /// <summary>
    /// 插入新手指引
    /// </summary>
    public GameObject GetElement(string key)
    {
        GameObject target = null;
        if (key == "talkBg")
        {
            target = talkBg.gameObject;
        }
        else if (key == "box")
        {
            target = boxStateEffect.gameObject;
        }
        else
        {
            if (key == "landGuideContainer")
            {
                this.ShowGuideEffect();
                key = "guideEffect";
            }
            target = Find(key);
        }
        return target;
    }
    /// <summary>
    /// 插入新手指引
    /// </summary>
    public bool Showing()
    {
        return isShowing;
    }
    /// <summary>
    /// 检测新手教程
    /// </summary>
    public void CheckGuideOnClose()
    {
        // Both guide notifications do nothing before the guide model is injected.
        if (guideModel != null)
        {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE));
        }
    }
    /// <summary>
    /// 检测新手教程
    /// </summary>
    public void CheckGuideState()
    {
        if (guideModel != null)
        {
            // The panel name passed here matches the name used in RegisterGuidePanel.
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "PirateBattleMainPanel"));
        }
    }
    public void RegisterGuidePanel()
    {
        // Called from Awake, so the guide manager can find this panel before any models are
        // injected.
        Battle.Singleton<GuideManager>.inst.SetGuidePanelByType("PirateBattleMainPanel", this);
    }
}
