/*
 * Shows one hero template in a pop-up with three tabs (info, skills, equipment) and two 3D model
 * previews that play a random action when clicked. ClickType is the hub: it hides all three tab
 * panels, marks the chosen tab button, fills that tab, then refreshes the header icon, quality
 * frame, name and ownership widgets. It runs when the hero model is injected and, once the gather
 * model is injected, whenever heroTemplate is assigned. Dragging the panel steps through the
 * five-star templates, keeping the open tab and reloading both models. Each tab reads the player's
 * owned HeroInfo when there is one and otherwise falls back to the template's own skill list.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroGatherHeroInfoPanel : PopContainer
{
    /// <summary>
    /// Read only as a gate in the heroTemplate setter: until this model is injected, assigning a
    /// template does not redraw the panel.
    /// </summary>
    private HeroGatherModel heroGatherModel;
    private HeroModel heroModel;
    UIButton btnClose;
    UIButton btnHero;
    UIButton btnSkill;
    UIButton btnEquip;
    UILabel labHeroName;
    //英雄面板
    private UIWidget infoPanel;
    UILabel labType;
    UILabel labName;
    UILabel heroInfoName;
    UILabel labHeroInfo;
    List<UIGrid> attributeGrids;//属性栏
    UISprite stateNeverOwnIcon;
    UISprite stateOwnIcon;
    UIButton btnGetHero;
    //技能面板
    UIGrid skillGrid;
    UIWidget skillPanel;
    UILabel labSkillInfo;
    UIGrid gridSkillPanel;
    private UIWidget equipPanel;

    private UISprite heroIcon;//头像。
    private UISprite heroIconFrame;//英雄框
    private UITexture modelTexture;//模型显示区。
    private UISprite iconCategory;//属性标示
    private UILabel skillNameLabel;
    private UILabel skillDescLabel;
    UITexture skillLisTexture;
    UIGrid ItemGrid;
    HeroGatherEquipItem Equip_item;
    //选择标示
    UISprite selected1;
    UISprite selected2;
    UISprite selected3;
    UISprite selected4;
    //模块2
    private UISprite iconCategory_skill;
    private UILabel heroInfoName_skill;

    PanelDragController dragController;
    private GameObject skillModelGo;
    private GameObject infoModelGo;
    private Animator animator;

    // 为英雄面板显示随机动作
    private int[] actionTypes = { 1, 3, 100, 101, 102, 103, 104 };

    public HeroGatherHeroInfoPanel()
    {

    }

    private HeroTemplate _heroTemplate;

    /// <summary>
    /// Setting this redraws the panel on the info tab (type 0) whenever the gather model is
    /// present, so callers that want a different tab must call ClickType again afterwards, as
    /// SwitchHero does.
    /// </summary>
    public HeroTemplate heroTemplate
    {
        get { return _heroTemplate; }
        set
        {
            _heroTemplate = value;
            if (heroGatherModel != null)
            {
                ClickType(0);
            }
        }
    }

    void Awake()
    {
        btnClose = Find<UIButton>("close");
        btnHero = Find<UIButton>("btnHero");
        btnSkill = Find<UIButton>("btnSkill");
        btnEquip = Find<UIButton>("btnEquip");
        heroIcon = Find<UISprite>("hero_icon");
        heroIconFrame = Find<UISprite>("hero_icon_frame");
        labHeroName = Find<UILabel>("heroName");
        heroInfoName = Find<UILabel>("heroInfoName");
        infoPanel = Find<UIWidget>("infoPanel");

        labType = Find<UILabel>("type");
        labName = Find<UILabel>("name");
        // Three grids, one per attribute row; ShowInfoPanel indexes them 0 to 2 against the first
        // three rows of the template's attribute field.
        attributeGrids = Find<UIGrid>(new string[] { "Grid1", "Grid2", "Grid3" });
        labHeroInfo = Find<UILabel>("infoLab");
        stateNeverOwnIcon = Find<UISprite>("stateNeverOwnIcon");
        stateOwnIcon = Find<UISprite>("stateOwnIcon");
        btnGetHero = Find<UIButton>("getHero");
        skillPanel = Find<UIWidget>("skillPanel");
        labSkillInfo = Find<UILabel>("skillInfo");
        gridSkillPanel = Find<UIGrid>("gridSkillPanel");
        equipPanel = Find<UIWidget>("equipPanel");
        skillGrid = Find<UIGrid>("skill_grid");
        modelTexture = Find<UITexture>("model_texture");
        iconCategory = Find<UISprite>("iconCategory");
        skillNameLabel = Find<UILabel>("SkillNameBig");
        skillDescLabel = Find<UILabel>("skillInfo");
        skillLisTexture = Find<UITexture>("bg_play");
        iconCategory_skill = Find<UISprite>("iconCategory_skill");
        heroInfoName_skill = Find<UILabel>("heroInfoName_skill");
        ItemGrid = Find<UIGrid>("ItemGrid");
        Equip_item = Find<HeroGatherEquipItem>("Equip_item");
        selected1 = Find<UISprite>("selected_1");
        selected2 = Find<UISprite>("selected_2");
        selected3 = Find<UISprite>("selected_3");
        selected4 = Find<UISprite>("selected_4");

        // Clicking either model texture plays a random action on the model instance stored by the
        // matching load callback.
        UIEventListener.Get(skillLisTexture.gameObject).onClick = OnSkillModelClick;
        UIEventListener.Get(modelTexture.gameObject).onClick = OnInfoModelClick;
        UIEventListener.Get(btnClose.gameObject).onClick = OnClose;
        UIEventListener.Get(btnHero.gameObject).onClick = OnClickType;
        UIEventListener.Get(btnSkill.gameObject).onClick = OnClickType;
        UIEventListener.Get(btnEquip.gameObject).onClick = OnClickType;

        UIEventListener.Get(btnGetHero.gameObject).onClick = OnGetHero;

        InitDragController();
    }

    void OnInfoModelClick(GameObject go)
    {
        RandomAction(infoModelGo);
    }

    void OnSkillModelClick(GameObject go)
    {
        RandomAction(skillModelGo);
    }

    /// <summary>
    /// Picks one entry from actionTypes. Random.Range with int bounds excludes the upper bound, so
    /// every index from 0 to Length-1 can come up. If the animator's bool for that hash is false,
    /// action 100 is played instead. CrossFade with zero duration switches at once.
    /// </summary>
    void RandomAction(GameObject modelGo)
    {
        Animator animator = modelGo.GetComponent<Animator>();
        if (animator == null)
        {
            return;
        }
        int type = actionTypes[Random.Range(0, actionTypes.Length)];
        var state = Battle.CharacterActionType.TO_NAME_HASH(type);
        if (!animator.GetBool(state))
        {
            state = Battle.CharacterActionType.TO_NAME_HASH(100);
        }
        animator.CrossFade(state, 0, 0, 0);
    }

    /// <summary>
    /// Stores the instance loaded into the skill-tab texture so RandomAction can reach its
    /// Animator.
    /// </summary>
    void OnSkillModelLoaded(GameObject obj)
    {
        skillModelGo = obj;
    }

    /// <summary>
    /// Stores the instance loaded into the info-tab texture for RandomAction.
    /// </summary>
    void OnInfoModelLoaded(GameObject obj)
    {
        infoModelGo = obj;
    }

    void InitDragController()
    {
        // 英雄模型的拖拽。
        dragController = gameObject.AddMissingComponent<PanelDragController>();
        dragController.callBack = SwitchHero;
    }

    /// <summary>
    /// Cycles through InitHeroList with wraparound. dir &lt; 0 moves forward using modulo: with
    /// count 4 and index 3 it gives 4 % 4 = 0. Any other dir moves back: index 0 gives -1, which
    /// becomes 3. A template missing from the list (IndexOf -1) lands on 0 going forward or on
    /// count-1 going back. With a single template the index does not change, so nothing is redrawn.
    /// </summary>
    void SwitchHero(int dir)
    {
        List<HeroTemplate> templates = InitHeroList();
        int count = templates.Count;

        if (count == 0)
        {
            return;
        }
        int index = templates.IndexOf(heroTemplate);
        int indexNew = index;
        if (dir < 0)
        {
            indexNew++;
            indexNew %= count;
        }
        else
        {
            indexNew--;
            indexNew = indexNew < 0 ? count - 1 : indexNew;
        }
        if (indexNew != index)
        {
            // The tab is saved first because the heroTemplate setter resets the panel to tab 0;
            // ClickType(type) then restores the open tab.
            int type = currType;
            heroTemplate = templates[indexNew];
            ClickType(type);
            UpdateModel();
        }
    }

    /// <summary>
    /// Rebuilt on every drag from the hero model's template map, keeping only star_level 5. The
    /// order follows the dictionary's enumeration, which sets the drag sequence.
    /// </summary>
    private List<HeroTemplate> InitHeroList()
    {
        List<HeroTemplate> templates = new List<HeroTemplate>();
        Dictionary<string, object> dic = heroModel.GetHeroTemplateMap();
        foreach (KeyValuePair<string, object> kvp in dic)
        {
            HeroTemplate temp = (HeroTemplate)kvp.Value;
            if (temp.star_level == 5)
            {
                templates.Add(temp);
            }
        }
        return templates;
    }

    void OnGetHero(GameObject go)
    {
        heroModel.OpenGainPanel(heroTemplate.template_id);
    }

    /// <summary>
    /// Any sender other than the hero and skill buttons is treated as the equipment button.
    /// </summary>
    void OnClickType(GameObject go)
    {
        if (go == btnHero.gameObject)
        {
            ClickType(0);
        }
        else if (go == btnSkill.gameObject)
        {
            ClickType(1);
        }
        else
        {
            ClickType(2);
        }
    }

    private int currType;

    /// <summary>
    /// type 0 is info, 1 is skills, and any other value is equipment. The active tab's button is
    /// disabled and forced to Pressed so it reads as selected and cannot be clicked again. The
    /// other two are re-enabled and set to Normal.
    /// </summary>
    public void ClickType(int type)
    {
        currType = type;
        infoPanel.gameObject.SetActive(false);
        skillPanel.gameObject.SetActive(false);
        equipPanel.gameObject.SetActive(false);
        if (type == 0)
        {
            this.btnHero.isEnabled = false;
            this.btnHero.state = UIButtonColor.State.Pressed;
            this.btnSkill.isEnabled = true;
            this.btnSkill.state = UIButtonColor.State.Normal;
            this.btnEquip.isEnabled = true;
            this.btnEquip.state = UIButtonColor.State.Normal;
            ShowInfoPanel();
        }
        else if (type == 1)
        {
            this.btnHero.isEnabled = true;
            this.btnHero.state = UIButtonColor.State.Normal;
            this.btnSkill.isEnabled = false;
            this.btnSkill.state = UIButtonColor.State.Pressed;
            this.btnEquip.isEnabled = true;
            this.btnEquip.state = UIButtonColor.State.Normal;
            ShowSkillPanel();
        }
        else
        {
            this.btnHero.isEnabled = true;
            this.btnHero.state = UIButtonColor.State.Normal;
            this.btnSkill.isEnabled = true;
            this.btnSkill.state = UIButtonColor.State.Normal;
            this.btnEquip.isEnabled = false;
            this.btnEquip.state = UIButtonColor.State.Pressed;
            ShowEquipPanel();
        }
        // Header widgets are refreshed on every tab switch. They read _heroTemplate and heroModel,
        // so both must be assigned before ClickType runs.
        IconUtils.LoadIcon(heroIcon, _heroTemplate.icon);
        var heroInfo = GetHeroInfo(_heroTemplate);
        // An unowned hero falls back to quality 1, so the frame key becomes "quality_rect_1".
        int quality = heroInfo != null ? heroInfo.qualityLv : 1;
        heroIconFrame.spriteName = ResConst.COMMON_NAME_DIC["quality_rect_" + quality];
        this.labHeroName.text = heroTemplate.name;

        // Owned heroes show the owned marker. Unowned ones show the other marker and the button
        // that opens the hero model's gain panel.
        bool hasHeroTemplate = HasHeroTemplate(heroTemplate);
        this.btnGetHero.gameObject.SetActive(!hasHeroTemplate);
        this.stateOwnIcon.gameObject.SetActive(hasHeroTemplate);
        this.stateNeverOwnIcon.gameObject.SetActive(!hasHeroTemplate);
    }

    /// <summary>
    /// Linear scan of the owned heroes; returns the first whose template id matches, or null when
    /// none does.
    /// </summary>
    private HeroInfo GetHeroInfo(HeroTemplate heroTemplate)
    {
        Dictionary<long, HeroInfo> dic = heroModel.heroInfoMap;
        foreach (var item in dic.Values)
        {
            if (item.heroTemplate.template_id == heroTemplate.template_id)
            {
                return item;
            }
        }
        return null;
    }
    private void ShowInfoPanel()
    {
        infoPanel.gameObject.SetActive(true);
        heroInfoName.text = _heroTemplate.name + string.Empty;
        string[] type = { "坦克", "输出", "辅助" };
        // ability_category is used as a 1-based index into a three-entry label array, so only
        // values 1 to 3 are in range.
        labType.text = "定位：[ffffff]" + type[heroTemplate.ability_category - 1] + "[-]";
        labHeroInfo.text = heroTemplate.introduction;

        // 设置技能列表 
        HeroInfo tempHero = heroModel.GetHeroInfoByTemplateId(heroTemplate.template_id);
        // SKILL_TYPE entries equal to 0 are skipped. Slot objects are named one below the loop
        // index, so i = 1 fills "skillItem_0".
        for (int i = 0; i < HeroConst.SKILL_TYPE.Length; i++)
        {
            int type1 = HeroConst.SKILL_TYPE[i];
            if (type1 == 0)
            {
                continue;
            }
            // Owned heroes show their own skill info for slot i. Otherwise the template's
            // skill_list is parsed into rows, and row i, column 1 is read as the skill id.
            if (tempHero != null)
            {
                HeroSkillInfo heroSkillInfo = tempHero.GetSkillInfo(i);
                GameObject skill = Find("skillItem_" + (i - 1));
                UISprite skillIcon = GameUITools.FindChild<UISprite>(skill, "skillIcon");
                UISprite skillQuality = GameUITools.FindChild<UISprite>(skill, "skillQuality");
                skillQuality.spriteName = ResConst.COMMON_NAME_DIC["color_" + heroSkillInfo.type];
                IconUtils.LoadIcon(skillIcon, heroSkillInfo.icon);
                skill.SetActive(true);
            }
            else
            {
                HeroTemplate template = heroModel.GetHeroTemplate(heroTemplate.template_id);
                GameObject skill = Find("skillItem_" + (i - 1));
                UISprite skillIcon = GameUITools.FindChild<UISprite>(skill, "skillIcon");
                Battle.SkillInfo heroSkillInfo = heroModel.GetSkillInfoBySkillId(int.Parse(TemplateUtil.ParseFieldTo2DList(template.skill_list)[i][1]));
                UISprite skillQuality = GameUITools.FindChild<UISprite>(skill, "skillQuality");
                skillQuality.spriteName = ResConst.COMMON_NAME_DIC["color_" + heroSkillInfo.type];
                skillQuality.spriteName = ResConst.COMMON_NAME_DIC["color_" + heroSkillInfo.type];
                IconUtils.LoadIcon(skillIcon, heroSkillInfo.icon);
                skill.SetActive(true);
            }
        }
        // Repositions after the skill items are activated so the grid lays out only the visible
        // items.
        skillGrid.Reposition();

        string[,] attribute = TemplateUtil.ParseFieldTo2DArray(heroTemplate.attribute);
        int attributeNum = attribute.GetLength(0);
        for (int i = 0; i < 3; i++)
        {
            // Column 2 of each attribute row is divided by 5 with integer truncation to get the
            // number of grid children. For example, "23" gives 4 and "4" gives 0.
            int num = int.Parse(attribute[i, 2]) / 5;
            UIGrid grid = attributeGrids[i];

            GameUITools.GridChildNum(grid, num);
        }
        //属性标识。
        string s = GetIconCategoryStr(heroTemplate.category);
        iconCategory.spriteName = HeroHelper.GetCategoryIconName(heroTemplate.category);
    }

    /// <summary>
    /// Maps category 1, 2 or 3 to a sprite name; any other value keeps the first name as the
    /// default.
    /// </summary>
    private string GetIconCategoryStr(int category)
    {
        string s = "icon_shuxingli";
        switch (category)
        {
            case 1:
                s = "icon_shuxingli";
                break;
            case 2:
                s = "icon_shuxingmin";
                break;
            case 3:
                s = "icon_shuxingzhi";
                break;
        }
        return s;
    }

    /// <summary>
    /// Same scan as GetHeroInfo, but it only reports whether any owned hero shares the template id.
    /// </summary>
    private bool HasHeroTemplate(HeroTemplate heroTemplate)
    {
        Dictionary<long, HeroInfo> dic = heroModel.heroInfoMap;
        foreach (var item in dic.Values)
        {
            if (item.heroTemplate.template_id == heroTemplate.template_id)
            {
                return true;
            }
        }
        return false;
    }
    private void ShowSkillPanel()
    {
        skillPanel.gameObject.SetActive(true);
        var heroInfo = heroModel.GetHeroInfoByTemplateId(heroTemplate.template_id);
        string s = GetIconCategoryStr(heroTemplate.category);
        iconCategory_skill.spriteName = HeroHelper.GetCategoryIconName(heroTemplate.category);
        heroInfoName_skill.text = _heroTemplate.name + string.Empty;

        // Selection resets to the first skill marker, matching the i == 1 branch below that fills
        // the large name and description labels.
        selected1.gameObject.SetActive(true);
        selected2.gameObject.SetActive(false);
        selected3.gameObject.SetActive(false);
        selected4.gameObject.SetActive(false);

        for (int i = 0; i < HeroConst.SKILL_TYPE.Length; i++)
        {
            int type1 = HeroConst.SKILL_TYPE[i];
            if (type1 == 0)
            {
                continue;
            }
            // Owned heroes pass their HeroInfo to each skill_i widget. Otherwise the widget gets
            // the template and a skill looked up from the template's skill_list row i, column 1.
            // OnClickSkill later branches on which of these the widget holds.
            if (heroInfo != null)
            {
                HeroSkillInfo heroSkillInfo = heroInfo.GetSkillInfo(i);

                HeroGatherSkill skill = Find<HeroGatherSkill>("skill_" + i);
                skill.HeroInfo = heroInfo;
                skill.UpdateShow(heroSkillInfo);
                UIEventListener.Get(skill.gameObject).onClick = OnClickSkill;

                if (i == 1)
                {
                    skillNameLabel.text = heroSkillInfo.name;
                    skillDescLabel.text = heroSkillInfo.description;
                }
            }
            else
            {
                HeroTemplate template = heroModel.GetHeroTemplate(heroTemplate.template_id);
                Battle.SkillInfo heroSkillInfo = heroModel.GetSkillInfoBySkillId(int.Parse(TemplateUtil.ParseFieldTo2DList(template.skill_list)[i][1]));

                HeroGatherSkill skill = Find<HeroGatherSkill>("skill_" + i);
                skill.heroTemplate = template;
                skill.UpdateShow(heroSkillInfo);
                UIEventListener.Get(skill.gameObject).onClick = OnClickSkill;

                if (i == 1)
                {
                    skillNameLabel.text = heroSkillInfo.name;
                    skillDescLabel.text = heroSkillInfo.description;
                }
            }
        }
    }

    /// <summary>
    /// Clears previous clones, then builds ten copies of the Equip_item template, one per slot
    /// index 1 to 10 for the current template id.
    /// </summary>
    void ShowEquipPanel()
    {
        equipPanel.gameObject.SetActive(true);
        GameUITools.ClearChild(ItemGrid.gameObject);
        for (int i = 1; i <= 10; i++)
        {
            HeroGatherEquipItem equip_item = GameUITools.AddNewChild<HeroGatherEquipItem>(ItemGrid.gameObject, Equip_item.gameObject);
            equip_item.UpdateEquipItem(heroTemplate.template_id, i);
        }
        // repositionNow asks the grid to lay out the new children on its next update rather than
        // immediately.
        ItemGrid.repositionNow = true;
    }

    /// <summary>
    /// 每次界面显示 更新英雄信息。
    /// </summary>
    protected override void ToShow()
    {
        // Set before base.ToShow. When the panel ends up showing, both models are reloaded;
        // otherwise both model displays are released.
        isShowCoverPanel = true;
        base.ToShow();
        if (isShowing)
        {
            UpdateModel();
        }
        else
        {
            UIModelDisplay.inst.Destroy(modelTexture, null);
            UIModelDisplay.inst.Destroy(skillLisTexture, null);
        }
    }
    /// <summary>
    /// 动态加载模型。
    /// </summary>
    private void UpdateModel()
    {
        // show_arg row 0 holds the scale x, y, z and row 1 holds the position x, y, z, all parsed
        // as floats. For example, rows "1,1,1" and "0,-1,0" give scale (1,1,1) and position
        // (0,-1,0).
        string[,] mtr = TemplateUtil.ParseFieldTo2DArray(heroTemplate.show_arg);
        Vector3 scale = new Vector3(float.Parse(mtr[0, 0]), float.Parse(mtr[0, 1]), float.Parse(mtr[0, 2]));
        Vector3 pos = new Vector3(float.Parse(mtr[1, 0]), float.Parse(mtr[1, 1]), float.Parse(mtr[1, 2]));

        UIModelDisplay.inst.Show(modelTexture, heroTemplate.model, scale, pos, "CommonState.idle", OnInfoModelLoaded, false);

        string[,] mtr2 = TemplateUtil.ParseFieldTo2DArray(heroTemplate.show_arg);
        Vector3 scale2 = new Vector3(float.Parse(mtr2[0, 0]), float.Parse(mtr2[0, 1]), float.Parse(mtr2[0, 2]));
        Vector3 pos2 = new Vector3(float.Parse(mtr2[1, 0]), float.Parse(mtr2[1, 1]), float.Parse(mtr2[1, 2]));

        // The skill tab gets its own instance with the same scale and position; its load callback
        // stores it separately.
        UIModelDisplay.inst.Show(skillLisTexture, _heroTemplate.model, scale2, pos2, "CommonState.idle", OnSkillModelLoaded, false);
    }
    public override void Start()
    {
        base.Start();
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.heroGather; }
    }

    public override void InjectModel(Interface.Base.IModel modelI)
    {
        this.heroGatherModel = modelI as HeroGatherModel;
    }

    /// <summary>
    /// The single id here means modelsI[0] in InjectOtherModels is the hero model.
    /// </summary>
    public override int[] OtherModelId
    {
        get
        {
            return new int[] { (int)EnumModel.Id.hero };
        }
    }

    /// <summary>
    /// Registers for hero additions and draws the info tab for the first time, which needs
    /// heroTemplate already set.
    /// </summary>
    public override void InjectOtherModels(List<Interface.Base.IModel> modelsI)
    {
        heroModel = modelsI[0] as HeroModel;
        heroModel.AddEventListener("evnetAddHeroInfo", OnUpdateHeroInfo);
        ClickType(0);
    }

    /// <summary>
    /// The clicked object's name picks which of the four selection markers is shown. Names other
    /// than skill_1 to skill_4 leave the markers unchanged.
    /// </summary>
    private void OnClickSkill(GameObject go)
    {
        HeroGatherSkill skill = go.GetComponent<HeroGatherSkill>();

        switch (go.name)
        {
            case "skill_1":
                selected1.gameObject.SetActive(true);
                selected2.gameObject.SetActive(false);
                selected3.gameObject.SetActive(false);
                selected4.gameObject.SetActive(false);
                break;
            case "skill_2":
                selected1.gameObject.SetActive(false);
                selected2.gameObject.SetActive(true);
                selected3.gameObject.SetActive(false);
                selected4.gameObject.SetActive(false);
                break;
            case "skill_3":
                selected1.gameObject.SetActive(false);
                selected2.gameObject.SetActive(false);
                selected3.gameObject.SetActive(true);
                selected4.gameObject.SetActive(false);
                break;
            case "skill_4":
                selected1.gameObject.SetActive(false);
                selected2.gameObject.SetActive(false);
                selected3.gameObject.SetActive(false);
                selected4.gameObject.SetActive(true);
                break;
        }

        // When the widget's template is not owned, its template skill's templateId is used.
        // Otherwise its skillInfo's skillId is used. Either way a HeroSkillInfo is built from the
        // matching description and skill template.
        if (!HasHeroTemplate(skill.heroTemplate))
        {
            skillNameLabel.text = skill.skill.name;
            skillDescLabel.text = skill.skill.description;
            string[,] mtr2 = TemplateUtil.ParseFieldTo2DArray(_heroTemplate.show_arg);
            Vector3 scale2 = new Vector3(float.Parse(mtr2[0, 0]), float.Parse(mtr2[0, 1]), float.Parse(mtr2[0, 2]));
            Vector3 pos2 = new Vector3(float.Parse(mtr2[1, 0]), float.Parse(mtr2[1, 1]), float.Parse(mtr2[1, 2]));
            SkillDescript sd = heroModel.GetSkillDescript(skill.skill.templateId);
            SkillTemplate st = heroModel.GetSkillTemplate(skill.skill.templateId);
            HeroSkillInfo hsi = new HeroSkillInfo(sd, st);
            string actionName = string.Empty;
            // Only active skills yield an action name. Passive skills play with an empty name.
            if (hsi.skillInfo is Battle.IActiveSkillInfo)
            {
                actionName = Battle.SkillActionParser.inst.GetSkillActionName((hsi.skillInfo as Battle.IActiveSkillInfo).raw);
            }
            UIModelDisplay.inst.PlayAction(skillLisTexture, actionName);
        }
        else
        {
            skillNameLabel.text = skill.skillInfo.name;
            skillDescLabel.text = skill.skillInfo.description;
            string[,] mtr2 = TemplateUtil.ParseFieldTo2DArray(_heroTemplate.show_arg);
            Vector3 scale2 = new Vector3(float.Parse(mtr2[0, 0]), float.Parse(mtr2[0, 1]), float.Parse(mtr2[0, 2]));
            Vector3 pos2 = new Vector3(float.Parse(mtr2[1, 0]), float.Parse(mtr2[1, 1]), float.Parse(mtr2[1, 2]));

            SkillDescript sd = heroModel.GetSkillDescript(skill.skillInfo.skillId);
            SkillTemplate st = heroModel.GetSkillTemplate(skill.skillInfo.skillId);
            HeroSkillInfo hsi = new HeroSkillInfo(sd, st);
            string actionName = string.Empty;
            if (hsi.skillInfo is Battle.IActiveSkillInfo)
            {
                actionName = Battle.SkillActionParser.inst.GetSkillActionName((hsi.skillInfo as Battle.IActiveSkillInfo).raw);
            }
            UIModelDisplay.inst.PlayAction(skillLisTexture, actionName);
        }
    }
    private void OnUpdateHeroInfo(Interface.Base.IEvent obj = null)
    {
    }

    /// <summary>
    /// Removes the equipment clones from ItemGrid before the base disposal; the null check covers
    /// disposal before Awake has run.
    /// </summary>
    public override void Dispose()
    {
        if (ItemGrid != null)
        {
            GameUITools.ClearChild(ItemGrid.gameObject);
        }
        base.Dispose();
    }
}
