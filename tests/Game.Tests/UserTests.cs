using Xunit;

public class UserTests
{
    // Name, level, money and vip come from the server at login and follow its later pushes (an attribute type the client does not know is ignored).
    [Fact]
    public void TheMainViewShowsTheUserAndFollowsTheServersPushes()
    {
        const string top = MainViewTests.Main + "MainPanel/TopLeft";
        string output = MainViewTests.Play("assets/scenarios/mainview.json",
            "dump " + top, "click " + top + "/btn_sign", "wait " + top + "/btn_vip", "dump " + top);
        Assert.Matches("txt_name \"player1\"\n *txt_lv \"12\"\n *btn_pay[\\s\\S]*txt_gold \"5000\"[\\s\\S]*txt_crystal \"100\"[\\s\\S]*txt_energy \"30/60\"", output);
        // After the sign push: level 13, the vip button shown and gold 5600. Crystal stays 100
        // because no push changed it.
        Assert.Matches("txt_lv \"13\"\n *btn_vip[\\s\\S]*txt_gold \"5600\"[\\s\\S]*txt_crystal \"100\"", output);
    }

    // A push repeating a value changes nothing: views are told only of values that change.
    [Fact]
    public void OnlyChangedValuesAreAnnounced()
    {
        var info = new UserModel().myUserInfo;
        var seen = new System.Collections.Generic.List<object>();
        info.AddEventListener(MyUserInfo.EVENT_USER_INFO_UPDATE, e => seen.Add(e.eventData));
        info.gold = 5000;
        // Repeating 5000 raises nothing.
        info.gold = 5000;
        // A new UserModel's crystal is already 0, so this is no change either.
        info.crystal = 0;
        Assert.Equal(new object[] { MyUserInfo.ATTR_GOLD }, seen);
    }
}
