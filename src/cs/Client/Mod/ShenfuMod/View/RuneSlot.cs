/*
 * Represents one rune socket on the ring. Awake copies an icon sprite and a shared name label
 * under the active root and adds a 100-unit box collider so the slot gets pointer events. SockRune
 * chooses the display: for an open slot, or when forced, the active root shows the rune icon at
 * 100 px or the placeholder at 50 px; otherwise the unactive root shows the opening level. Clicks
 * and drags are forwarded to the panel's rotate controller. UpdateSlotAngle counter-rotates the
 * icon and labels as the ring turns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RuneSlot : PopContainer
{
    public RuneSlotGroup runeSlotGroup;
    public RunePanel panel;
    /// <summary>
    /// Z offset passed to PlayEffect for the sock effect.
    /// </summary>
    public float POS_EFFECT_SOCK = 0.85f;

    private const int EFFECT_SOCK = 16017;

    /// <summary>
    /// Seconds the glow stays visible after Light.
    /// </summary>
    public float lightTime = 0.3f;

    private GameObject activeGo;
    private GameObject unactiveGo;
    private const string UN_SOCK_SPRITE_NAME = "panel_jiah";
    private const string SOCK_SPRITE_NAME = "fuwentubiao";

    private UISprite iconCell;
    private UISprite iconCellOrigin;
    private GameObject nameSourceGo;
    private UILabel nameTxt;
    private UILabel openLvTxt;
    private UISprite glow;
    private UIEffectDisplay sockEffectPlay;

    private RuneModel model;
    /// <summary>
    /// Assigned by RuneSlotGroup.UpdateSlotIndex; keys this slot in the slot dictionary and in
    /// model lookups.
    /// </summary>
    public int slotIndex;
    /// <summary>
    /// Null means the slot is empty.
    /// </summary>
    public RuneTemplate template;

    void Awake()
    {
        this.activeGo = Find("active");
        this.unactiveGo = Find("unactive");
        this.iconCellOrigin = this.Find<UISprite>("iconCell");
        // The copy shows a socketed rune's icon, while the original stays as the empty
        // placeholder; SockRune toggles between them. This must run before CreateNameTxt, which
        // reads iconCell's depth.
        this.iconCell = GameUITools.AddNewChild<UISprite>(activeGo, iconCellOrigin.gameObject);
        this.glow = this.Find<UISprite>("glow");
        this.openLvTxt = this.Find<UILabel>("txtOpenLv");

        nameSourceGo = SystemController.commonView.Find("playerNameTxt");

        this.sockEffectPlay = this.Find<UIEffectDisplay>("sockEffect");
        if(this.sockEffectPlay != null)
        {
            this.sockEffectPlay.gameObject.SetActive(false);
        }

        CreateNameTxt();
        CreateCollider();
    }

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.rune;
        }
    }

    public override void InjectModel(Interface.Base.IModel modelI)
    {
        model = modelI as RuneModel;
        // Lets the model tear down this slot's sock effect by event.
        model.AddEventListener("EVENT_RUNE_DESTROY_EFFECT", OnDestroyRuneEffect);
    }

    private void OnDestroyRuneEffect(Interface.Base.IEvent obj)
    {
        DestroyEffect();
    }

    private void DestroyEffect()
    {
        if (this.sockEffectPlay != null)
        {
            this.sockEffectPlay.DestroyEffect();
        }
    }

    private void CreateCollider()
    {
        BoxCollider collider =  NGUITools.AddMissingComponent<BoxCollider>(this.gameObject);
        collider.size = new Vector3(100, 100, 100);
    }

    private void CreateNameTxt()
    {
        nameTxt = GameUITools.AddNewChild<UILabel>(activeGo.gameObject, nameSourceGo);
        nameTxt.fontSize = 24;

        UIWidget nameWidget = nameTxt.gameObject.GetComponent<UIWidget>();
        UIWidget iconWidget = iconCell.gameObject.GetComponent<UIWidget>();
        // The name label draws at the icon's depth.
        nameWidget.depth = iconWidget.depth;

        UpdateName(string.Empty);
        // The shared source label in the common view is hidden after it is copied.
        nameSourceGo.SetActive(false);
    }

    public void SetFeatureActive(bool active)
    {
        this.activeGo.SetActive(active);
        this.unactiveGo.SetActive(!active);
    }

    public void SockRune(RuneTemplate template, bool ignoreCheckActive = false)
    {
        this.template = template;
        // Without a panel the slot is treated as locked.
        bool active = this.panel == null? false : this.panel.IsSlotActive(this.slotIndex);

        UIWidget iconWidget = this.iconCell.GetComponent<UIWidget>();
        UIWidget unSocketWidget = this.unactiveGo.GetComponent<UIWidget>();
        unSocketWidget.depth = iconWidget.depth;

        // ignoreCheckActive shows the socketed or empty look even for a locked slot.
        if (ignoreCheckActive || active)
        {
            this.SetFeatureActive(true);

            if (template != null)
            {
                this.iconCellOrigin.gameObject.SetActive(false);
                this.iconCell.gameObject.SetActive(true);
                IconUtils.LoadItemIcon(iconCell, this.template.icon);
                UpdateName(this.template.type + "_" + this.template.level);
                iconWidget.height = iconWidget.width = 100;
            }
            else
            {
                this.iconCellOrigin.gameObject.SetActive(true);
                this.iconCell.gameObject.SetActive(false);
                UpdateName(string.Empty);
                iconWidget.height = iconWidget.width = 50;
            }
        }
        else
        {
            this.SetFeatureActive(false);
            if (template == null)
            {
                // A locked empty slot asks the model which rune belongs there to show its opening
                // level. If there is none, the text is left as it was.
                var inEffectTemplate = this.runeSlotGroup.dispatcher.GetRuneTemplateBySlot(this.slotIndex);
                if (inEffectTemplate != null)
                {
                    this.openLvTxt.text = inEffectTemplate.open_lv + "级开放";
                }
            }
            else
            {
                this.openLvTxt.text = this.template.open_lv + "级开放";
            }
        }
    }

    private void OnClick()
    {
        // Forwarding lets a press or drag that starts on this slot's collider still turn the ring.
        if(panel != null && panel.rotateController != null)
            panel.rotateController.HandleClick();
    }

    private void OnDrag(Vector2 delta)
    {
        if (panel != null && panel.rotateController != null)
            panel.rotateController.HandleDrag();
    }

    private void OnMouseUp()
    {
        if (panel != null && panel.rotateController != null)
            panel.rotateController.HandleMouseUp();
    }

    private void UpdateName(string nameStr)
    {
		nameTxt.gameObject.SetActive(false);
    }

    //布点前，外界调用的动态分配机制
    public void UpdateData(Dictionary<int, RuneTemplate> slotDict, RunePanel panel)
    {
        if (this.panel == null)
        {
            // The panel is only set the first time; later calls keep the existing one.
            this.panel = panel;
        }

        RuneTemplate currTemplate = null;
        if (slotDict.ContainsKey(this.slotIndex))
        {
            // A missing key leaves the template null, so the slot shows as empty.
            currTemplate = slotDict[this.slotIndex];
        }

        this.SockRune(currTemplate);
    }

    public void UpdateSlotAngle(Vector3 groupLocalRotation, float angle)
    {
        // Each child gets z = -(group local z) - ring angle, undoing both rotations. For example,
        // group 120 and ring 134 give -254.
        Vector3 rotation = new Vector3(groupLocalRotation.x, groupLocalRotation.y, -groupLocalRotation.z - angle);
        this.nameTxt.transform.localRotation = Quaternion.Euler(rotation);
        this.iconCell.transform.localRotation = Quaternion.Euler(rotation);
        this.glow.transform.localRotation = Quaternion.Euler(rotation);
        this.openLvTxt.transform.localRotation = Quaternion.Euler(rotation);
    }

    public void Light()
    {
        this.glow.gameObject.SetActive(true);
        // Each call starts its own coroutine that hides the glow after lightTime.
        this.StartCoroutine(this.WaitAndRemoveLighting(this.lightTime));
    }

    //等待动画播放后，设置置灭
    IEnumerator WaitAndRemoveLighting(float waitingTime)
    {
        yield return new WaitForSeconds(waitingTime);
        this.glow.gameObject.SetActive(false);                   //补间动画播放完毕，关闭补间动画
    }

    //===========2018, 19 新需求，播放宝石镶嵌特效=========>

    public void ShowSockEffect()
    {
        // The panel clears sock effects on other slots before this one plays.
        this.panel.UnActiveAllSockEffect(this);

        // On completion the effect is destroyed and its object hidden again.
        UIEffectDisplay.UIEffectDelegate dele = delegate()
        {
            this.sockEffectPlay.DestroyEffect();
            this.sockEffectPlay.gameObject.SetActive(false);
        };

        this.sockEffectPlay.gameObject.SetActive(true);
        this.sockEffectPlay.PlayEffect(EFFECT_SOCK, new Vector3(0, 0, POS_EFFECT_SOCK));
        this.sockEffectPlay.SetOverTime(0, dele);
    }

    public void UnActiveAllSockEffect(RuneSlot exceptSlot)
    {
        // Every slot except exceptSlot destroys and hides its effect.
        if (exceptSlot != this)
        {
            this.sockEffectPlay.DestroyEffect();
            this.sockEffectPlay.gameObject.SetActive(false);
        }
    }
    //===========2018, 19 新需求，播放宝石镶嵌特效=========<

    public override void Dispose()
    {
        if (nameTxt != null)
        {
            // Destroys the objects this slot created in Awake before the base dispose.
            Destroy(nameTxt.gameObject);
        }

        if (iconCell != null)
        {
            Destroy(iconCell.gameObject);
        }

        base.Dispose();
    }
}
