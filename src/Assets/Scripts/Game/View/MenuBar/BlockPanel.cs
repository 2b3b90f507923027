/*
 * Full-screen popup listing the instances of one chapter for one difficulty type. Open, the tab
 * clicks, the arrow buttons and a horizontal drag all change chapter or type, copy the new value
 * to model.lastChapter or model.lastType, and then rerun ShowChapterName, ShowTypeTab and
 * ShowBlock in that order. ShowBlock removes the old items and effects, then builds one BlockItem
 * per template from the model. It plays the chapter background effect and puts a marker effect
 * over the current progress instance. Through IGuideView, the guide system asks GetElement for the
 * objects it highlights, and the panel reports to the guide through events on guideModel.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;
using Battle;

public class BlockPanel : PopContainer, IGuideView {

    private GameObject blockItemPrefab;

    private GameObject tabNormal;
    private GameObject tabAlitist;

    private GameObject itemContainer;

    private GameObject dragContainer;

    private GameObject btnLeft;
    private GameObject btnRight;
    private UILabel txtOrder;
    private UILabel txtName;

    //model
    private InstanceModel model;
    private GuideModel guideModel;
    /// <summary>
    /// 0 selects tab_type0 and chapters up to normalChapter. 1 selects tab_type1 and chapters up to
    /// alitistChapter.
    /// </summary>
    private int type;
    /// <summary>
    /// Counted from 1, since it indexes the InstanceConst arrays with chapter - 1.
    /// </summary>
    private int chapter;

    private UIEffectDisplay route;
    private UIEffectDisplay target;

    private MyUserInfo myUserInfo;
    /// <summary>
    /// Rest position of dragContainer, saved in Init. OnPress moves the container back to it after
    /// every release.
    /// </summary>
    private Vector3 containerPos;
    private bool isInit;

    /// <summary>
    /// mPressed and mTouchID tie a release to the touch that started it. OnPress measures the swipe
    /// from oldPos.x.
    /// </summary>
    private bool mPressed = false;
    private int mTouchID;
    private Vector3 oldPos = Vector3.zero;

    public BlockPanel() { }

    public override int ModelId {
        get {
            return (int)EnumModel.Id.instance;
        }
    }

    public override void InjectModel(IModel modelI) {
        this.model = modelI as InstanceModel;
    }

    public override int[] OtherModelId {
        get {
            return new int[] { (int)EnumModel.Id.guide, (int)EnumModel.Id.user };
        }
    }

    /// <summary>
    /// modelsI follows the order of OtherModelId: guide first, then user.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI) {
        guideModel = modelsI[0] as GuideModel;
        myUserInfo = (modelsI[1] as UserModel).myUserInfo;
        CheckGuideState();
    }

    /// <summary>
    /// isInit is set before anything else, so a call made during setup cannot run setup again.
    /// </summary>
    private void Init() {
        if (isInit) {
            return;
        }
        isInit = true;
        base.Start();
        blockItemPrefab = this.FindChild("BlockItem");

        route = Find("route").AddComponent<UIEffectDisplay>();
        route.targetTexture = route.GetComponent<UITexture>();

        tabNormal = this.FindChild("tab_type0");
		tabAlitist = FindChild("tab_type1");
        txtName = FindChild<UILabel>("txt_chapter");

        btnLeft = Find("btn_left");
        btnRight = Find("btn_right");

        itemContainer = Find("itemContainer");

        dragContainer = Find("dragContainer");
        containerPos = dragContainer.transform.localPosition;

        txtName = this.Find<UILabel>("txt_name");
        txtOrder = this.Find<UILabel>("txt_order");

        target = Find("target").AddComponent<UIEffectDisplay>();
        target.targetTexture = target.GetComponent<UITexture>();

        UIEventListener.Get(GameUITools.FindChild(this.gameObject, "btn_close")).onClick = OnClose;
        UIEventListener.Get(tabNormal).onClick = OnTypeClick;
        UIEventListener.Get(tabAlitist).onClick = OnTypeClick;

        UIEventListener.Get(btnLeft).onClick = OnChapterClick;
        UIEventListener.Get(btnRight).onClick = OnChapterClick;

        GameObject bg = FindChild("bg");
        UIEventListener.Get(bg).onPress = OnPress;
        // Dragging the background moves dragContainer sideways at 0.3 of the pointer movement,
        // with no momentum. OnPress decides on release whether the swipe changes chapter.
        UIDragObject uido = bg.AddComponent<UIDragObject>();
        uido.momentumAmount = 0;
        uido.target = dragContainer.transform;
        uido.dragMovement = new Vector3(0.3f, 0);

        RegisterGuidePanel();
    }

    public override void Start() {

    }

    /// <summary>
    /// Init has to run first, because the refresh methods below use the children it finds.
    /// </summary>
    public void Open(int chapter, int type) {

        Init();

        this.Show(true);
        this.chapter = chapter;
        this.type = type;

        // Saving the chapter in the model lets ChapterPanel preselect this chapter the next time
        // it opens.
        model.lastChapter = chapter;
        model.lastType = type;

        ShowChapterName();
        ShowTypeTab();
        ShowBlock();

        CheckGuideState();
    }

    private void ShowChapterName() {
        // chapter must lie between 1 and the array length. A chapter of 0 would index -1.
        txtOrder.text = InstanceConst.CHAPTER_ORDER[chapter - 1];
        txtName.text = InstanceConst.CHAPTER_NAME[chapter - 1];
        if (chapter > 1) {
            SetBtnEnabled(btnLeft, true);
        } else {
            SetBtnEnabled(btnLeft, false);
        }

        // The right arrow works only below the unlocked count for this type, capped at 7. With
        // normalChapter 9 and chapter 7, tmp is 7, so the arrow is disabled.
        int tmp = type == 0 ? model.normalChapter : model.alitistChapter;
        tmp = Mathf.Min(tmp, 7);
        if (chapter < tmp) {
            SetBtnEnabled(btnRight, true);
        } else {
            SetBtnEnabled(btnRight, false);
        }
    }

    /// <summary>
    /// Turning off the collider stops clicks, and the button state gives the greyed look.
    /// </summary>
    private void SetBtnEnabled(GameObject go, bool enabled) {
        if (enabled) {
            go.GetComponent<BoxCollider>().enabled = true;
            go.GetComponent<UIButton>().state = UIButtonColor.State.Normal;
        } else {
            go.GetComponent<BoxCollider>().enabled = false;
            go.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
        }
    }

    private void ShowTypeTab() {
        // Both tabs hide when the chapter is past alitistChapter. With alitistChapter 3 and
        // chapter 4, no tabs show.
        if (chapter > model.alitistChapter) {
            tabNormal.SetActive(false);
            tabAlitist.SetActive(false);
        } else {
            tabNormal.SetActive(true);
			tabAlitist.SetActive(true);

            ShowSelectedState(tabNormal, type == 0);
            ShowSelectedState(tabAlitist, type == 1);
        }
    }

    private void ShowSelectedState(GameObject go, bool isSelected) {
        // Alpha 1 or 0 toggles the highlight sprite. EVENT_TOP_GUIDE goes out on every call, so
        // twice per ShowTypeTab.
        GameUITools.FindChild<UISprite>(go, "Sprite").alpha = isSelected ? 1 : 0;
        if (guideModel != null) {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_TOP_GUIDE));
        }
    }

    /// <summary>
    /// isShowCoverPanel must be set before base.ToShow. After the base call, a panel that is no
    /// longer showing resets selectedInstance and removes its items and effects.
    /// </summary>
    protected override void ToShow() {
        isShowCoverPanel = true;
        base.ToShow();
        if (!isShowing) {
            model.selectedInstance = 0;
            Clear();
        }
    }

    private void OnTypeClick(GameObject go) {
        CheckGuideOnClose();
        // The type is the last character of the tab name: "tab_type1" gives 1.
        int tmp = int.Parse(go.name.Substring(go.name.Length - 1));
        if (tmp == type) {
            return;
        }
        type = tmp;
        model.lastType = tmp;

        ShowChapterName();
        ShowTypeTab();
        ShowBlock();

        CheckGuideState();
    }

    /// <summary>
    /// Left goes down but not below 1. Right goes up but not above the unlocked count for the type.
    /// Any other name gives 1. Unlike OnTypeClick, this does not dispatch a guide state check.
    /// </summary>
    private void OnChapterClick(GameObject go) {
        int tmp = 1;
        if (go.name == "btn_left") {
            tmp = Mathf.Max(1, chapter - 1);
        } else if (go.name == "btn_right") {
            int max = type == 0 ? model.normalChapter : model.alitistChapter;
            tmp = Mathf.Min(max, chapter + 1);
        }

        if (tmp == chapter) {
            return;
        }

        chapter = tmp;
        model.lastChapter = chapter;
        ShowChapterName();
        ShowTypeTab();
        ShowBlock();
    }

    /// <summary>
    /// Reads only the final character as a digit, so "x3" gives 3.
    /// </summary>
    private int GetChapter(string name) {
        return int.Parse(name.Substring(name.Length - 1));
    }

    private void ShowBlock() {
        Clear();
        GameObject txt_notopen = Find("txt_notopen");
        // Chapters past 7 show only the "not open" text and get no items or effects.
        if (chapter > 7) {
            txt_notopen.SetActive(true);
        } else {
            txt_notopen.SetActive(false);

            // A background id of 0 or less plays no effect.
            int id = model.GetInstanceBackground(chapter, type);
            if (id > 0) {
                route.PlayEffect(id, new Vector3(0, 0, 5));
            }

            bool flag = false;
            // An instance chosen earlier takes priority over the model's progress id for the
            // current type.
            int progressId = model.selectedInstance > 0 ? model.selectedInstance : model.GetProgressId(type);

            BetterList<InstanceTemplate> aList = model.GetInstanceTemplateList(chapter, type);
            for (int i = 0; i < aList.size; i++) {
                InstanceTemplate it = aList[i];
                BlockItem item = CreateBlockItem(it);
                InstanceInfo info = model.GetInstanceInfo(it.instance_id);
                if (info != null) {
                    item.Show(info);
                } else {
                    item.Show(it);
                }

                // Only the first match gets the marker. Its position is the container offset plus
                // the item offset, raised 60 for a marker node or 90 for a house. A container at
                // (10,20) and a house at (100,50) give (110,160).
                if (!flag && it.instance_id == progressId) {
                    flag = true;
                    target.PlayEffect(16507, new Vector3(0, 0, 1));
					target.transform.localPosition = new Vector3(itemContainer.transform.localPosition.x + item.transform.localPosition.x,
						itemContainer.transform.localPosition.y + item.transform.localPosition.y + (it.challenge_times == -1 ? 60 : 90));
                }
            }
        }
    }

    /// <summary>
    /// Clones the prefab into itemContainer. It places the clone from the first two integers parsed
    /// from item_position, which must both parse. The house gets the same press and drag handling
    /// as the background, so a swipe that starts on a house also changes chapter.
    /// </summary>
    private BlockItem CreateBlockItem(InstanceTemplate it) {
        GameObject item = GameUITools.AddNewChild(itemContainer, blockItemPrefab);
        item.SetActive(true);
        string[] itemPosition = TemplateUtil.ParseFieldToArray(it.item_position);
        item.transform.localPosition = new Vector3(int.Parse(itemPosition[0]), int.Parse(itemPosition[1]));
        UIEventListener.Get(GameUITools.FindChild(item, "house")).onPress = OnPress;
        UIDragObject uido = GameUITools.FindChild(item, "house").AddComponent<UIDragObject>();
        uido.momentumAmount = 0;
        uido.target = dragContainer.transform;
        uido.dragMovement = new Vector3(0.3f, 0);
        return NGUITools.AddMissingComponent<BlockItem>(item);
    }

    /// <summary>
    /// The null checks let Clear run from ToShow or Dispose before Init has created the effects.
    /// </summary>
    private void Clear() {
        if (route != null) {
            route.DestroyEffect();
        }

        if (target != null) {
            target.DestroyEffect();
        }

        ClearItemContainer();
    }

    private void ClearItemContainer() {
        if (itemContainer != null) {
            GameUITools.ClearChild(itemContainer);
        }
    }

    /// <summary>
    /// A press records the first touch id. A release from that same touch always moves the
    /// container back. If the drag went more than 100 units, the chapter changes: +150 goes to
    /// chapter - 1 and -150 goes to chapter + 1. The result must stay between 1 and the lower of
    /// the unlocked count and 7.
    /// </summary>
    void OnPress(GameObject go, bool isPressed) {
        if (isPressed) {
            if (!mPressed) {
                mTouchID = UICamera.currentTouchID;
                mPressed = true;
            }
        } else if (mPressed) {
            if (mTouchID != UICamera.currentTouchID) {
                return;
            }
            mPressed = false;
            float posX = dragContainer.transform.localPosition.x;
            dragContainer.transform.localPosition = containerPos;
            if (Mathf.Abs(posX - oldPos.x) > 100) {
                int tmp = posX - oldPos.x > 0 ? chapter - 1 : chapter + 1;
                if (tmp < 1) {
                    return;
                }
                int max = type == 0 ? model.normalChapter : model.alitistChapter;
                if (tmp > max || tmp > 7 || tmp == chapter) {
                    return;
                }
                chapter = tmp;
                model.lastChapter = tmp;

                ShowChapterName();
                ShowTypeTab();
                ShowBlock();
            }
        }
    }

    protected override bool fullScreen {
        get {
            return true;
        }
    }

    /// <summary>
    /// "FirstBlockItem" returns the first item's house and "SecondBlockItem" returns the second
    /// item's flag, each with its click rebound to that item's OnClick. Both return null when there
    /// are too few items. Other keys go through Find.
    /// </summary>
    public GameObject GetElement(string key) {
        GameObject go = null;
        if ("FirstBlockItem" == key) {
            if (itemContainer.gameObject.transform.childCount > 0) {
                go = itemContainer.gameObject.transform.GetChild(0).gameObject;
                BlockItem item = go.GetComponent<BlockItem>();
                go = go.transform.FindChild("house").gameObject;
                UIEventListener.Get(go).onClick = item.OnClick;
            }
        } else if ("SecondBlockItem" == key) {
            if (itemContainer.gameObject.transform.childCount > 1) {
                go = itemContainer.gameObject.transform.GetChild(1).gameObject;
                BlockItem item = go.GetComponent<BlockItem>();
                go = go.transform.FindChild("flag").gameObject;
                UIEventListener.Get(go).onClick = item.OnClick;
            }
        } else {
            go = this.Find(key);
        }
        // When the guide points at the second tab, that tab's highlight is cleared.
        if (go == tabAlitist.gameObject) {
            ShowSelectedState(tabAlitist, false);
        }
        return go;
    }

    public bool Showing() {
        return isShowing;
    }

    public void CheckGuideOnClose() {
        if (guideModel != null) {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE));
        }
    }

    public void CheckGuideState() {
        if (guideModel != null) {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "BlockPanel"));
        }
    }

    public void RegisterGuidePanel() {
        Singleton<GuideManager>.inst.SetGuidePanelByType("BlockPanel", this);
    }

    /// <summary>
    /// The effects and items are removed before the base teardown runs.
    /// </summary>
    public override void Dispose() {
        Clear();
        base.Dispose();
    }
}
