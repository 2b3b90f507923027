/*
 * Shows the player's gold, crystal and energy in a top bar, with add buttons that open the energy
 * purchase panel, the shake panel or the platform pay view. Awake finds the child widgets and
 * wires the clicks. InjectModel must run before InjectOtherModels, because the latter reads
 * myUserInfo from the stored user model, subscribes to its update event and fills every label
 * once. After that, update events refresh only the value whose code they carry, and Dispose
 * removes the subscription.
 */
using System.Collections.Generic;
using Interface.Base;

public class PirateBattleTopPanel : UIContainer
{
    private UserModel model;
    private EnergyModel energyModel;
    private ShakeModel shakeModel;
    private MyUserInfo myUserInfo;
    private UIButton btnAddJewel;
    private UIButton btnAddGold;
    private UIButton btnAddEnergy;
    private UILabel labJewel;
    private UILabel labGold;
    private UILabel labEnergy;
    private UISlider proEnergy;

    public PirateBattleTopPanel()
    {
    }

    private void Awake()
    {
        this.btnAddJewel = this.Find<UIButton>("jewelChild/btnAdd");
        this.btnAddGold = this.Find<UIButton>("goldChild/btnAdd");
        this.btnAddEnergy = this.Find<UIButton>("energyChild/btnAdd");
        this.labJewel = this.Find<UILabel>("jewelChild/Label");
        this.labGold = this.Find<UILabel>("goldChild/Label");
        this.labEnergy = this.Find<UILabel>("energyChild/Label");
        this.proEnergy = this.Find<UISlider>("energyChild/energyProgress");
        UIEventListener.Get(this.btnAddJewel.gameObject).onClick = this.OnBtnAddJewel;
        UIEventListener.Get(this.btnAddGold.gameObject).onClick = this.OnBtnAddGold;
        UIEventListener.Get(this.btnAddEnergy.gameObject).onClick = this.OnBtnAddEnergy;
    }

    private void OnBtnAddEnergy(UnityEngine.GameObject go)
    {
        this.energyModel.OpenBuyPanel();
    }

    private void OnBtnAddGold(UnityEngine.GameObject go)
    {
        this.shakeModel.OpenMainPanel(true);
    }

    private void OnBtnAddJewel(UnityEngine.GameObject go)
    {
        PlatformSdkManager.OpenPayView(0);
    }

    public override void Start()
    {
        base.Start();
    }

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.user;
        }
    }

    public override void InjectModel(IModel modelI)
    {
        this.model = modelI as UserModel;
    }

    private void OnUserInfoUpdate(IEvent obj)
    {
        // The event data is a type code: 1 refreshes gold, 2 refreshes crystal and 5 refreshes
        // energy. Any other code is ignored.
        int type = (int)obj.eventData;
        switch (type)
        {
            case 1:
                // Appending string.Empty turns the number into the label text.
                this.labGold.text = this.myUserInfo.gold + string.Empty;
                break;
            case 2:
                this.labJewel.text = this.myUserInfo.crystal + string.Empty;
                break;
            case 5:
                this.SetEnergyTxt();
                break;
        }
    }

    private void SetEnergyTxt()
    {
        int maxEnergy = this.myUserInfo.maxEnergy;
        long iCurEnergy = this.myUserInfo.energy;

        string color = string.Empty;

        // Energy at or above the cap gets a different colour tag from energy below it.
        if (iCurEnergy >= maxEnergy)
        {
            color = "72dcff";
        }
        else
        {
            color = "ffffff";
        }

        // The text uses colour markup, where "[-]" closes a colour. For example, energy 50 with a
        // cap of 50 gives "[72dcff]50[-][ffffff]/50[-]".
        this.labEnergy.text = "[" + color + "]" + iCurEnergy + "[-][ffffff]/" + maxEnergy + "[-]";
        // The slider takes the ratio of current energy to the cap. For example, 30 of 60 gives
        // 0.5. The cast to float keeps this from being integer division.
        this.proEnergy.value = iCurEnergy / (float)maxEnergy;
    }

    public override int[] OtherModelId
    {
        get
        {
            // The order sets the list indexes that InjectOtherModels reads: energy at 0 and shake
            // at 1.
            return new int[] {(int)EnumModel.Id.energy, (int)EnumModel.Id.shake};
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        this.energyModel = modelsI[0] as EnergyModel;
        this.shakeModel = modelsI[1] as ShakeModel;
        // Relies on InjectModel having already set this.model.
        this.myUserInfo = this.model.myUserInfo;
        this.myUserInfo.AddEventListener("eventUserInfoUpdate", this.OnUserInfoUpdate);
        this.labGold.text = this.myUserInfo.gold + string.Empty;
        this.labJewel.text = this.myUserInfo.crystal + string.Empty;
        this.SetEnergyTxt();
    }

    public override void Dispose()
    {
        // Unsubscribes the same handler so that later updates no longer reach this disposed panel.
        this.myUserInfo.RemoveEventListener("eventUserInfoUpdate", this.OnUserInfoUpdate);
        base.Dispose();
    }
}
