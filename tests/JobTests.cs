/*
 * Drives the ad, billing and reward code through a loaded scene and checks what it prints and
 * saves. The static constructor loads the scene once, so every Awake has set its static instance
 * before a test runs. Each test's constructor then resets shared state and points console output
 * at a fresh buffer. Touches and elapsed time come only from Host.Frame, so delays are tested by
 * stepping frames. Said returns and clears what was printed, so each check sees only the output of
 * the steps just before it.
 */
using System;
using System.IO;
using com.sdkcallsep;
using com.unity3d.player;
using paycom.paysepnew;
using UnityEngine;
using Xunit;

// the scripts keep singletons and PlayerPrefs is shared, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/jobs.md, through Adunion4Unity.Instance and Host.Frame as the example joins them.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Collects console output for one test; xUnit builds a new instance for every test, so each
    /// test starts with an empty buffer.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    static JobTests()
    {
        Program.LoadScene();
    }

    public JobTests()
    {
        Host.Frame(1f);                              // ends what an earlier test left waiting
        // Hides any icon a previous test left showing, so touches in this test only reach icons
        // that it shows itself.
        Adunion4Unity.Instance.HiddenVideoIcon();
        PlayerPrefs.SetInt("NoAds", 0);
        PayCallOnline.paid = false;
        // Redirected last, so whatever the reset steps print is not counted as this test's output.
        Console.SetOut(this.output);
    }

    // what has been printed since the last call
    private string Said()
    {
        string said = this.output.ToString();
        // Clearing the buffer means the next call returns only output printed after this one.
        this.output.GetStringBuilder().Clear();
        return said;
    }

    private static void TouchAt(float x, float y)
    {
        // Each touch also advances time by 0.1 s, and the pop-icon and delay checks count on that.
        Host.Frame(0.1f, new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });
    }

    private static void SetSaved(int cash, int items)
    {
        // Puts cash and all three item counts at known values, so rewards can be checked as exact
        // totals.
        PlayerPrefs.SetInt(Upgradepage.Earnedcash, cash);
        PlayerPrefs.SetInt(Upgradepage.Knifesavailable, items);
        PlayerPrefs.SetInt(Upgradepage.Bombsavailable, items);
        PlayerPrefs.SetInt(Upgradepage.Medikitavailable, items);
    }

    [Fact]
    public void StartUpInitialisesBothSdksAndTheirCallbackObjects()
    {
        // Both SDK wrappers are given the same player activity at start-up, and each callback
        // object carries the exact name checked here.
        Assert.Same(UnityPlayer.currentActivity, UnityCallOnline.activity);
        Assert.Same(UnityPlayer.currentActivity, PayCallOnline.activity);
        Assert.Equal("AdVedioCallBack", AdVedioCallBack.Instance.gameObject.name);
        Assert.Equal("PayCallback", AdPayCallback.Instance.gameObject.name);
    }

    [Fact]
    public void FullScreenAdAndBannerStopOnceNoAdsIsSaved()
    {
        Adunion4Unity.Instance.ShowFullScreenAd("2");
        Adunion4Unity.Instance.ShowBanner("top");
        Adunion4Unity.Instance.CloseBanner();
        Adunion4Unity.Instance.MoreGame();
        string said = Said();
        Assert.Contains("[ad SDK] full-screen ad 2", said);
        Assert.Contains("+++ ShowBanner: top", said);
        Assert.Contains("+++ CloseBanner", said);
        Assert.Contains("+++ MoreGame", said);

        // Once NoAds is 1, full-screen ads and banners print nothing at all.
        PlayerPrefs.SetInt("NoAds", 1);
        Adunion4Unity.Instance.ShowFullScreenAd("2");
        Adunion4Unity.Instance.ShowBanner("top");
        Assert.Equal("", Said());
    }

    [Fact]
    public void DelayedFullScreenAdWaitsAndCanBeCancelled()
    {
        // Id 11 waits about 3 s: nothing has appeared after 2.9 s, and the ad is shown by 3.1 s.
        AdVedioCallBack.Instance.ShowDelayFullScreen("11");
        Host.Frame(2.9f);
        Assert.DoesNotContain("[ad SDK]", Said());
        Host.Frame(0.2f);
        Assert.Contains("[ad SDK] full-screen ad 11", Said());

        // Id 5 waits less: it is not shown after 0.2 s but is shown by 0.4 s.
        AdVedioCallBack.Instance.ShowDelayFullScreen("5");
        Host.Frame(0.2f);
        Assert.DoesNotContain("[ad SDK]", Said());
        Host.Frame(0.2f);
        Assert.Contains("[ad SDK] full-screen ad 5", Said());

        AdVedioCallBack.Instance.ShowDelayFullScreen("6");
        // Cancelling before the wait ends drops the ad, so nothing appears even 5.1 s later.
        AdVedioCallBack.Instance.CancelPauseAd();
        Host.Frame(5f);
        Host.Frame(0.1f);
        Assert.DoesNotContain("[ad SDK]", Said());
    }

    [Fact]
    public void VideoAdRunsTheCallbackOnlyWhenWatched()
    {
        int runs = 0;
        bool watched = false;
        AdVedioCallBack.Instance.SetCallback(() => runs++);
        AdVedioCallBack.Instance.SetCallback((bool ok) => watched = ok);
        // An empty answer and a "0" answer both count as not watched, so neither callback runs.
        AdVedioCallBack.Instance.handleResult("");
        AdVedioCallBack.Instance.handleResult("0");
        Assert.False(watched);
        Assert.Equal(0, runs);

        // the "0" answer cleared the bool callback, so the plain one runs now
        Adunion4Unity.Instance.ShowVideoAd("14");
        Assert.Equal(1, runs);
        Adunion4Unity.Instance.ShowVideoAd("14");    // a used reward is not granted again
        Assert.Equal(1, runs);
        // A bool callback set again receives true, and the plain callback that was already used
        // does not run again.
        AdVedioCallBack.Instance.SetCallback((bool ok) => watched = ok);
        Adunion4Unity.Instance.ShowVideoAd("14");
        Assert.True(watched);
        Assert.Equal(1, runs);
    }

    [Fact]
    public void VideoIconRewardsATouchOnItAndAPopIconHidesOnATouchElsewhere()
    {
        SetSaved(0, 0);
        // The cash pop icon is shown under its own icon name. A touch at (100, 100) lands on it,
        // adds 2000 cash and refreshes the cash label.
        Adunion4Unity.Instance.ShowVideoIcon(Adunion4Unity.IconType.cashPop_Icon);
        Assert.Contains("[ad SDK] video icon Cashs2000Pop_Icon", Said());
        TouchAt(100, 100);
        Assert.Equal(2000, PlayerPrefs.GetInt(Upgradepage.Earnedcash));
        Assert.Equal("2000", Upgradepage.Mee.Cashtext.text);
        Assert.Contains("[ad SDK] toast: Congratulations! Get Cash x2000.", Said());

        Adunion4Unity.Instance.ShowVideoIcon(Adunion4Unity.IconType.cashPop_Icon);
        TouchAt(900, 900);                           // within 0.4 s the pop icon stays
        Assert.DoesNotContain("hidden", Said());
        // After 0.5 s more, a touch outside the pop icon hides it. A later touch where the icon
        // was grants nothing, so cash stays at 2000.
        Host.Frame(0.5f);
        TouchAt(900, 900);
        Assert.Contains("[ad SDK] video icon hidden", Said());
        TouchAt(100, 100);
        Assert.Equal(2000, PlayerPrefs.GetInt(Upgradepage.Earnedcash));

        // With no argument, the double-reward icon is shown.
        Adunion4Unity.Instance.ShowVideoIcon();
        Assert.Contains("[ad SDK] video icon doublereward_icon", Said());
    }

    [Fact]
    public void RewardsAddItemsAndCashAndRefreshThePages()
    {
        SetSaved(0, 0);
        // Starting from zero, the three-item reward gives 2 of each item and refreshes the labels
        // on the upgrades screen.
        AdVedioCallBack.Instance.VideoReward_3Items();
        Assert.Equal(2, PlayerPrefs.GetInt(Upgradepage.Bombsavailable));
        Assert.Equal("2", Currentupgradespage.Mee.Knifestext.text);
        Assert.Equal("2", Currentupgradespage.Mee.Medikittext.text);
        AdVedioCallBack.Instance.VideoReward_5000Cash();
        Assert.Equal("5000", Upgradepage.Mee.Cashtext.text);

        // Each single-item reward adds 1, taking every count to 3 on the in-game display.
        AdVedioCallBack.Instance.VideoReward_1Knife();
        AdVedioCallBack.Instance.VideoReward_1Bomb();
        AdVedioCallBack.Instance.VideoReward_1Medikit();
        Assert.Equal("3", UIcontrol.Mee.Knifestext.text);
        Assert.Equal("3", UIcontrol.Mee.Bombstext.text);
        Assert.Equal("3", UIcontrol.Mee.Medikittext.text);

        // With a level reward of 100, the double reward adds 100 (5000 to 5100) while its toast
        // reports the doubled total of 200. The quintuple reward adds 400 (5100 to 5500) and
        // reports 500.
        AdVedioCallBack.Instance.levelReward = 100;
        AdVedioCallBack.Instance.VideoReward_Double();
        Assert.Equal(5100, PlayerPrefs.GetInt(Upgradepage.Earnedcash));
        AdVedioCallBack.Instance.VideoReward_Quintuple();
        Assert.Equal(5500, PlayerPrefs.GetInt(Upgradepage.Earnedcash));
        string said = Said();
        Assert.Contains("toast: Congratulations! Get Ninja Stars x2,Granade x2,Medikit x2.", said);
        Assert.Contains("toast: Congratulations! Get Cash x5000.", said);
        Assert.Contains("Cash x200.", said);
        Assert.Contains("Cash x500.", said);
    }

    [Fact]
    public void GunVideosUnlockThreeGunsAndTheProgressIsReadBack()
    {
        // Resets gun progress so that only the first gun of each kind is unlocked and no views are
        // stored.
        PlayerPrefs.SetString(Upgradepage.Snippergunsunlocked, "100");
        PlayerPrefs.SetString(Upgradepage.Assaultgunsunlocked, "100");
        PlayerPrefs.SetInt("CurState", 0);
        PlayerPrefs.SetInt("RexterGK", 0);
        AdVedioCallBack.Instance.InitGunIconState();
        Adunion4Unity.Instance.ShowVideoIcon(Adunion4Unity.IconType.getGun_Icon);
        Assert.Contains("video icon RexterGK0", Said());
        TouchAt(900, 900);                           // not a pop icon: a touch elsewhere does nothing
        Assert.DoesNotContain("hidden", Said());

        // Touches at (100, 150) hit the gun icon, and each one counts as one watched video. After
        // two views the toast asks for one more.
        TouchAt(100, 150);
        TouchAt(100, 150);
        Assert.Contains("toast: Watch the ADS 1 more!", Said());
        TouchAt(100, 150);
        // The third view unlocks the second sniper gun by setting its digit to 1.
        Assert.Equal("110", PlayerPrefs.GetString(Upgradepage.Snippergunsunlocked));

        TouchAt(100, 150);
        // The next view is stored. Rebuilding the state from storage after zeroing both fields
        // gives back a state of 1 and a gun state of 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Lkiv95"));
        AdVedioCallBack.Instance.CurState = 0;
        AdVedioCallBack.Instance.CurGunState = 0;
        AdVedioCallBack.Instance.InitGunIconState();
        Assert.Equal(1, AdVedioCallBack.Instance.CurState);
        Assert.Equal(1, AdVedioCallBack.Instance.CurGunState);

        // Three more views still leave the string at 110; the fourth view sets the third sniper
        // digit.
        for (int i = 0; i < 3; i++)
        {
            TouchAt(100, 150);
        }
        Assert.Equal("110", PlayerPrefs.GetString(Upgradepage.Snippergunsunlocked));
        TouchAt(100, 150);
        Assert.Equal("111", PlayerPrefs.GetString(Upgradepage.Snippergunsunlocked));
        for (int i = 0; i < 3; i++)
        {
            TouchAt(100, 150);
        }
        // Three more views then unlock the second assault gun, and the saved state reaches 3.
        Assert.Equal("101", PlayerPrefs.GetString(Upgradepage.Assaultgunsunlocked));
        Assert.Equal(3, PlayerPrefs.GetInt("CurState"));
        Said();
        Adunion4Unity.Instance.ShowVideoIcon(Adunion4Unity.IconType.getGun_Icon);
        // With all three guns unlocked, asking for the gun icon shows nothing.
        Assert.DoesNotContain("video icon", Said());
    }

    [Fact]
    public void LevelMenuPopAlternatesAndWaits120Seconds()
    {
        SetSaved(0, 0);
        // The first level-menu pop is the cash pop, and touching it gives 5000 cash.
        Adunion4Unity.Instance.ShowVideoIcon(Adunion4Unity.IconType.levelMenuPop_Icon);
        TouchAt(100, 100);
        Assert.Equal(5000, PlayerPrefs.GetInt(Upgradepage.Earnedcash));

        // Later calls show nothing until 120 s have passed; at 119 s the items pop is still held
        // back.
        Adunion4Unity.Instance.ShowVideoIcon(Adunion4Unity.IconType.levelMenuPop_Icon);
        Host.Frame(119f);
        Adunion4Unity.Instance.ShowVideoIcon(Adunion4Unity.IconType.levelMenuPop_Icon);
        Assert.DoesNotContain("ItemsPop_Icon", Said());

        Host.Frame(1f);
        // After 120 s the pop alternates to the items pop, and touching it gives 2 knives.
        Adunion4Unity.Instance.ShowVideoIcon(Adunion4Unity.IconType.levelMenuPop_Icon);
        Assert.Contains("video icon ItemsPop_Icon", Said());
        TouchAt(100, 100);
        Assert.Equal(2, PlayerPrefs.GetInt(Upgradepage.Knifesavailable));
    }

    [Fact]
    public void ToastAndRewardDialogShowTheirMessages()
    {
        Adunion4Unity.Instance.Toast("Hello");
        // The reward dialog shows both values doubled: 10 and 20 become Gold 20 and Cash 40.
        Adunion4Unity.Instance.ShowVideoRewardDlg(10, 20);
        string said = Said();
        Assert.Contains("[ad SDK] toast: Hello", said);
        Assert.Contains("[ad SDK] toast: Congratulations! Get a double rewards, Gold: 20, Cash: 40", said);
    }

    [Fact]
    public void ExitGameAsksToExit()
    {
        // Exiting first asks the player to confirm through the SDK's exit dialog.
        Adunion4Unity.Instance.ExitGame();
        Assert.Contains("[ad SDK] exit dialog: Are you sure exit game?", Said());
    }

    [Fact]
    public void PurchaseSavesNoAdsAndRunsTheCallbacksOnceOnlyWhenPaid()
    {
        // Index 4 of the sku list is used, and the charge log reports that index together with the
        // sku.
        string sku = AdPayCallback.Instance.skuList[4];
        string paidSku = null;
        int paidId = -1;
        AdPayCallback.Instance.SetCallback((string s) => paidSku = s);
        AdPayCallback.Instance.SetCallback((int id) => paidId = id);

        // An sku that is not in the list is never sent to billing.
        Adunion4Unity.Instance.Pay("no such sku");
        Assert.DoesNotContain("[billing SDK]", Said());
        Adunion4Unity.Instance.Pay(sku);
        Assert.Contains("[billing SDK] charge 4 " + sku + ": unpaid", Said());
        // An unpaid charge saves nothing and runs no callback.
        Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
        Assert.Null(paidSku);

        PayCallOnline.paid = true;
        Adunion4Unity.Instance.Pay(sku);
        // A paid charge saves NoAds as 1 and hands the sku and its index to the two callbacks.
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
        Assert.Equal(sku, paidSku);
        Assert.Equal(4, paidId);

        paidSku = null;
        // Callbacks run only once, so a second paid purchase leaves the string callback's target
        // unset.
        Adunion4Unity.Instance.Pay(7, AdPayCallback.Instance.skuList[7]);
        Assert.Null(paidSku);
    }
}
