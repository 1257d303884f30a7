/*
 * Drives the app's screens with scripted taps and waits on a fresh install per test, then checks
 * controller states, stored settings, animation positions and colours, and the lines printed for
 * opened pages, vibrations and ads. Most tests launch straight to the menu by marking a promotion
 * as just shown, issue commands through Do, and read screen fields or the captured console output.
 * Timing checks rely on the fixed 0.02 s frame step, so each wait advances a known number of
 * frames. Stored values survive the relaunches some tests make, since only the constructor clears
 * them.
 */
using System;
using System.IO;
using QuaroRio;
using QuaroRio.Application;
using QuaroRio.Application.Misc.Buttons;
using QuaroRio.Application.Screens;
using QuaroRio.Audio;
using QuaroRio.Entities;
using QuaroRio.Platform;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
    /// <summary>
    /// Checks the shake started by a refused tap: 0.1 s later the button sits 10 units right of its
    /// start, and 0.3 s after that it is back, to one decimal place.
    /// </summary>
    private void AssertShakes(Button button)
    {
        float x = button.transform.localPosition.x;
        Do("wait 0.1");
        Assert.Equal(x + 10, button.transform.localPosition.x, 1);
        Do("wait 0.3");
        Assert.Equal(x, button.transform.localPosition.x, 1);
    }

    [Fact]
    public void MenuBadgeStoreTabsSettingsAndPages()
    {
        LaunchToMenu();
        Menu menu = controller.screens.menu;
        Store store = controller.screens.store;
        // The update badge is still at zero scale 0.4 s after launch and has grown to between 1
        // and 1.1 by 0.7 s.
        Do("wait 0.4");
        Assert.Equal(0, menu.update.GetScaleX());
        Do("wait 0.3");
        Assert.InRange(menu.update.GetScaleX(), 1, 1.1f);

        // A store opened on tab 3 keeps that tab when reopened without one, while the song button
        // opens it on tab 2.
        Do("tap menu.OnStore 3");
        Assert.Equal(Controller.State.STORE, controller.state);
        Assert.Equal(3, store.tab);
        Do("tap store.OnClose", "tap menu.OnStore");
        Assert.Equal(3, store.tab);
        Do("tap store.OnClose", "tap menu.OnSong");
        Assert.Equal(2, store.tab);
        Do("tap store.OnClose");
        Assert.Equal(Controller.State.MENU, controller.state);
        Assert.False(store.states.create);

        Do("tap menu.OnMore");
        Assert.Equal(Controller.State.MORE, controller.state);
        // Each social button prints an open line; two of them are checked in the captured output.
        Do("tap menu.OnRate", "tap menu.OnFacebook", "tap menu.OnTwitter", "tap menu.OnInstagram");
        Assert.Contains("open market://details", output.ToString());
        Assert.Contains("open https://www.instagram.com/publisher", output.ToString());

        // A relaunch builds a new scene, whose badge starts with its create flag false.
        Launch();
        Assert.False(controller.screens.menu.update.states.create);
    }

    [Fact]
    public void SettingsSwitchesShowAndFlipTheStoredStates()
    {
        LaunchToMenu();
        More more = controller.screens.more;
        AudioSource song = controller.generator.song;
        // A close tapped right after opening leaves the settings screen up; 0.2 s in, the
        // background is fully opaque.
        Do("tap menu.OnMore", "tap more.buttons.close", "wait 0.1");
        Assert.Equal(Controller.State.MORE, controller.state);
        Do("wait 0.1");
        Assert.Equal(1, Node_Color.GetColor(more.background).a, 2);
        Assert.Equal(Switch.State.ENABLE, more.buttons.sound.state);

        // Sound off is global state on Sound, while the music switch also stops the generator's
        // song, and switching it back on plays it again.
        Do("tap more.buttons.sound", "tap more.buttons.music");
        Assert.Equal(Sound.State.DISABLE, Sound.state);
        Assert.Equal(Switch.State.DISABLE, more.buttons.music.state);
        Assert.False(song.isPlaying);
        Do("tap more.buttons.music");
        Assert.True(song.isPlaying);

        // Switching vibration off prints nothing; switching it on prints HARD after one frame and
        // WEAK 0.1 s later, each as the last line.
        Do("tap more.buttons.vibration");
        Assert.DoesNotContain("vibrate", output.ToString());
        Do("tap more.buttons.vibration", "wait 0.02");
        Assert.EndsWith("vibrate HARD" + System.Environment.NewLine, output.ToString());
        Do("wait 0.1");
        Assert.EndsWith("vibrate WEAK" + System.Environment.NewLine, output.ToString());

        // Reopening settings shows sound still off, so switch states outlast the screen.
        Do("wait 0.4", "tap more.buttons.close", "wait 0.2");
        Assert.Equal(Controller.State.MENU, controller.state);
        Do("tap menu.OnMore");
        Assert.Equal(Switch.State.DISABLE, more.buttons.sound.state);
    }

    [Fact]
    public void SettingsPagesPrivacyPurchasesAndAds()
    {
        LaunchToMenu();
        More more = controller.screens.more;
        // With no remote config the privacy button prints nothing; REMOTE_CONFIG pointing at a
        // file with privacy_policy_url makes it open that address, and the variable is cleared
        // straight after so later taps see no config again.
        Do("tap menu.OnMore", "wait 0.7", "tap more.buttons.facebook", "tap more.buttons.rate", "tap more.OnPrivacyPolicy");
        Assert.Contains("open https://www.facebook.com/", output.ToString());
        Assert.Contains("open market://details", output.ToString());
        Assert.DoesNotContain("privacy", output.ToString());
        string config = Path.GetTempFileName();
        File.WriteAllText(config, "privacy_policy_url=https://localhost/privacy");
        System.Environment.SetEnvironmentVariable("REMOTE_CONFIG", config);
        Do("tap more.OnPrivacyPolicy");
        System.Environment.SetEnvironmentVariable("REMOTE_CONFIG", null);
        Assert.Contains("open https://localhost/privacy", output.ToString());

        // Unpaid, the services, restore and ad buttons each shake, and the ad button keeps a green
        // channel of 185/255.
        Do("tap more.buttons.services");
        AssertShakes(more.buttons.services);
        Do("tap more.buttons.restore");
        AssertShakes(more.buttons.restore);
        Do("tap more.buttons.ad");
        AssertShakes(more.buttons.ad);
        Assert.Equal(185f / 255f, Node_Color.GetColor(more.buttons.ad).g, 3);
        Do("tap more.OnMediations");
        Assert.Contains("ad CHARTBOOST", output.ToString());

        // Paid, the ad tap disables ads and dims green to 124/255; unpaid again, a further tap
        // leaves the button unmoved and mediations prints nothing into the just-cleared output.
        Purchases.paid = true;
        Do("tap more.buttons.ad");
        Assert.Equal(Ad.State.DISABLE, Ad.state);
        Assert.Equal(124f / 255f, Node_Color.GetColor(more.buttons.ad).g, 3);
        Purchases.paid = false;
        float x = more.buttons.ad.transform.localPosition.x;
        Do("tap more.buttons.ad", "wait 0.1");
        Assert.Equal(x, more.buttons.ad.transform.localPosition.x, 3);
        output.GetStringBuilder().Clear();
        Do("tap more.OnMediations");
        Assert.Equal("", output.ToString());
    }

    [Fact]
    public void ThePromotionMovesToTheNextEntryDailyAndStartsOverAfterTwoDays()
    {
        // A promotion shown 25 hours ago at index 3 advances to 4 at launch without opening; a
        // second launch keeps 4.
        Storage.SetInt("promotion.time", Times.Now() - 25 * 3600);
        Storage.SetInt("promotion.index", 3);
        Launch();
        Assert.Equal(4, controller.screens.promotion.GetIndex());
        Assert.False(controller.screens.promotion.State());
        Launch();
        Do("tap controller.ChangeState PROMOTION");
        Assert.Equal(4, controller.screens.promotion.GetIndex());

        // Stepping on from index 7 wraps to 1, and 1 is written back to storage.
        Storage.SetInt("promotion.time", Times.Now() - 25 * 3600);
        Storage.SetInt("promotion.index", 7);
        Launch();
        Assert.Equal(1, controller.screens.promotion.GetIndex());
        Assert.Equal(1, Storage.GetInt("promotion.index"));

        // After 49 hours the index starts over at 1 instead of stepping on from 4.
        Storage.SetInt("promotion.time", Times.Now() - 49 * 3600);
        Storage.SetInt("promotion.index", 4);
        Launch();
        Assert.Equal(1, Storage.GetInt("promotion.index"));
    }

    [Fact]
    public void ThePromotionSpringsInAndClosesToTheMenuFromLaunchElseToPrepare()
    {
        // Launched with no recent promotion, it opens with the background between 500 and 1080 and
        // slides to 0 within 3 s; the close button then sits at y 100, transparent, and rises to
        // 300 a second later.
        Launch("finish 0 0.35 3");
        Promotion promotion = controller.screens.promotion;
        Assert.InRange(promotion.background.transform.localPosition.x, 500, 1080);
        Do("wait 3");
        Assert.Equal(0, promotion.background.transform.localPosition.x, 1);
        Assert.Equal(100, promotion.buttons.close.transform.localPosition.y, 1);
        Assert.Equal(0, Node_Color.GetColor(promotion.buttons.close).a, 2);
        Do("wait 1");
        Assert.Equal(300, promotion.buttons.close.transform.localPosition.y, 0);
        Do("tap promotion.buttons.close", "wait 1.1");
        Assert.Equal(Controller.State.MENU, controller.state);
        Assert.False(promotion.states.create);

        // Backdating the promotion during a game makes it appear within 5 s, and closing it then
        // leads to prepare, not the menu.
        Do("tap menu.OnStart", "tap prepare.Hide", "wait 0.2");
        Storage.SetInt("promotion.time", Times.Now() - 25 * 3600);
        RunUntil(() => controller.state == Controller.State.PROMOTION, 5);
        Do("wait 4", "tap promotion.buttons.close", "wait 1");
        Assert.Equal(Controller.State.PREPARE, controller.state);
    }

    [Fact]
    public void PrepareOpensStoreAndSettingsAndRentComesAndGoesByState()
    {
        LaunchToMenu();
        // Store and settings opened from prepare both return to prepare when closed.
        Do("tap menu.OnStart", "tap prepare.OnStore", "wait 0.2");
        Assert.True(controller.screens.store.states.create);
        Do("tap store.OnClose", "wait 0.2", "tap prepare.OnMore", "wait 0.7");
        Assert.Equal(Controller.State.MORE, controller.state);
        Do("tap more.buttons.close", "wait 0.2");
        Assert.Equal(Controller.State.PREPARE, controller.state);

        // Changing to NONE after RENT leaves the controller in prepare.
        Do("tap controller.ChangeState RENT");
        Assert.True(controller.screens.rent.states.create);
        Do("tap controller.ChangeState NONE");
        Assert.Equal(Controller.State.PREPARE, controller.state);
    }

    [Fact]
    public void TheGameScreenDropsAPausePopupLeftFromAnEarlierRun()
    {
        // A pause popup survives a loss: 2.1 s after LOSE the controller is in prepare with the
        // popup still created, and only starting the next game drops it.
        LaunchToGame("finish 0 0.35 60");
        Do("tap game.OnPause", "tap controller.ChangeState LOSE", "wait 2.1");
        Assert.Equal(Controller.State.PREPARE, controller.state);
        Assert.True(controller.popups.pause.states.create);
        Do("tap prepare.Hide", "wait 0.2");
        Assert.Equal(Controller.State.GAME, controller.state);
        Assert.False(controller.popups.pause.states.create);
    }
}
