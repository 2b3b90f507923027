using System.IO;
using System.Text;
using Xunit;

public class UpdateTests
{
    const string View = "UI Root/ui_battle/ui/UpdateView";

    // The start updates from the CDN first: two packages (0 -> 2) are fetched with progress shown, saved, and a view they carry replaces the shipped one.
    [Fact]
    public void UpdateFetchesThePackagesAndTheirViewIsUsed()
    {
        string output = GameRun.Play("assets/scenario.json", string.Join("\n",
            "frames 20",
            "dump " + View,
            "wait UI Root/ui_battle/ui/LoginView/enterPanel/btnEnter",
            "dump UI Root/ui_battle/ui"), cdn =>
        {
            // The folder standing for the CDN's Android resources.
            string dir = Path.Combine(cdn, "cdn-res.example/res/android");
            // Version 2 against the shipped 0 makes the updater fetch packages up to 2.
            File.WriteAllText(Path.Combine(dir, "ver_out.txt"), "2");
            // The appended fromUpdate node marks the view, so the later dump shows the packaged
            // copy was loaded.
            byte[] view = Encoding.UTF8.GetBytes(File.ReadAllText(Path.Combine(GameRun.Root, "assets/ui/view/LoginView.assetbundle")) + "\n  fromUpdate\n");
            using (BinaryWriter pkg = new BinaryWriter(File.Create(Path.Combine(dir, "update_1.pkg"))))
            {
                // BinaryWriter writes the ints little-endian and the path with its length prefix.
                // The reader must take them in exactly this order.
                pkg.Write(1);
                pkg.Write(view.Length);
                pkg.Write("ui/view/LoginView.assetbundle");
                pkg.Write(view);
            }
        });
        Assert.Contains("labInfo \"http://cdn-res.example/res/android/update_1.pkg\"", output);
        Assert.Contains("labTalk \"正在更新...1\"", output);
        Assert.Contains("\n    fromUpdate", output);
        // After the last progress text the update view is closed.
        Assert.DoesNotContain("UpdateView", output.Substring(output.LastIndexOf("labTalk")));
    }

    // A CDN version file that can't be read, or that holds no number: the update fails with the code's alert and the game does not start.
    [Fact]
    public void UnreadableVersionFileAlertsAndStops()
    {
        string output = GameRun.Play("assets/scenario.json", "frames 30\ndump UI Root/ui_battle/ui",
            cdn => File.Delete(Path.Combine(cdn, "cdn-res.example/res/android/ver_out.txt")));
        Assert.Contains("lAlter \"更新失败，请稍后重试: Path >> http://cdn-res.example/res/android/ver_out.txt error : Couldn't open file", output);
        Assert.DoesNotContain("LoginView", output);
        output = GameRun.Play("assets/scenario.json", "frames 30\ndump UI Root/ui_battle/ui",
            cdn => File.WriteAllText(Path.Combine(cdn, "cdn-res.example/res/android/ver_out.txt"), "v2"));
        Assert.Contains("lAlter \"更新失败，请稍后重试: Parse Version Failed!\"", output);
        Assert.DoesNotContain("LoginView", output);
    }
}
