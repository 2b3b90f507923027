/*
 * Builds and drives the castle main screen: player name, level, head icon, VIP badge, resource
 * bar, a three-line chat preview, and an expandable cluster of buttons that open other feature
 * panels. The framework hands the view its MainViewModel through InjectModel and thirty more
 * models through InjectOtherModels, read by position in the order of otherModelIds. Init reads
 * myUserInfo, so injection has to finish before the first ToShow, which runs Init once. Red-point
 * badges follow a bit mask held by MainViewModel, and clicks are routed by button name or option
 * id to the matching model. The view also serves the guide system: it registers as "MainView",
 * locks input with the cover panel and shows the auto-pathing state.
 */
using Interface.Base;
using System.Collections;
using System.Collections.Generic;
using Battle;
using UnityEngine;
/**
 * 类描述:基地界面
 */

class MainView : PopContainer, IGuideView
{
    /// <summary>
    /// Each button id is a distinct power of two, so several can be OR-ed into one int mask; the
    /// same value also names the badge object, e.g. BTN_RUNE looks up "red_point_4". A mask of 6
    /// means task and rune badges are on.
    /// </summary>
    public const int BTN_ACTIVITY = 1;
    public const int BTN_TASK = 2;
    public const int BTN_RUNE = 4;
    public const int BTN_HERO = 8;
    public const int BTN_ENCHANT = 16;


    /// <summary>
    /// InjectOtherModels reads the received list by fixed index, so the order of these ids and the
    /// casts there must stay in step; inserting or moving one id shifts every model after it.
    /// </summary>
    private int[] otherModelIds = new int[] {
		5, 10, 4, 13, 16, 14,
        17, 18, 11
        , 23, 19, 20, 21, 22
        , 24, 8, 27, 28, 30
        , 29, 33, 12, 32, 26, 34
        , 35, 37, 36, 42, 25
    };
    public GameObject mainPanel;
    public GameObject btnPanel;

    UILabel txtName;
    UILabel txtLevel;
    public GameObject btnChat;
    UIButton btnVip;
    UIButton btnEnchant;
    UIButton btnBag;
    UIButton btnHero;
    UIButton btnActivity;
    UIButton btnTask;
    UIButton btnSign;
    UIButton btnRecharge;
    UIButton btnExpand;
    UIButton btnShrink;
    UIButton btnRune;
    GameObject expandGroup;
    UISprite head;
    GameObject[] expandObjs;

    GameObject flagActivity;
    GameObject flagTask;
    GameObject flagRune;
    GameObject flagHero;
    GameObject flagMain;
    GameObject flagEnchant;



    SceneModel sceneModel;
    MainViewModel model;
    BagModel bagModel;
    HeroModel heroModel;
    FuncModel funModel;
    UserModel userModel;
    EnergyModel energyModel;
    InstanceModel instanceModel;
    TaskModel taskModel;
    BattleArmyModel battleArmyModel;
    EnchantModel enchantModel;
    PirateBattleModel pirateBattleModel;
    MercenaryModel mercenaryModel;
    AlchemyModel alchemyModel;
    MailModel mailModel;
    ShakeModel shakeModel;
    BattleModel battleModel;
    ChestModel chestModel;
    RankMatchModel rankMatchModel;
    SignModel signModel;
    ShopModel shopModel;
    ChatModel chatModel;
    GuideModel guideModel;
    HeroGatherModel heroGatherModel;
    CastleModel castleModel;
    RuneModel runeModel;
    PlatformSdkModel platformSdkModel;
    GuardModel guardModel;
    SoundModel soundModel;
    DemoModel demoModel;
    TheWellOfEtemityModel wellModel;

    MyUserInfo myUserInfo;
    ResBar resBar;
    /// <summary>
    /// Guards Init so that showing the view again does not find children, add tweens or register
    /// listeners a second time.
    /// </summary>
    bool isInit = false;

    public LineSwitchPanel lineSwitchPanel;
    GameObject chatContainer;
    GameObject stateContainer;
    UILabel stateTxt;

    /// <summary>
    /// Chat lines currently on screen, oldest at the front; OnChatChange never lets it grow past
    /// three and recycles the oldest.
    /// </summary>
    Queue<GameObject> itemCur = new Queue<GameObject>();
    float spEnergyMaxWidth = 133;

    /// <summary>
    /// 新手引导NPC界面
    /// </summary>
    public MainNpcGuidePanel mainNpcGuidePanel;
    
    /// <summary>
    /// Runs once, on the first ToShow: it looks up child widgets by name, fills them from
    /// myUserInfo, adds the expand tweens, binds click handlers and subscribes to user and chat
    /// events.
    /// </summary>
    private void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        
        // Start is overridden to do nothing, so the base setup runs here instead of when Unity
        // calls Start.
        base.Start();
        mainPanel = FindChild("MainPanel");
        GameObject topLeft = GameUITools.FindChild(mainPanel, "TopLeft");
        txtName = GameUITools.FindChild<UILabel>(topLeft, "txt_name");
        txtLevel = GameUITools.FindChild<UILabel>(topLeft, "txt_lv");
        btnVip = GameUITools.FindChild<UIButton>(topLeft, "btn_vip");
        btnRecharge = GameUITools.FindChild<UIButton>(topLeft, "btn_pay");
        btnSign = GameUITools.FindChild<UIButton>(topLeft, "btn_sign");
        head = GameUITools.FindChild<UISprite>(topLeft, "head");

        // myUserInfo must already be set by InjectOtherModels, or this throws.
        txtLevel.text = myUserInfo.teamLevel + "";
        SetName();
        SetHead();

        // ResBar is added at runtime; Install, ShowInfo and AddListeners are called in that order.
        resBar = GameUITools.FindChild(topLeft, "resBar").AddComponent<ResBar>();
        resBar.Install();
        resBar.ShowInfo();
        resBar.AddListeners();

        GameObject topRight = GameUITools.FindChild(mainPanel, "chat");
        btnChat = GameUITools.FindChild(topRight, "btn_chat");
        // Both the chat button and its parent area open chat.
        UIEventListener.Get(btnChat).onClick = OnChatClick;
        UIEventListener.Get(topRight).onClick = OnChatClick;

        btnPanel = FindChild("BtnPanel");
        GameObject bottomRight = GameUITools.FindChild(btnPanel, "BottomRight");
        btnExpand = GameUITools.FindChild<UIButton>(bottomRight, "btn_expand");
        expandGroup = GameUITools.FindChild(bottomRight, "expand");
        btnShrink = GameUITools.FindChild<UIButton>(expandGroup, "btn_shrink");
        btnRune = GameUITools.FindChild<UIButton>(expandGroup, "btn_rune");
        btnEnchant = GameUITools.FindChild<UIButton>(expandGroup, "btn_enchant");
        btnBag = GameUITools.FindChild<UIButton>(expandGroup, "btn_bag");
        btnHero = GameUITools.FindChild<UIButton>(expandGroup, "btn_hero");
        btnTask = GameUITools.FindChild<UIButton>(expandGroup, "btn_task");
        btnActivity = GameUITools.FindChild<UIButton>(expandGroup, "btn_activity");

        // Level gates: rune from level 30, enchant from EnchantConst.OPEN_LEVEL; OnUserInfoUpdate
        // repeats the same rules when the level changes.
        btnRune.gameObject.SetActive(myUserInfo.teamLevel >= 30);
        btnEnchant.gameObject.SetActive(myUserInfo.teamLevel >= EnchantConst.OPEN_LEVEL);
        flagActivity = Find("red_point_" + BTN_ACTIVITY);
        flagTask = Find("red_point_" + BTN_TASK);
        flagRune = Find("red_point_" + BTN_RUNE);
        flagHero = Find("red_point_" + BTN_HERO);
        flagEnchant = Find("red_point_" + BTN_ENCHANT);
        flagMain = Find("red_point");

        // The expand group starts hidden; only btn_expand shows until the player opens it.
        NGUITools.SetActive(expandGroup, false);
        // expandObjs and tos pair by index: enchant, bag and hero slide left to x -439, -308 and
        // -180, and task, activity and rune stack upward to y 196, 322 and 448, all starting from
        // the same corner point.
        expandObjs = new GameObject[] { btnEnchant.gameObject, btnBag.gameObject, btnHero.gameObject, btnTask.gameObject, btnActivity.gameObject, btnRune.gameObject };
        Vector3 from = new Vector3(-59, 60, 0);
        Vector3[] tos = new Vector3[] { new Vector3(-439, 62, 0), new Vector3(-308, 59, 0), new Vector3(-180, 59, 0), new Vector3(-66, 196, 0), new Vector3(-64, 322, 0), new Vector3(-70, 448, 0) };
        for (int i = 0; i < expandObjs.Length; i++)
        {
            TweenPosition tp = expandObjs[i].AddComponent<TweenPosition>();
            // Tweens last 0.2 s, so the guide check scheduled 0.25 s after expand or shrink runs
            // once the buttons have settled.
            tp.duration = 0.2f;
            tp.from = from;
            tp.to = tos[i];
        }

        EventDelegate.Add(btnExpand.onClick, OnExpand);
        EventDelegate.Add(btnShrink.onClick, OnShrink);
        // Most buttons share OnClick, which branches on UIButton.current.name, so each GameObject
        // name must match a case label there; the task button has its own handler.
        EventDelegate.Add(btnEnchant.onClick, OnClick);
        EventDelegate.Add(btnRune.onClick, OnClick);
        EventDelegate.Add(btnBag.onClick, OnClick);
        EventDelegate.Add(btnHero.onClick, OnClick);
        EventDelegate.Add(btnRecharge.onClick, OnClick);
        EventDelegate.Add(btnTask.onClick, OnTask);
        EventDelegate.Add(btnActivity.onClick, OnClick);
        EventDelegate.Add(btnSign.onClick, OnClick);
        UIEventListener.Get(head.gameObject).onClick = OnHeadClick;
        this.stateContainer = Find("stateContainer");
        // With the BoxCollider removed, NGUI no longer delivers touches to the auto-path
        // indicator.
        var boxCollider = stateContainer.GetComponent<BoxCollider>();
        if (boxCollider != null)
        {
            Destroy(boxCollider);
        }
        this.stateTxt = this.Find<UILabel>("stateTxt");
       
        myUserInfo.AddEventListener(MyUserInfo.EVENT_USER_INFO_UPDATE, OnUserInfoUpdate);
        myUserInfo.AddEventListener(MyUserInfo.TEAM_HEAD_UPDATE, SetHead);
        myUserInfo.AddEventListener(MyUserInfo.TEAM_NAME_UPDATE, SetName);
        chatModel.AddEventListener(ChatModel.EVENT_CHAT_INFO_ADD, OnChatChange);
        SetVip();
        // The sign-in button appears only from team level 9.
        if (myUserInfo.teamLevel < 9)
        {
            btnSign.gameObject.SetActive(false);
        }
        else
        {
            btnSign.gameObject.SetActive(true);
        }
        lineSwitchPanel = Find<LineSwitchPanel>("LineSwitchPanel");
        RegisterGuidePanel();
        chatContainer = Find("chat_container");

        mainNpcGuidePanel = Find<MainNpcGuidePanel>("npcGuidePanel");
    }

    protected override void ToShow()
    {
        
        // Set before base.ToShow; the cover panel is then kept hidden and nearly transparent until
        // SetLockState turns it on to block input.
        isShowCoverPanel = true;
        base.ToShow();
        coverPanel.alpha = 0.001f;
        coverPanel.gameObject.SetActive(false);
        // Init comes after base.ToShow; if the view did not end up showing, the refreshes below
        // are skipped.
        Init();
        if (isShowing == false)
        {
            return;
        }
        CheckShowFirestHero();
        OnRedPointFlagChange();
        guideModel.CheckGuide();
        mercenaryModel.DispatchEvent(new CustomEvent(MercenaryModel.EVENT_UPDATE_STATE));
        
    }

    void CheckShowFirestHero()
    {
    }

    /// <summary>
    /// Hides the main view while the player is in an instance scene and shows it again outside one.
    /// </summary>
    void OnInstanceChange(IEvent obj)
    {
        bool inInstance = instanceModel.inInstanceScene;
        Show(!inInstance);
    }

    void OnUserInfoUpdate(IEvent e)
    {
        // The event carries an int code, and a non-int payload makes this cast throw; code 4
        // refreshes the level text and level-gated buttons, code 8 the VIP badge, and any other
        // code is ignored.
        int txt = (int)e.eventData;
        switch (txt)
        {
            case 4:
                {
                    txtLevel.text = myUserInfo.teamLevel + "";
                    if (myUserInfo.teamLevel < 9)
                    {
                        btnSign.gameObject.SetActive(false);
                    }
                    else
                    {
                        btnSign.gameObject.SetActive(true);
                    }
                    btnRune.gameObject.SetActive(myUserInfo.teamLevel >= 30);
                    btnEnchant.gameObject.SetActive(myUserInfo.teamLevel >= EnchantConst.OPEN_LEVEL);
                    // Tells the mercenary model to refresh its state, since its availability can
                    // depend on the new level.
                    mercenaryModel.DispatchEvent(new CustomEvent(MercenaryModel.EVENT_UPDATE_STATE));
                    break;
                }
            case 8:
                SetVip();
                break;
        }
    }

    void SetVip()
    {
        // At VIP 0 the badge is hidden and the number is left as it was.
        btnVip.gameObject.SetActive(myUserInfo.vipLevel > 0);
        if (myUserInfo.vipLevel > 0)
        {
            // AddMissingComponent reuses the SpriteNumber on repeat calls instead of stacking new
            // ones.
            SpriteNumber num = GameUITools.FindChild(btnVip.gameObject, "num").AddMissingComponent<SpriteNumber>();
            num.Show((int)myUserInfo.vipLevel);
        }
    }

    /// <summary>
    /// The optional event parameter lets this serve both as an event listener and as a direct call
    /// from Init.
    /// </summary>
    void SetHead(IEvent e = null)
    {
        IconUtils.LoadIcon(head, myUserInfo.headId);
    }

    void SetName(IEvent e = null)
    {
        txtName.text = myUserInfo.teamName;
    }

    /// <summary>
    /// Activates the group, then enables each tween so the buttons slide from the corner to their
    /// slots.
    /// </summary>
    void OnExpand()
    {
        NGUITools.SetActive(expandGroup, true);
        btnExpand.gameObject.SetActive(false);
        for (int i = 0; i < expandObjs.Length; i++)
        {
            TweenPosition tp = expandObjs[i].GetComponent<TweenPosition>();
            tp.enabled = true;
        }
        if (gameObject.activeInHierarchy && gameObject.activeInHierarchy)
        {
            // The guide check is scheduled only while the view is active in the hierarchy.
            TimerUtils.ins.AddTask(0.25f, CheckGuideState, 1);
        }
    }

    /// <summary>
    /// ResetToBeginning puts each button back at the start point and disabling stops the tween, so
    /// the next expand replays the slide from the corner.
    /// </summary>
    void OnShrink()
    {
        for (int i = 0; i < expandObjs.Length; i++)
        {
            TweenPosition tp = expandObjs[i].GetComponent<TweenPosition>();
            tp.ResetToBeginning();
            tp.enabled = false;
        }
        NGUITools.SetActive(expandGroup, false);
        btnExpand.gameObject.SetActive(true);
        TimerUtils.ins.AddTask(0.25f, CheckGuideState, 1);
    }
    /// <summary>
    /// Coroutine form of the delayed guide check: waits the given seconds, then runs
    /// CheckGuideState.
    /// </summary>
    IEnumerator DelayCheckGuideState(float delay)
    {
        yield return new WaitForSeconds(delay);
        CheckGuideState();
    }

    IEnumerator DelayCheckAllGuide(float delay)
    {
        yield return new WaitForSeconds(delay);
        guideModel.CheckGuide();
    }

    /// <summary>
    /// Like most handlers here, stops the castle walk before opening another panel.
    /// </summary>
    void OnHeadClick(GameObject go)
    {
        castleModel.StopWalk();
        battleArmyModel.OpenView();
    }

    private void OnTask()
    {
        taskModel.OpenMainPanel_1();
    }

    private void OnChatClick(GameObject go)
    {
        castleModel.StopWalk();
        // A running sprite animation on the chat button is stopped and the button set back to a
        // fixed sprite once chat is opened.
        UISpriteAnimation anim = btnChat.GetComponent<UISpriteAnimation>();
        if (anim.enabled == true)
        {
            anim.enabled = false;
            btnChat.GetComponent<UISprite>().spriteName = "button_tsliaotian_0";
        }
        chatModel.OpenView();
    }

    private void OnChatChange(IEvent e)
    {
        ChatInfo ci = (ChatInfo)e.eventData;
        GameObject item = null;
        // With three lines already queued the oldest object is reused; otherwise a new one is
        // cloned from ChatTextPrefab. A fourth message thus rewrites the first line's object and
        // moves it to the back.
        if (itemCur.Count > 2)
        {
            item = itemCur.Dequeue();
        }
        else
        {
            item = GameUITools.AddNewChild(chatContainer, Find("ChatTextPrefab"));
            ChatText ct = item.AddComponent<ChatText>() as ChatText;
            ct.lineWidth = 240;
            item.SetActive(true);
        }
        // System messages show the content alone; player messages prefix the sender name in an
        // NGUI color tag.
        item.GetComponent<ChatText>().text = ci.isSys ? ci.content : "[00aeff]" + ci.senderName + "：[-]" + ci.content;
        itemCur.Enqueue(item);
        ReposChat();
    }

    /// <summary>
    /// Stacks the queued lines downward from y 0 by each line's height, then shifts the container
    /// up by any overflow past 75. Heights 30, 30 and 40 give y -100, so the container moves up 25
    /// and the newest lines stay in view.
    /// </summary>
    void ReposChat()
    {
        float y = 0;
        var it = itemCur.GetEnumerator();
        while (it.MoveNext())
        {
            GameObject element = it.Current;
            element.transform.localPosition = new Vector3(0, y);
            y -= it.Current.GetComponent<ChatText>().height;
        }
        if (y < -75)
        {
            chatContainer.transform.localPosition = new Vector3(0, Mathf.Abs(y + 75));
        }
        else
        {
            chatContainer.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Shared click handler: stops the walk, plays the same click sound, then picks the target
    /// panel by the clicked button's name; unmatched names do nothing.
    /// </summary>
    private void OnClick()
    {
        castleModel.StopWalk();
        soundModel.AddSound(new SoundInfo(73020, false, SoundState.Play));
        switch (UIButton.current.name)
        {
            case "btn_bag":
                bagModel.OpenMainPanel(0);
                break;
            case "btn_hero":
                {
                    heroModel.OpenMainPanel();
                }
                break;
            case "btn_pay":
                platformSdkModel.OpenMainPanel();
                break;
            case "btn_add_gold":
                shakeModel.OpenMainPanel(true);
                break;
            case "btn_add_crystal":
                break;
            case "btn_add_energy":
                energyModel.OpenBuyPanel();
                break;
            case "btn_submit":
                chatModel.OpenView();
                break;
            case "btn_activity":
                taskModel.OpenMainPanel_2();
                break;
            case "btn_zhanyi":
                instanceModel.OpenView();
                break;
            case "btn_rune":
                runeModel.OpenRunePanel();
                break;
            case "btn_enchant":
                #region 战队等级限制提示
                // The enchant button is already hidden below the level, but this check still
                // blocks a click and shows the unlock level instead.
                if (myUserInfo.teamLevel < EnchantConst.OPEN_LEVEL)
                {
                    GameUITools.ShowMsg("战队" + EnchantConst.OPEN_LEVEL + "级开启");
                    return;
                }
                #endregion
                enchantModel.OpenEnchantHeroPanel();
                break;
            case "btn_xuefanhaidaozhan":
                pirateBattleModel.OpenMainPanel(true);
                break;
            case "btn_cangbaohaiwan":
                alchemyModel.OpenView();
                break;
            case "btn_xinxiang":
                mailModel.DispatchEvent(new CustomEvent(MailModel.REQUEST_SYNC));
                break;
            case "btn_baoxiang":
                DebugUtil.Log("baoxiang ");
                break;
            case "btn_sign":
                signModel.OpenMainPanel();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Opens a feature by option id from MainOpenConstants. Mercenary and eternal tower only set
    /// the model's playState flag, several ids including 105 do nothing, and any id without a case
    /// shows the not-open message.
    /// </summary>
    public void OpenMainFeature(int optionId)
    {
        castleModel.StopWalk();
        switch (optionId)
        {
            case MainOpenConstants.BATERENG_TRAIN:
                this.AlertNoFeature();
                break;
            case MainOpenConstants.MODEL_SHOP:
                shopModel.OpenMainPanel(2);
                break;
            case MainOpenConstants.LESO_ARENA:
                this.AlertNoFeature();
                break;
            case MainOpenConstants.VIP_SHOP:
                shopModel.OpenMainPanel(1);
                break;
            case MainOpenConstants.ALCHEMY:
                alchemyModel.OpenView();
                break;
            case MainOpenConstants.MERCENARY:
                mercenaryModel.playState = true;
                break;
            case MainOpenConstants.ETERNAL_TOWER:
                rankMatchModel.playState = true;
                break;
            case MainOpenConstants.MAIL_CENTER:
                mailModel.DispatchEvent(new CustomEvent(MailModel.REQUEST_SYNC));
                break;
            case MainOpenConstants.PIRATE_BATTLE:
                pirateBattleModel.OpenMainPanel(true);
                break;
            case MainOpenConstants.ETERNITY_FOUNTAIN:
                // The well view is opened by dispatching the "eventOpenView" event rather than a
                // direct call.
                wellModel.DispatchEvent(new CustomEvent("eventOpenView"));
                break;
            case MainOpenConstants.NIGHTMARE:
                instanceModel.OpenView();
                break;
            case MainOpenConstants.RECRUIT:
                heroGatherModel.OpenMainPanel();
                break;
            case MainOpenConstants.BOX:
                chestModel.OpenView();
                break;
            case MainOpenConstants.TIANTI_RULE:
                // Shows fixed ladder rule text in the help panel.
                HelpInfoPanel.ShowHelpInfo("1.玩家战队等级达到10级开放此功能；\n" +
                   "2.每位玩家初始天梯积分值为1000，最低分数为800；\n" +
                   "3.根据玩家积分值不同，共将天梯分为五个阶位，最高级为“王者”级别；\n" +
                   "4.每位玩家每日拥有5次挑战机会，每次战斗有3次选择对手的机会，挑战次数次日5点更新重置；\n" +
                   "5.系统会根据当前玩家的综合实力，匹配战力相当的对手，战胜对手积分增加，反之积分减少；\n" +
                   "6.天梯管理员每日21：00定时发放奖励，阶位越高，奖励越丰厚！\n");
                break;
            case MainOpenConstants.SHENSHI_STAR:
                break;
            case MainOpenConstants.STREGHTEN:
                break;
            case MainOpenConstants.GODEQUIP:
                break;
            case MainOpenConstants.STAR_RULE:
                break;
            case 105:
                break;
            default:
                AlertNoFeature();
                break;
        }
    }

    void AlertNoFeature()
    {
        GameUITools.ShowMsg("暂未开放，敬请期待");
    }

    #region UIView
    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.mainview;
        }
    }

    /// <summary>
    /// Keeps the main model and redraws the badges whenever its red-point mask changes.
    /// </summary>
    public override void InjectModel(IModel modelI)
    {
        this.model = modelI as MainViewModel;
        this.model.AddEventListener(MainViewModel.EVENT_RED_POINT_FLAG_CHANGE, OnRedPointFlagChange);
    }

    public override int[] OtherModelId
    {
        get
        {
            return this.otherModelIds;
        }
    }

    /// <summary>
    /// Casts each entry by position; a wrong order gives null fields, which fail only when first
    /// used.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI)
    {
        this.bagModel = modelsI[0] as BagModel;
        this.heroModel = modelsI[1] as HeroModel;
        this.sceneModel = modelsI[2] as SceneModel;
        this.funModel = modelsI[3] as FuncModel;
        // Only myUserInfo is kept from the user model.
        this.myUserInfo = (modelsI[4] as UserModel).myUserInfo;
        this.energyModel = modelsI[5] as EnergyModel;
        this.instanceModel = modelsI[6] as InstanceModel;
        this.taskModel = modelsI[7] as TaskModel;
        this.battleArmyModel = modelsI[8] as BattleArmyModel;
        this.enchantModel = modelsI[9] as EnchantModel;
        this.pirateBattleModel = modelsI[10] as PirateBattleModel;
        this.alchemyModel = modelsI[11] as AlchemyModel;
        this.mailModel = modelsI[12] as MailModel;
        this.mercenaryModel = modelsI[13] as MercenaryModel;
        this.shakeModel = modelsI[14] as ShakeModel;
        this.battleModel = modelsI[15] as BattleModel;
        this.chestModel = modelsI[16] as ChestModel;
        this.rankMatchModel = modelsI[17] as RankMatchModel;
        this.signModel = modelsI[18] as SignModel;
        this.shopModel = modelsI[19] as ShopModel;
        this.guideModel = modelsI[20] as GuideModel;
        this.heroGatherModel = modelsI[21] as HeroGatherModel;
        this.chatModel = modelsI[22] as ChatModel;
        this.castleModel = modelsI[23] as CastleModel;
        this.runeModel = modelsI[24] as RuneModel;
        this.platformSdkModel = modelsI[25] as PlatformSdkModel;
        this.guardModel = modelsI[26] as GuardModel;
        this.soundModel = modelsI[27] as SoundModel;
        this.demoModel = modelsI[28] as DemoModel;
        this.wellModel = modelsI[29] as TheWellOfEtemityModel;

        // Asks the rune model for its state, then listens so its red point can be folded into the
        // main mask.
        runeModel.DispatchEvent(new CustomEvent(RuneModel.EVENT_ON_QUERY_RUNE_STATE));
        runeModel.AddEventListener(RuneModel.EVENT_RED_POINT_STATE_CHANGE, onRuneRedPointStateChage);
        CheckShowFirestHero();
    }

    void onRuneRedPointStateChage(IEvent obj)
    {
        // Writes the rune model's flag into the main model under the BTN_RUNE bit.
        model.ShowRedPoint(BTN_RUNE, runeModel.showRedPoint);
    }

    #endregion

    /// <summary>
    /// Each badge tests its own bit and the main badge lights when any bit is set; a mask of 9
    /// turns on the activity, hero and main badges. The badge objects are found in Init, which is
    /// why ToShow calls this after Init.
    /// </summary>
    void OnRedPointFlagChange(IEvent e = null)
    {
        flagActivity.SetActive((model.redPointFlag & BTN_ACTIVITY) > 0);
        flagTask.SetActive((model.redPointFlag & BTN_TASK) > 0);
        flagRune.SetActive((model.redPointFlag & BTN_RUNE) > 0);
        flagHero.SetActive((model.redPointFlag & BTN_HERO) > 0);
        flagEnchant.SetActive((model.redPointFlag & BTN_ENCHANT) > 0);
        flagMain.SetActive(model.redPointFlag > 0);
    }

    /// <summary>
    /// Left empty so Unity's Start does no setup; everything is deferred to Init on first show.
    /// </summary>
    public override void Start()
    { }

    /// <summary>
    /// Lets the guide system fetch a child of this view by name, returning whatever Find gives for
    /// the key.
    /// </summary>
    public GameObject GetElement(string key)
    {
        GameObject element = Find(key);
        return element;
    }

    #region 引导注册方法

    public bool Showing()
    {
        return isShowing;
    }

    public void CheckGuideOnClose()
    {
    }

    /// <summary>
    /// Asks the guide model to check the panel registered as "MainView"; expand and shrink call it
    /// after their tweens.
    /// </summary>
    public void CheckGuideState()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "MainView"));
    }
    #endregion
    #region 新手引导组件
    static Dictionary<string, int> qz;
    /// <summary>
    /// 初始化所有引导组件
    /// </summary>
    public void RegisterGuidePanel()
    {
        // Uses the same "MainView" key that CheckGuideState sends, so the guide can tie checks
        // back to this view.
        GuideManager.inst.SetGuidePanelByType("MainView", this);
    }
    /// <summary>
    /// 设置锁定
    /// </summary>
    /// <param name="state"></param>
    public void SetLockState(bool state, string tips = null)
    {
        // Locking also shows the auto-path indicator, and unlocking hides it.
        ShowAutoFindPath(state);
        if (state)
        {
            if (coverPanel != null)
            {
                coverPanel.gameObject.SetActive(true);
                // Raises the cover panel above the UI root's other children so it catches touches
                // while the guide holds the lock.
                GameUITools.ToTop(GameUITools.ui.gameObject, coverPanel.gameObject, false);
            }
        }
        else
        {
            if (coverPanel != null)
            {
                coverPanel.gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// 自动寻路状态
    /// </summary>
    /// <param name="state"></param>
    public void ShowAutoFindPath(bool state)
    {
        stateContainer.SetActive(state);
    }
    #endregion
}
