/*
 * Defeat popup shown after a battle: it shows a lose or timeout banner, plays a ring effect and a
 * sound, and offers up to seven shortcut entries for strengthening the team. The team-improve
 * template for the player's team level decides which entries appear. Clicks open other models'
 * panels, mostly for the hero with the highest soul_position. UpdateShow and PlaySound run both
 * when the models are injected and when the panel is shown, and UpdateShow does nothing until the
 * needed models exist.
 */
using Interface.Base;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class BattleLosePanel : PopContainer
{

    private BattleModel model;
    private InstanceModel instanceModel;
    private HeroModel heroModel;
    private UserModel userModel;
    private EnchantModel enchantModel;
    private RuneModel runeModel;
    private SoundModel soundModel;

    private UIButton btnBack;
    private UISprite loseBg;
    private UISprite timeoutBg;
    private List<GameObject> items;
    private UIEffectDisplay loseRing;
    private UIGrid itemGrid;

    void Awake()
    {
        btnBack = Find<UIButton>("btnBack");
        loseBg = Find<UISprite>("loseBg");
        timeoutBg = Find<UISprite>("timeoutBg");
        loseRing = Find<UIEffectDisplay>("loseRing");
        itemGrid = Find<UIGrid>("Grid");

        // The entries are named item1 to item7, and OnClickItem dispatches on those names.
        items = Find("item", 1, 7);
        foreach (var item in items)
        {
            UIEventListener.Get(item).onClick = OnClickItem;
        }

        UIEventListener.Get(btnBack.gameObject).onClick = OnBack;
    }

    void OnClickItem(GameObject go)
    {
        switch (go.name)
        {
            case "item1":
                OnBack(null);
                // The popup is closed before the instance view opens.
                instanceModel.OpenInstanceView(101);
                break;
            case "item2":
                heroModel.OpenInfoPanel(GetBestHero());
                break;
            case "item3":
                enchantModel.OpenEnchantMainPanel(GetBestHero());
                break;
            case "item4":
                heroModel.OpenInfoPanel(GetBestHero());
                break;
            case "item5":
                heroModel.OpenInfoPanel(GetBestHero());
                break;
            case "item6":
                heroModel.OpenInfoPanel(GetBestHero());
                break;
            case "item7":
                runeModel.OpenRunePanel();
                break;
        }
    }

    HeroInfo GetBestHero()
    {
        // Keeps the hero with the highest soul_position; on a tie the first one met stays because
        // of the strict comparison, and an empty map gives null.
        HeroInfo heroInfo = null;
        foreach (var item in heroModel.heroInfoMap.Values)
        {
            if (heroInfo == null || item.heroTemplate.soul_position > heroInfo.heroTemplate.soul_position)
            {
                heroInfo = item;
            }
        }
        return heroInfo;
    }

    protected override void ToShow()
    {
        // Set before base.ToShow so the cover panel applies to this showing.
        isShowCoverPanel = true;
        base.ToShow();

        if (isShowing)
        {
            loseRing.PlayEffect(16002, new Vector3(0, 0, 5), null);
            UpdateShow();
            PlaySound();
        }
        else
        {
            // Hiding the popup destroys the ring effect that showing it started.
            loseRing.DestroyEffect();
        }
    }

    void UpdateShow()
    {
        if (model == null || instanceModel == null || userModel == null)
        {
            return;
        }

        loseBg.gameObject.SetActive(false);
        timeoutBg.gameObject.SetActive(false);

        // A result of 0 shows the lose banner, 2 shows the timeout banner, and any other value
        // leaves both hidden.
        if (instanceModel.instanceResult == 0)
        {
            loseBg.gameObject.SetActive(true);
        }
        if (instanceModel.instanceResult == 2)
        {
            timeoutBg.gameObject.SetActive(true);
        }

        // The template field parses to string ids, for example "1" and "3", which keep entries 1
        // and 3 visible and hide the rest.
        var improveItems = TemplateUtil.ParseFieldToArray(model.GetTeamImproveTemplate(userModel.myUserInfo.teamLevel).improve_item);
        for (int i = 1; i <= items.Count; i++)
        {
            // items[i - 1] is the entry for improve id i.
            if (improveItems.Contains(i + string.Empty))
            {
                items[i - 1].SetActive(true);
                if (i == 1 && model.modelType != 1) //只有PVE能去副本章节
                {
                    items[i - 1].SetActive(false);
                }
            }
            else
            {
                items[i - 1].SetActive(false);
            }
        }


        // Hidden entries leave gaps until the grid lays out its active children again.
        itemGrid.repositionNow = true;
    }

    void OnBack(GameObject go)
    {
        // The model closes the battle summary before this popup hides itself.
        model.CloseBattleSumup();
        Show(false);
    }

    public override void Start()
    {
        base.Start();
    }

    public override int ModelId { get { return (int)EnumModel.Id.battle; } }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as BattleModel;
    }

    public override int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.instance, (int)EnumModel.Id.hero, (int)EnumModel.Id.user, (int)EnumModel.Id.enchant, (int)EnumModel.Id.rune, (int)EnumModel.Id.sound }; }
    }

    public override void InjectOtherModels(System.Collections.Generic.List<IModel> modelsI)
    {
        // The indexes follow the order in OtherModelId; changing one means changing the other.
        instanceModel = modelsI[0] as InstanceModel;
        heroModel = modelsI[1] as HeroModel;
        userModel = modelsI[2] as UserModel;
        enchantModel = modelsI[3] as EnchantModel;
        runeModel = modelsI[4] as RuneModel;
        soundModel = modelsI[5] as SoundModel;
        UpdateShow();
        PlaySound();
    }

    void PlaySound()
    {
        if (soundModel == null) return;
        soundModel.AddSound(new SoundInfo(73018, false, SoundState.Play));
    }
}
