using Xunit;

public class PlatformSdkTests
{
    // The SDK stands from the start: the crystal "+" pays through it and is answered unpaid (the SDK panel, opened from the main view's pay button
    // before, shows that answer when reopened); the panel's own pay is answered unpaid too and its sign-in completes with the platform account.
    [Fact]
    public void CrystalPlusAndPayAreAnsweredUnpaidAndSignInCompletes()
    {
        // Pay is clicked twice. The first opens the SDK panel, closed through coverPanel, so the
        // crystal "+" answer lands in the log and is shown when the panel is reopened.
        const string view = "UI Root/ui_battle/ui/PlatformSdkView/", pay = "click " + MainViewTests.Main + "MainPanel/TopLeft/btn_pay";
        string output = MainViewTests.Play("assets/scenarios/mainview.json",
            pay, "wait " + view + "mainPanel", "frames 20", "click " + view + "coverPanel", "frames 20",
            "click " + MainViewTests.Main + "MainPanel/TopLeft/resBar/crystal/btn_add_crystal", pay, "wait " + view + "mainPanel", "dump " + view + "mainPanel/labLog",
            "click " + view + "mainPanel/btnPay", "dump " + view + "mainPanel/labLog", "click " + view + "mainPanel/btnAuthorize", "dump " + view + "mainPanel/labLog");
        // The three labLog dumps in order: the crystal "+" answer, the panel's own pay, the
        // sign-in.
        Assert.Contains("labLog \"payCancel\"\nlabLog \"payCancel\"\nlabLog \"authorizeComplete\"", output);
    }
}
