/*
 * A test panel of buttons. Each button calls a PlatformSdkManager singleton method chosen by the
 * button's GameObject name, often passing the manager's serverId or fixed sample values. A
 * callback registered on the manager writes each string it receives into a log label. Clicking the
 * cover behind the popup hides the panel.
 */
using Interface.Base;

public class PlatformSdkMainPanel : PopContainer
{
    private UIButton[] btns;
    private UILabel labLog;

    public PlatformSdkMainPanel()
    {
    }

    private void Awake()
    {
        // Passing true also collects inactive buttons. Every button shares one handler and is told
        // apart by name.
        this.btns = this.GetComponentsInChildren<UIButton>(true);
        foreach (var btn in btns)
        {
            UIEventListener.Get(btn.gameObject).onClick = this.OnBtn;
        }
        labLog = this.Find<UILabel>("labLog");
        // Each Awake adds one more callback to the manager's list, and each callback overwrites
        // the label with the latest string.
        PlatformSdkManager.ins.callBackList.Add(type => labLog.text = type);
    }

    protected override void ToShow()
    {
        // Set before base.ToShow so that the base display step sees the cover flag.
        isShowCoverPanel = true;
        base.ToShow();
    }

    /// <summary>
    /// 点击弹窗背景 按钮回调方法
    /// </summary>
    /// <param name="go">Go.</param>
    protected override void OnCoverPanel(UnityEngine.GameObject go)
    {
        this.Show(false);
    }

    private void OnBtn(UnityEngine.GameObject go)
    {
        // Returns early when the singleton has not been created yet.
        if (PlatformSdkManager.ins == null)
        {
            return;
        }
        // A button whose name matches no case does nothing.
        switch (go.name)
        {
            case "btnAuthorize":
                PlatformSdkManager.ins.Authorize();
                break;

            case "btnPay":
                PlatformSdkManager.ins.Pay(PlatformSdkManager.ins.serverId);
                break;

            case "btnPayQuota":
                // Passes a fixed amount of 10 together with the current serverId.
                PlatformSdkManager.ins.PayQuota(PlatformSdkManager.ins.serverId, 10);
                break;

            case "btnVersionUpdate":
                PlatformSdkManager.ins.VersionUpdate();
                break;

            case "btnCleanLocalData":
                PlatformSdkManager.ins.CleanLocalData();
                break;

            case "btnLoginServerLog":
                PlatformSdkManager.ins.LoginServerLog(PlatformSdkManager.ins.serverId);
                break;

            case "btnActivityOpenLog":
                PlatformSdkManager.ins.ActivityOpenLog();
                break;

            case "btnActivityBeforeLoginLog":
                PlatformSdkManager.ins.ActivityBeforeLoginLog();
                break;

            case "btnCreateRoleLog":
                // The role name and the level 1 below are fixed sample arguments.
                PlatformSdkManager.ins.CreateRoleLog("roleName01");
                break;

            case "btnRoleLevelLog":
                PlatformSdkManager.ins.RoleLevelLog(1);
                break;

            case "btnShowSdk":
                PlatformSdkManager.ins.ShowSdk(PlatformSdkManager.ins.serverId);
                break;

            case "btnExitApp":
                PlatformSdkManager.ins.ExitApp();
                break;
        }
    }
}
