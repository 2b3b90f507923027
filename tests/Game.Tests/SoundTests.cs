using Xunit;

public class SoundTests
{
    // The castle plays its looping music (72003); a menu button plays its click (73020) on an AudioSource, which goes back to the pool once its clip has played.
    [Fact]
    public void EventsPlayTheirSoundsUntilTheClipEnds()
    {
        // A path prefix for the bottom-right button panel of the main view.
        const string buttons = MainViewTests.Main + "BtnPanel/BottomRight/";
        string output = MainViewTests.Play("assets/scenarios/mainview.json",
            "click " + buttons + "btn_expand", "click " + buttons + "expand/btn_bag", "frames 3", "dump", "frames 40", "dump");
        // Splitting on the dump header leaves dumps[0] as the text before any dump. dumps[1] is
        // the dump after 3 frames, and dumps[2] is the dump after 40 more.
        string[] dumps = output.Split("UI Root\n  Camera\n");
        Assert.Contains("\n72003(Clone)\n", dumps[1]);
        Assert.Contains("\n73020(Clone)", dumps[1]);
        Assert.Contains("\n72003(Clone)\n", dumps[2]);
        // By the later dump the click's clip has ended and its source has left the tree, while the
        // looping music is still present.
        Assert.DoesNotContain("73020", dumps[2]);
    }

    // A stopped sound stays stopped (its AudioSource is going back to the pool), and volumes stay within 0..1.
    [Fact]
    public void AStoppedSoundCannotRestartAndVolumeIsClamped()
    {
        var info = new SoundInfo(73020, false);
        int changes = 0;
        info.AddEventListener(SoundInfo.SOUND_STATE_CHANGE, e => changes++);
        info.state = SoundState.Stop;
        // Play after Stop is ignored, so only the first change raises the event.
        info.state = SoundState.Play;
        Assert.Equal(SoundState.Stop, info.state);
        Assert.Equal(1, changes);
        var model = new SoundModel();
        model.volume = 2;
        model.bgVolume = -1;
        Assert.Equal(1f, model.volume);
        Assert.Equal(0f, model.bgVolume);
    }
}
