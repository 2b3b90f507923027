/*
 * Shows one hero skill as a row: a greyed, locked entry that names the quality needed to unlock
 * it, or an open entry with its level and upgrade cost. The models are injected first. Show then
 * calls Init and binds a hero's skill. Listeners on the skill ("levelUpdate", "skillOpen") and on
 * the user info ("eventUserInfoUpdate") are added only when isMine is true, and Close removes them
 * again. The add button sends an upgrade request through the hero model, and pressing the row
 * dispatches the skill's data and position for an info popup.
 */
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;
using pb;

public class SkillItem : BaseView
{
    private UILabel txtName;
    private UILabel txtLv;
    private UISprite icon;
    private UISprite iconQuality;
    private GameObject cost;
    private UILabel txtCost;
    public UIButton btnAdd;
    private UILabel txtLock;

    private GameObject _gameObject;

    private HeroModel heroModel;
    private UserModel userModel;
    private GuideModel guideModel;

    private HeroSkillInfo _skillInfo;

    private bool isMine;

    private long _heroId;
    /// <summary>
    /// Skill type, used both to look up templates and as the request's skill_type.
    /// </summary>
    public int type;

    private bool isInit = false;

    private void Init()
    {
        if (isInit) return;
        isInit = true;
        // Init runs the base Start and finds the child widgets before Show uses them. The
        // overridden Start then wires events to btnAdd and _gameObject, which must already be
        // found.
        base.Start();
        _gameObject = GameUITools.FindChild(gameObject, "GameObject");
        txtName = GameUITools.FindChild<UILabel>(_gameObject, "txt_skill_name");
        txtLv = GameUITools.FindChild<UILabel>(_gameObject, "txt_skill_lv");
        cost = GameUITools.FindChild(_gameObject, "cost");
        txtCost = GameUITools.FindChild<UILabel>(cost, "txt_cost");
        btnAdd = GameUITools.FindChild<UIButton>(gameObject, "btn_add1");
        icon = GameUITools.FindChild<UISprite>(_gameObject, "icon");
        iconQuality = GameUITools.FindChild<UISprite>(_gameObject, "icon_quality");
        txtLock = GameUITools.FindChild<UILabel>(_gameObject, "txt_lock");
    }

    public override void Start() {
        UIEventListener.Get(btnAdd.gameObject).onClick = OnClick;
        UIEventListener.Get(_gameObject).onPress = openSkillInfo;
    }

    public void Show(long heroId, HeroSkillInfo info, bool isMine)
    {
        Init();
        this.isMine = isMine;
        _heroId = heroId;
        // Removes the level listener from the skill that was shown before, before _skillInfo is
        // replaced. Without this, the old skill would still redraw this row.
        if (_skillInfo != null && isMine)
        {
            _skillInfo.RemoveEventListener("levelUpdate", OnLevelUpdate);
        }

        _skillInfo = info;
        IconUtils.LoadIcon(icon, _skillInfo.icon);
        gameObject.SetActive(true);

        if (info.isOpen)
        {
            ShowSkill();
            icon.color = Color.white;
            iconQuality.color = Color.white;
        }
        else
        {
            icon.color = Color.black;
            iconQuality.color = Color.black;
            // The NGUI colour tag greys out the locked skill's name.
            txtName.text = "[858585]"+info.name;
            txtLv.gameObject.SetActive(false);
            cost.SetActive(false);
            btnAdd.gameObject.SetActive(false);
            txtLock.gameObject.SetActive(true);
            txtLock.text = string.Empty;
            int quality = 0;
            int[] array = HeroConst.QUALITY;
            // Takes the first quality in HeroConst.QUALITY whose template unlocks this skill type.
            // If none matches, quality stays 0.
            for (int i = 0; i < array.Length;++i)
            {
                QualityTemplate q = this.heroModel.GetQualityTemplate(array[i]);
                if (q.get_skill_type == this.type)
                {
                    quality =  array[i];
                    break;
                }
            }
            string name = HeroHelper.GetQualityName(quality);
            txtLock.text = "进阶到" + name + "后解锁";
            if (isMine)
            {
                // Only the player's own hero listens for the skill opening, so the row can switch
                // to its unlocked state.
                _skillInfo.AddEventListener("skillOpen", ShowSkill);
            }
        }
    }

    /// <summary>
    /// The optional event lets this method also act as the "skillOpen" handler. It returns before
    /// any display change if no template exists for the current type and level.
    /// </summary>
    private void ShowSkill(IEvent e = null){
        SkillUpTemplate upTemp = heroModel.GetSkillUpTemplate(type, _skillInfo.level);
        if (upTemp == null)
        {
            return;
        }

        if (isMine)
        {
            // Fills in the cost and button right away, then keeps them up to date when the user
            // info changes, for example when gold changes.
            OnLevelUpdate(null);
            userModel.myUserInfo.AddEventListener("eventUserInfoUpdate", this.OnLevelUpdate);
        }
        else
        {
            cost.SetActive(false);
            btnAdd.gameObject.SetActive(false);
        }
        txtName.text = "[e8b864]"+ _skillInfo.name;
        txtLv.gameObject.SetActive(true);
        txtLv.text = "LV." + _skillInfo.level;
        txtLock.gameObject.SetActive(false);
        if (isMine)
        {
            _skillInfo.AddEventListener("levelUpdate", OnLevelUpdate);
        }
        // When the method was invoked as the skillOpen handler, it removes that listener. Direct
        // calls pass null and leave listeners alone.
        if (e != null && isMine)
        {
            _skillInfo.RemoveEventListener("skillOpen", ShowSkill);
        }
    }

    public void Close()
    {
        // Picks which skill listener to remove from isOpen: the level listener if the skill is
        // open, otherwise the unlock listener.
        if (isMine)
        {
            if (_skillInfo.isOpen)
            {
                _skillInfo.RemoveEventListener("levelUpdate", OnLevelUpdate);
            }else
            {
                _skillInfo.RemoveEventListener("skillOpen", ShowSkill);
            }
            userModel.myUserInfo.RemoveEventListener("eventUserInfoUpdate", this.OnLevelUpdate);
        }
    }

    private void OnClick(GameObject go = null)
    {
        // The request carries the hero id and skill type, and the hero model receives it through
        // an event. The view does not send anything itself.
        cs_13010 msg = new cs_13010();
        msg.hero_id = _heroId;
        msg.skill_type = this.type;
        heroModel.DispatchEvent(new CustomEvent("eventRequestUpgradeSkill", msg));
        guideModel.CheckGuideOnClose();
    }

    private void OnLevelUpdate(IEvent e=null)
    {
        SkillUpTemplate tpl = heroModel.GetSkillUpTemplate(type, _skillInfo.level);
        if (tpl == null)
        {
            return;
        }
        //更新等级
        txtLv.text = "lv."+_skillInfo.level;

        // The cost and add button appear only if a template exists for the next level. At the top
        // level both are hidden.
        if (heroModel.GetSkillUpTemplate(type, _skillInfo.level + 1) != null)
        {

            //更新下一等级消耗
            //文本处理
            if (userModel.myUserInfo.gold >= tpl.copper)
            {
                txtCost.text = tpl.copper + "";
            }
            else
            {
                txtCost.text = "[ff0000]"+tpl.copper+"[-]";
            }
            cost.SetActive(true);
            btnAdd.gameObject.SetActive(true);
        }
        else {
            cost.SetActive(false);
            btnAdd.gameObject.SetActive(false);
        }
    }

    private void OnMyUserInfoUpdate(IEvent e)
    {
        // Refreshes only when the event data is 1.
        int s = (int)e.eventData;
        if (s == 1)
        {
            OnLevelUpdate(null);
        }
    }

    public override int ModelId
    {
        get {
            return (int)EnumModel.Id.hero;
        }
    }

    public override void InjectModel(IModel modelI)
    {
        heroModel = modelI as HeroModel;
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[]{ (int)EnumModel.Id.user, (int)EnumModel.Id.guide};
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        // The indexes follow the order of OtherModelId: user first, guide second.
        userModel = modelsI[0] as UserModel;
        guideModel = modelsI[1] as GuideModel;
    }


    /// <summary>
    /// NGUI's onPress passes true on press and false on release, so the popup receives "True" or
    /// "False" as text.
    /// </summary>
    private void openSkillInfo(GameObject go, bool show) {
        Vector3 vec3 = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
        string isShowing = show.ToString();
        SkillInfoShow ss = new SkillInfoShow ();
        ss.isShowing = isShowing;
        ss.showSkillData = _skillInfo.skillInfo as Battle.SkillInfo;
        ss.vec3 = vec3;
        heroModel.DispatchEvent (new CustomEvent ("  eventOpenSkillInfo", ss));
    }
}
