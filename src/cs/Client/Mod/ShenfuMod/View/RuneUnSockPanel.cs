/*
 * Displays one rune's name, attribute, icon and description in a popup with two modes. With unSock
 * true it shows Confirm and Cancel, and Confirm dispatches the unsock event for the stored slot.
 * With unSock false only Ok is shown, and it just closes. Open stores the template, slot and mode,
 * then shows the panel; ToShow refreshes the content. UpdateData waits until Awake has run and the
 * rune model is injected.
 */
using Interface.Base;
using System.Collections.Generic;
using Interface;
using UnityEngine;

public class RuneUnSockPanel : PopContainer
{
    UIButton btnCancel;
    UIButton btnConfirm;
    UIButton btnOk;

    UILabel txtName;
    UILabel txtProperty;
    UILabel txtDesc;
    UILabel txtSock;

    UISprite runeIcon;
    RuneTemplate template;

    private int slot;
    RuneModel model;

	BagModel bagModel;

    bool initFlag = false;
    bool updateFlag = false;

    private bool unSock = true;

	void Awake ()
	{
        btnCancel = this.Find<UIButton>("btnCancel");
        btnConfirm = this.Find<UIButton>("btnConfirm");
        btnOk = this.Find<UIButton>("btnOk"); 

        txtName = this.Find<UILabel>("txtName");
        txtProperty = this.Find<UILabel>("txtProperty");
        txtDesc = this.Find<UILabel>("txtDesc");

        txtSock = this.Find<UILabel>("txtSock");

        runeIcon = this.Find<UISprite>("runeIcon");

        this.InitEventListener();
        this.initFlag = true;
        this.UpdateData();
	}

    private void InitEventListener()
    {
        UIEventListener.Get(btnCancel.gameObject).onClick = this.OnClickCancel;
        // Ok and Cancel share the close handler.
        UIEventListener.Get(btnOk.gameObject).onClick = this.OnClickCancel;
        UIEventListener.Get(btnConfirm.gameObject).onClick = this.OnClickConfirm;
    }

    void OnClickConfirm(GameObject go)
    {
        // Sends the stored slot number, then hides the popup.
        this.model.DispatchEvent(new CustomEvent("EVENT_ON_CLICK_UN_SOCK", slot));
        this.Show(false);
    }

    void OnClickCancel(GameObject go)
    {
        this.Show(false);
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
        this.model = modelI as RuneModel;
        this.UpdateData();
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[] { (int)EnumModel.Id.bag };
        }
    }

    public override void InjectOtherModels(List<Interface.Base.IModel> modelsI)
    {
        this.bagModel = modelsI[0] as BagModel;
    }

    protected override void ToShow()
    {
        isShowTweenDown = true;
        base.ToShow();

        // Refreshes only if the panel ended up showing.
        if (isShowing)
        {
            this.UpdateData();
        }
    }

    public void UpdateData()
    {
        if (!this.initFlag || this.model == null)
        {
            this.updateFlag = true;
        }
        else
        {
            this.DoUpdateData();
        }
    }

    public void DoUpdateData()
    {
        this.updateFlag = false;

        if (this.unSock)
        {
            this.btnConfirm.gameObject.SetActive(true);
            this.btnCancel.gameObject.SetActive(true);
            this.btnOk.gameObject.SetActive(false);
        }
        else
        {
            this.btnConfirm.gameObject.SetActive(false);
            this.btnCancel.gameObject.SetActive(false);
            this.btnOk.gameObject.SetActive(true);
        }

        // With no template, the previous texts and icon stay as they were.
        if(this.template != null)
        {
            this.txtName.text = this.template.name;
            string[] attrs = RuneConst.GetAttr(this.template.attribute);
            string propertyName = attrs[0];
            string type = attrs[1];
            string valueNum = attrs[2];
            // The attribute splits into property, type and value; only heal gets a percent sign.
            // For example, a heal value of 5 shows "+5%".
            string value = propertyName == "heal" ? valueNum + "%" : valueNum + string.Empty;
            // The value is wrapped in NGUI colour markup.
            this.txtProperty.text = RuneConst.GetPropertyName(propertyName) + ":   " + "[ff5400]" + "+" + value + "[-]";
			IconUtils.LoadItemIcon(this.runeIcon, this.template.icon);
            ItemTemplate it = BagModel.GetItemTemplate(this.template.icon);
            // Falls back to empty text when no item template matches the icon.
            this.txtDesc.text = it != null ? it.tips : string.Empty;
        }
    }

    public void Open(RuneTemplate template, int slot, bool unSock = true)
    {
        this.slot = slot;
        this.unSock = unSock;
        this.template = template;
        this.Show(true);
    }
}
