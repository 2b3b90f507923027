/*
 * Pop-up that presents a hero just gained from signing in. ShowHero binds the child widgets on
 * first use, fills the two name labels, the category icon and the skill icons, renders the hero
 * model into a texture, and then shows the panel. A positive stone count means the hero was
 * already owned, so a conversion message is shown. Clicking the background hides the panel. ToShow
 * then releases the rendered model and dispatches EVENT_HERO_NEW_CLOSED so listeners know the
 * panel went away.
 */
using Interface.Base;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;




/// <summary>
/// 新英雄 和 已拥有
/// </summary>
public class SignHeroNewPanel : PopContainer
{
    /// <summary>
    /// Event name dispatched whenever the panel is hidden, either through ToShow or through the
    /// Close coroutine.
    /// </summary>
    public const string EVENT_HERO_NEW_CLOSED = "eventHeroNewClosed";

    UILabel txtName;
    UILabel txtName2;
    UISprite iconCategory;
    UITexture modelTexture;


    GameObject msg;
    UILabel txtMsg;

    /// <summary>
    /// Guards Init so the widget lookups and the background click handler are bound only once,
    /// however many times ShowHero runs.
    /// </summary>
    bool isInit = false;

    public SignHeroNewPanel()
        : base()
    {
    }

    void Init()
    {
        if (isInit) return;

        isInit = true;
        txtName = this.Find<UILabel>("txt_name_1");
        txtName2 = this.Find<UILabel>("txt_name_2");
        iconCategory = this.Find<UISprite>("icon_category");
        modelTexture = this.Find<UITexture>("model");

        msg = Find("msg");
        txtMsg = GameUITools.FindChild<UILabel>(msg, "txt_msg");


        GameObject bg = Find("bg");
        // A click anywhere on the background hides the panel through the base OnClose.
        UIEventListener.Get(bg).onClick = OnClose;
    }
    /// <summary>
    /// 显示英雄，已拥有时显示转换的灵魂石
    /// </summary>
    public void ShowHero(HeroTemplate ht, int[] icon, int stoneNum)
    {
        Init();

        // A stoneNum of zero or less means the hero is new, so the message row is hidden. For
        // example, 3 produces a message saying the hero converts into 3 soul stones.
        if (stoneNum > 0)
        {
            msg.SetActive(true);
            this.txtMsg.text = "此英雄已经拥有，转换为" + stoneNum + "个灵魂石";
        }
        else
        {
            msg.SetActive(false);
        }

        this.txtName.text = ht.name;
        this.txtName2.text = ht.name;
        this.iconCategory.spriteName = HeroHelper.GetCategoryIconName((int)ht.category);

        // icon is indexed in step with HeroConst.SKILL_TYPE, so it needs at least as many entries.
        // A type of 0 skips its slot; any other type fills the child named "skill_" plus the type,
        // so type 2 fills "skill_2".
        for (int i = 0, iMax = HeroConst.SKILL_TYPE.Length; i < iMax; i++)
        {
            int type = HeroConst.SKILL_TYPE[i];
            if (type == 0) continue;
            
            GameObject go = GameUITools.FindChild(this.gameObject, "skill_" + type);

           
            HeroHelper.ShowHeroIcon(go, icon[i], false);
        }

        // show_arg must parse into at least two rows of three numbers: row 0 is the view position
        // and row 1 the model position. Fewer rows or a non-numeric entry throws here, before
        // Show(true) is reached.
        string[,] showarg = TemplateUtil.ParseFieldTo2DArray(ht.show_arg);
        Vector3 viewPos = new Vector3(float.Parse(showarg[0, 0]), float.Parse(showarg[0, 1]), float.Parse(showarg[0, 2]));
        Vector3 modelPos = new Vector3(float.Parse(showarg[1, 0]), float.Parse(showarg[1, 1]), float.Parse(showarg[1, 2]));
        Battle.Singleton<UIModelDisplay>.inst.Show(this.modelTexture, ht.model, viewPos, modelPos, "CommonState.idle");


        
        
        Show(true);
    }

    protected override void ToShow()
    {
        // Set before base.ToShow so the base logic applies a cover panel behind this pop-up.
        isShowCoverPanel = true;

        base.ToShow();

        // On the hide path the rendered model is destroyed, so it does not outlive the panel, and
        // listeners are told the panel closed.
        if (!isShowing)
        {
            Battle.Singleton<UIModelDisplay>.inst.Destroy(this.modelTexture);
            DispatchEvent(new CustomEvent(EVENT_HERO_NEW_CLOSED));
        }
    }

    IEnumerator Close()
    {
        yield return new WaitForSeconds(1.0f);
        Show(false);
        DispatchEvent(new CustomEvent(EVENT_HERO_NEW_CLOSED));
    }
}
