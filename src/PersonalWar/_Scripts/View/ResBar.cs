/*
 * Shows the player's gold, crystal and energy and sends clicks on them to the matching panels.
 * Install wires up the child widgets once, and InjectOtherModels supplies the user info and
 * feature models. ShowInfo fills every label, and AddListeners keeps them current through
 * user-info update events until RemoveListeners is called. Start is overridden empty, so
 * base.Start runs only from Install.
 */
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;
using pb;
public class ResBar : BaseView {


    private bool isInit = false;

    private UILabel txtGold;

    private UILabel txtCrystal;

    private UILabel txtEnergy;
    private UISprite spEnergy;
    private GameObject btnEnergy;

    private float spEnergyMaxWidth;
    private MyUserInfo myUserInfo;
    private EnergyModel energyModel;
    private ShakeModel shakeModel;
    private FuncModel funModel;
    private PlatformSdkModel platformSdkModel;

    /// <summary>
    /// isInit makes repeated calls do nothing. Children are found by name, and OnClick later
    /// switches on those same names.
    /// </summary>
    public void Install() { 
        if (isInit) { 
            return;
        }
        isInit = true;
        base.Start();
        var container = GameUITools.FindChild(gameObject, "gold");
        txtGold = GameUITools.FindChild<UILabel>(container, "txt_gold");
        UIEventListener.Get(txtGold.gameObject).onClick = OnClick;
        var btn = GameUITools.FindChild(container, "btn_add_gold");
        UIEventListener.Get(btn).onClick = OnClick;

        container = GameUITools.FindChild(gameObject, "crystal");
        txtCrystal = GameUITools.FindChild<UILabel>(container, "txt_crystal");
        btn = GameUITools.FindChild(container, "btn_add_crystal");
        UIEventListener.Get(btn).onClick = OnClick;


        container = GameUITools.FindChild(gameObject, "energy");
      	txtEnergy = GameUITools.FindChild<UILabel>(container, "txt_energy");
      	spEnergy = GameUITools.FindChild<UISprite>(container, "sp_energy");
      	// Full bar width, captured before any resize so SetEnergyText can scale against it.
      	spEnergyMaxWidth = spEnergy.width;
      	UIEventListener.Get(txtEnergy.gameObject).onClick = OnClick;
      	btnEnergy = GameUITools.FindChild(container, "btn_add_energy");
        UIEventListener.Get(btnEnergy).onClick = OnClick;
    }

    /// <summary>
    /// Reads myUserInfo and the labels, so Install and InjectOtherModels must have run.
    /// </summary>
    public void ShowInfo() { 
    	txtGold.text = myUserInfo.gold + "";
      	txtCrystal.text = myUserInfo.crystal + "";
      	SetEnergyText();
    }

    private void OnMyUserInfoUpdate(IEvent e) { 
        // eventData carries the id of the changed attribute, and only that label is refreshed;
        // energy and talisman coin changes both rebuild the energy text.
        var attr = (int) e.eventData;
        switch (attr) { 
            case MyUserInfo.ATTR_GOLD:
            	txtGold.text = myUserInfo.gold + "";
                break;
            case MyUserInfo.ATTR_CRYSTAL:
            	txtCrystal.text = myUserInfo.crystal + "";
                break;
           case MyUserInfo.ATTR_ENERGY:
            case MyUserInfo.ATTR_TALISMAN_COIN:
            	SetEnergyText();
                break;
        }
    }

    private void SetEnergyText() {
        // Energy at or above max is wrapped in a colour tag, e.g. 60/60.
        txtEnergy.text = (myUserInfo.energy >= myUserInfo.maxEnergy ? "[72dcff]" + myUserInfo.energy + "[-]" : myUserInfo.energy + "") + "/" + myUserInfo.maxEnergy;
        if (myUserInfo.energy > 0) {
            spEnergy.enabled = true;
            // Width is max width times energy over max, capped at full: 30 of 60 with a width of
            // 200 gives 100, and 80 of 60 stays at 200. Zero or negative energy hides the sprite.
            spEnergy.width = (int) (spEnergyMaxWidth * (Mathf.Min(myUserInfo.energy, myUserInfo.maxEnergy) / (float) myUserInfo.maxEnergy));
        } else {
            spEnergy.enabled = false;
        }
    }

    public void AddListeners() {
        myUserInfo.AddEventListener(MyUserInfo.EVENT_USER_INFO_UPDATE, OnMyUserInfoUpdate);
    }

    public void RemoveListeners() {
        myUserInfo.RemoveEventListener(MyUserInfo.EVENT_USER_INFO_UPDATE, OnMyUserInfoUpdate);
    }

    /// <summary>
    /// Switches on the clicked object's name; txt_energy opens the info panel at the energy
    /// button's position shifted by (-142, -114).
    /// </summary>
    private void OnClick(GameObject obj) { 
      switch (obj.name) { 
	      case "btn_add_gold":
	       	shakeModel.OpenMainPanel(true);
	      	break;
	      case "btn_add_crystal":
	        PlatformSdkManager.OpenPayView (0);
	        break;
	      case "btn_add_energy":
	        energyModel.OpenBuyPanel();
	        break;
	      case "txt_energy":
	        var energyPos = UIPositionUtils.GetLocalPosision(btnEnergy.gameObject, GameUITools.ui.gameObject);
	        energyPos = energyPos + new Vector3(-142, -114);
	        energyModel.OpenInfoPanel(energyPos);
	        break;
	      case "txt_gold":
	        funModel.OpenView();
	        break;
      }
    }

    #region MVC
    public override int[] OtherModelId {
        get { return new int[] {
            (int)EnumModel.Id.user,
            (int)EnumModel.Id.energy, (int)EnumModel.Id.shake , (int)EnumModel.Id.func ,(int)EnumModel.Id.platformSdk
        }; }
    }

    /// <summary>
    /// Reads slots by position, so the order must match OtherModelId: user, energy, shake, func,
    /// platformSdk; only myUserInfo is kept from UserModel.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI) {
        this.myUserInfo = (modelsI[0] as UserModel).myUserInfo;
        this.energyModel = modelsI[1] as EnergyModel;
        this.shakeModel = modelsI[2] as ShakeModel;
        this.funModel = modelsI[3] as FuncModel;
        this.platformSdkModel = modelsI [4] as PlatformSdkModel;
    }
	
    public override void Start() { }
	
    #endregion
}
