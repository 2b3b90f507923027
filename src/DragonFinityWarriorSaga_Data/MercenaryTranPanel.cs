/*
 * Lets the player pick an escort type and start an escort. On the first show, Init finds the
 * controls and adds a resource bar and a selection effect. Each show then renders one model card
 * per entry in MercenaryConst.TYPES, greys out and disables cards above the team level, preselects
 * the highest unlocked type and lists the current battle heroes. The chosen type is held in option
 * and sent with EVENT_REQUEST_START_TRAN when go is pressed. On hide, the panel restores model
 * shaders, destroys the model displays and the effect, removes the resource listeners, resets
 * option and dispatches EVENT_MERCENARY_PANEL_CLOSE.
 */
using System.Collections;
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

public class MercenaryTranPanel : PopContainer, IGuideView
{
    public const string EVENT_MERCENARY_PANEL_CLOSE = "eventMercenaryPanelClose";

    public const string EVENT_REQUEST_START_TRAN = "eventRequestStartTran";

    private UIButton btnBack;

    private UIButton btnAdjust;

    private UILabel txtTimes;

    private ResBar resBar;

    private GameObject heroBar;

    private MercenaryModel model;

    private MyUserInfo myUserInfo;

    private HeroModel heroModel;

    private InstanceModel instanceModel;

    private bool isInit;

    private GuideModel guideModel;

    /// <summary>
    /// Models handed to ShowItem's display callbacks; the hide branch pops them to reset their
    /// shaders.
    /// </summary>
    private BetterList<GameObject> modelObjs;

    private GameObject selectItem;

    /// <summary>
    /// Every card texture that was given a model, so each display can be destroyed on hide.
    /// </summary>
    private BetterList<UITexture> modelTexs;

    private UIEffectDisplay effectOption;

    private UILabel txtCost;

    /// <summary>
    /// The selected escort type, or 0 when none is selected; Select does nothing when asked for the
    /// type already held.
    /// </summary>
    private int option;

    /// <summary>
    /// Guarded by isInit. base.Start() is called here because this class's Start override is empty,
    /// so the container setup happens only through Init.
    /// </summary>
    private void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        base.Start();
        modelObjs = new BetterList<GameObject>();
        modelTexs = new BetterList<UITexture>();
        btnBack = Find<UIButton>("btn_back");
        btnAdjust = Find<UIButton>("btn_adjust");
        txtTimes = Find<UILabel>("txt_times");
        GameObject gameObject = Find("resBar");
        resBar = gameObject.AddComponent<ResBar>();
        resBar.Install();
        heroBar = FindChild("hero");
        txtCost = FindChild<UILabel>("txt_cost");
        effectOption = FindChild("tex_select").AddComponent<UIEffectDisplay>();
        effectOption.targetTexture = effectOption.GetComponent<UITexture>();
        UIEventListener.Get(btnBack.gameObject).onClick = OnClick;
        UIEventListener.Get(btnAdjust.gameObject).onClick = OnClick;
        UIEventListener.Get(FindChild("btn_go")).onClick = OnClick;
        RegisterGuidePanel();
    }

    protected override void ToShow()
    {
        base.ToShow();
        if (!isShowing)
        {
            CheckGuideOnClose();
        }
        if (isShowing)
        {
            Init();
            txtTimes.text = "今日剩余押运次数[ff5400]" + model.tranTimes + "[-]/" + 2 + "，剩余掠夺次数[ff5400]" + model.robTimes + "[-]/" + model.maxRobTimes;
            ShowItem();
            Select(GetMaxLevelType());
            ShowHero();
            resBar.ShowInfo();
            resBar.AddListeners();
            CheckGuideState();
        }
        else
        {
            // Reset to 0 so the next show's Select(GetMaxLevelType()) is not skipped by its
            // same-type check.
            option = 0;
            // Each popped model gets the plain unlit shader back, undoing the grayscale set on
            // locked cards.
            while (modelObjs.size > 0)
            {
                GameObject go = modelObjs.Pop();
                ChangeShaders(go, Shader.Find("Mobile/Unlit (Supports Lightmap)"));
            }
            while (modelTexs.size > 0)
            {
                Battle.Singleton<UIModelDisplay>.inst.Destroy(modelTexs.Pop());
            }
            effectOption.DestroyEffect();
            resBar.RemoveListeners();
            DispatchEvent(new CustomEvent(EVENT_MERCENARY_PANEL_CLOSE));
        }
    }

    /// <summary>
    /// Each card is found by the name item_&lt;type&gt;. Row 0 of show_arg is the display position
    /// and row 1 is the rotation. The model callback records the object, then applies the unlit
    /// shader if the team level reaches open_lv and grayscale otherwise. Handlers are assigned with
    /// =, so repeating this on every show replaces them rather than stacking them. The time uses
    /// integer division: a cost_time of 1800 shows 30 minutes and 90 shows 1.
    /// </summary>
    private void ShowItem()
    {
        for (int i = 0, count = MercenaryConst.TYPES.Length; i < count; i++)
        {
            int num = MercenaryConst.TYPES[i];
            MercenaryTemplate mt = model.GetMercenaryTemplate(num);
            GameObject go = GameUITools.FindChild(gameObject, "item_" + MercenaryConst.TYPES[i]);
            UIEventListener.Get(go).onClick = OnItemClick;
            string[,] array = TemplateUtil.ParseFieldTo2DArray(mt.show_arg);
            Vector3 showPosition = new Vector3(float.Parse(array[0, 0]), float.Parse(array[0, 1]), float.Parse(array[0, 2]));
            Vector3 rotation = new Vector3(float.Parse(array[1, 0]), float.Parse(array[1, 1]), float.Parse(array[1, 2]));
            UITexture texture = GameUITools.FindChild<UITexture>(go, "model");
            modelTexs.Add(texture);
            Battle.Singleton<UIModelDisplay>.inst.Show(texture, mt.model_id, showPosition, rotation, "CommonState.idle", delegate(GameObject modelObj)
            {
                modelObjs.Add(modelObj);
                ChangeShaders(modelObj, (myUserInfo.teamLevel >= mt.open_lv) ? Shader.Find("Mobile/Unlit (Supports Lightmap)") : ShaderConst.Find("WarHero/Unlit/GrayScaleUnlit"));
            });
            UIEventListener.Get(GameUITools.FindChild(go, "btn_intro")).onPress = OnBtnPress;
            GameObject intro = GameUITools.FindChild(go, "intro");
            GameUITools.FindChild<UILabel>(intro, "txt_time").text = "押运时间：" + mt.cost_time / 60 + "分钟";
            GameUITools.FindChild<UILabel>(intro, "txt_cost").text = "体力：" + mt.vigour;
            GameUITools.FindChild<UILabel>(intro, "txt_award").text = "预期收益：" + CalcExpectAward(mt) + "金币";
            SetItemEnabled(go, myUserInfo.teamLevel >= mt.open_lv);
        }
    }

    /// <summary>
    /// The type comes from the last character of the name, so item_3 gives 3, and names must end in
    /// a one-digit type. Disabling tints every sprite black, turns off the button's collider and
    /// greys the name. Enabling restores white sprites and the type's name color.
    /// </summary>
    private void SetItemEnabled(GameObject go, bool enabled)
    {
        int type = int.Parse(go.name.Substring(go.name.Length - 1));
        UISprite[] componentsInChildren = go.GetComponentsInChildren<UISprite>();
        foreach (UISprite uISprite in componentsInChildren)
        {
            uISprite.color = (enabled ? Color.white : Color.black);
        }
        go.GetComponentInChildren<UIButton>().collider.enabled = enabled;
        GameUITools.FindChild<UILabel>(go, "txt_name").color = (enabled ? GetNameColor(type) : Color.gray);
    }

    /// <summary>
    /// Shaders are compared by name and replaced only where they differ.
    /// </summary>
    private void ChangeShaders(GameObject obj, Shader shader)
    {
        SkinnedMeshRenderer[] componentsInChildren = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer skinnedMeshRenderer in componentsInChildren)
        {
            if (skinnedMeshRenderer.material.shader.name != shader.name)
            {
                skinnedMeshRenderer.material.shader = shader;
            }
        }
    }

    /// <summary>
    /// The effect is placed 2 to the left of and 30 above the card: a card at (100, 50) puts it at
    /// (98, 80). The cost label shows that type's vigour.
    /// </summary>
    private void Select(int type)
    {
        if (option == type)
        {
            return;
        }
        option = type;
        GameObject gameObject = FindChild("item_" + type);
        effectOption.PlayEffect(GetSelectEffectId(type), new Vector3(0f, 0f, 0.7f));
        effectOption.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - 2f, gameObject.transform.localPosition.y + 30f);
        int vigour = model.GetMercenaryTemplate(type).vigour;
        txtCost.text = "消耗：" + vigour;
    }

    /// <summary>
    /// Types 1 to 3 each get their own effect id; any other type falls through to the last one.
    /// </summary>
    private int GetSelectEffectId(int type)
    {
        if (type == 1)
        {
            return 16510;
        }
        if (type == 2)
        {
            return 16511;
        }
        if (type == 3)
        {
            return 16512;
        }
        return 16509;
    }

    /// <summary>
    /// Uses the same mapping shape as GetSelectEffectId: types 1 to 3 get their own color and any
    /// other type gets the final one.
    /// </summary>
    private Color GetNameColor(int type)
    {
        if (type == 1)
        {
            return new Color(0.58f, 0.89f, 0.3f);
        }
        if (type == 2)
        {
            return new Color(0.32f, 0.77f, 0.92f);
        }
        if (type == 3)
        {
            return new Color(0.9f, 0.24f, 0.82f);
        }
        return new Color(0.96f, 0.89f, 0.08f);
    }

    /// <summary>
    /// The intro sibling under the button's parent shows while the button is held and hides on
    /// release.
    /// </summary>
    private void OnBtnPress(GameObject target, bool isPressed)
    {
        GameObject gameObject = GameUITools.FindChild(target.transform.parent.gameObject, "intro");
        gameObject.SetActive(isPressed);
    }

    /// <summary>
    /// Scans TYPES from last to first and returns the first unlocked type. With open levels 14, 20,
    /// 30, 40 in that order and team level 25, it skips the 40 and 30 entries and returns the type
    /// that opens at 20. If none is unlocked it still returns TYPES[0], so a locked card can end up
    /// preselected.
    /// </summary>
    private int GetMaxLevelType()
    {
        for (int num = MercenaryConst.TYPES.Length - 1; num >= 0; num--)
        {
            MercenaryTemplate mercenaryTemplate = model.GetMercenaryTemplate(MercenaryConst.TYPES[num]);
            if (myUserInfo.teamLevel >= mercenaryTemplate.open_lv)
            {
                return mercenaryTemplate.type;
            }
        }
        return MercenaryConst.TYPES[0];
    }

    /// <summary>
    /// With key_a 1000, key_b 50 and team level 20, the expected gold is 1000 + 20 * 50 = 2000.
    /// </summary>
    private int CalcExpectAward(MercenaryTemplate mt)
    {
        return mt.key_a + (int)myUserInfo.teamLevel * mt.key_b;
    }

    /// <summary>
    /// Sets the shared hero model's troopType to 2 before reading its battle hero list, and the
    /// value stays set afterward. Items are copied one by one because a List&lt;HeroInfo&gt; cannot
    /// be passed where a List&lt;BaseHeroInfo&gt; is expected.
    /// </summary>
    public void ShowHero()
    {
        heroModel.troopType = 2;
        List<HeroInfo> battleHeroInfoList = heroModel.GetBattleHeroInfoList();
        List<BaseHeroInfo> list = new List<BaseHeroInfo>();
        for (int i = 0; i < battleHeroInfoList.Count; i++)
        {
            list.Add(battleHeroInfoList[i]);
        }
        HeroHelper.ShowHero(heroBar, 5, list);
    }

    private void OnClick(GameObject target)
    {
        switch (target.name)
        {
            case "btn_back":
                Show(false);
                break;
            case "btn_adjust":
                // Heroes are marked alive before the troop editor opens with troop type 2, the
                // same type ShowHero sets.
                heroModel.SetAllHeroAlive();
                instanceModel.OpenHeroTroopPanel(2, 0);
                break;
            case "btn_go":
                // The static alert callback is set before the start request goes out, so an alert
                // raised in response runs the guide check once its tween ends. The null check
                // covers a missing guide model.
                AlertContainer.tweenCallBack = delegate
                {
                    if (guideModel != null)
                    {
                        guideModel.CheckAlertGuide();
                    }
                };
                DispatchEvent(new CustomEvent(EVENT_REQUEST_START_TRAN, option));
                break;
        }
    }

    private void OnItemClick(GameObject target)
    {
        // Uses the same last-character rule as SetItemEnabled. A locked type only shows a message
        // naming the required level.
        int num = int.Parse(target.name.Substring(target.name.Length - 1));
        MercenaryTemplate mercenaryTemplate = model.GetMercenaryTemplate(num);
        if (myUserInfo.teamLevel < mercenaryTemplate.open_lv)
        {
            GameUITools.ShowMsg("战队等级达到" + mercenaryTemplate.open_lv + "开启");
            return;
        }
        Select(num);
        CheckGuideState();
    }

    private IEnumerator DelayGuide(float delay)
    {
        yield return new WaitForSeconds(delay);
        guideModel.CheckAlertGuide();
    }

    /// <summary>
    /// Left empty so the base setup does not run when Unity starts the component; Init calls
    /// base.Start() instead.
    /// </summary>
    public override void Start()
    {
    }

    /// <summary>
    /// Indices follow OtherModelId: mercenary, user, hero, instance, guide.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI)
    {
        model = modelsI[0] as MercenaryModel;
        myUserInfo = (modelsI[1] as UserModel).myUserInfo;
        heroModel = modelsI[2] as HeroModel;
        instanceModel = modelsI[3] as InstanceModel;
        guideModel = modelsI[4] as GuideModel;
    }

    public override int[] OtherModelId
    {
        get
        {
            int[] result = new int[]
            {
                (int)EnumModel.Id.mercenary,
                (int)EnumModel.Id.user,
                (int)EnumModel.Id.hero,
                (int)EnumModel.Id.instance,
                (int)EnumModel.Id.guide
            };
            return result;
        }
    }

    public GameObject GetElement(string key)
    {
        GameObject result = null;
        result = Find(key);
        return result;
    }

    public bool Showing()
    {
        return isShowing;
    }

    public void CheckGuideOnClose()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE));
    }

    public void CheckGuideState()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "MercenaryTranPanel"));
    }

    public void RegisterGuidePanel()
    {
        Battle.Singleton<GuideManager>.inst.SetGuidePanelByType("MercenaryTranPanel", this);
    }
}
