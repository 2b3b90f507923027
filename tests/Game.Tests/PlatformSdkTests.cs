using Xunit;

public class PlatformSdkTests
{
    // The main view's pay button opens the SDK panel; its pay is answered unpaid and its sign-in, with no platform account set, cancelled.
    [Fact]
    public void PayIsAnsweredUnpaidAndSignInWithoutAccountIsCancelled()
    {
        const string panel = "UI Root/ui_battle/ui/PlatformSdkView/mainPanel";
        string output = MainViewTests.Play("assets/scenarios/mainview.json",
            "click " + MainViewTests.Main + "MainPanel/TopLeft/btn_pay", "wait " + panel,
            "click " + panel + "/btnPay", "dump " + panel + "/labLog", "click " + panel + "/btnAuthorize", "dump " + panel + "/labLog");
        Assert.Contains("labLog \"payCancel\"\nlabLog \"authorizeCancel\"", output);
    }
}
