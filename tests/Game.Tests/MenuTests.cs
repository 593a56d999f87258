using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : StandInTest
{
    [Theory]
    [InlineData("Myket", "https://myket.ir/developer/dev-00000")]
    [InlineData("CafeBazaar", "https://cafebazaar.ir/developer/000000000000")]
    [InlineData("Neither", null)]
    public void OtherGamesOpensTheStorePageByFlag(string flag, string url)
    {
        // Cleared because the base constructor does not reset it, so the Neither case proves that
        // nothing was opened rather than reading a URL left over from an earlier case.
        Application.openedURL = null;
        // With the flag Neither, no store flag that OtherGames checks is set, so openedURL must
        // stay null.
        PlayerPrefs.SetInt(flag, 1);
        Add<End_Scene>().OtherGames();
        Assert.Equal(url, Application.openedURL);
    }

    [Fact]
    public void EndSceneOpensTheChannelAndGoesHome()
    {
        // Starting from build index 40 makes the later return to index 0 observable.
        SceneManager.LoadScene(40);
        var loading = Panel();
        var end = Add<End_Scene>("Loading_Next", loading);
        end.Aparat_Url();
        Assert.Equal("https://www.aparat.com/DravaLio", Application.openedURL);
        end.Loading();
        Assert.True(loading.activeSelf);
        // Steps just past two seconds of frames after the loading panel appears, before the home
        // scene at index 0 must be active.
        Play(2.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Theory]
    [InlineData("CafeBazaar", "ACTION_EDIT", "bazaar://details?id=com.dravalio.majidaghayegoal", "com.farsitel.bazaar")]
    [InlineData("Myket", "ACTION_VIEW", "myket://comment?id=com.dravalio.majidaghayegoal", null)]
    public void RatingStartsTheStoresIntent(string flag, string action, string url, string package)
    {
        PlayerPrefs.SetInt(flag, 1);
        Add<End_Scene>().getRateToGame();
        var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        var intent = (AndroidJavaObject)activity.called["startActivity"];
        Assert.Equal("android.content.Intent." + action, intent.called["setAction"]);
        Assert.Equal(url, ((AndroidJavaObject)intent.called["setData"]).args[0]);
        // GetValueOrDefault yields null when setPackage was never called, which is the expected
        // result for the second store flag.
        Assert.Equal(package, intent.called.GetValueOrDefault("setPackage"));
    }

    /// <summary>
    /// Minutes since local midnight, on the same scale as the Minute_n slots; for example, 14:05
    /// gives 14 * 60 + 5 = 845.
    /// </summary>
    static int Present => DateTime.Now.Hour * 60 + DateTime.Now.Minute;

    /// <summary>
    /// Seeds the stored heart count, then builds Heart_Time wired to two fresh Text labels so its
    /// countdown and count can be read back.
    /// </summary>
    static (Heart_Time hearts, Text time, Text count) Hearts(int stored)
    {
        PlayerPrefs.SetInt("Heart", stored);
        Text time = Add<Text>(), count = Add<Text>();
        return (Add<Heart_Time>("Time_Number", time, "Heart_Number", count), time, count);
    }

    [Theory]
    [InlineData(-2, 0, 0)]
    [InlineData(3, -1, 5)]
    public void StartClampsNegativeHeartsAndRefillsOnANewDay(int stored, int startDayBack, int hearts)
    {
        // A startDayBack of -1 stores yesterday's day of the month, so the component sees a new
        // day; 0 keeps today.
        PlayerPrefs.SetInt("StartDay", DateTime.Now.Day + startDayBack);
        // Slot 1 is set past the 1440 minutes of a day, so it never fires by time alone and must
        // stay 2000 unless a new-day refill clears it.
        PlayerPrefs.SetInt("Minute_1", 2000);
        Hearts(stored);
        Host.Step(Frame);
        Assert.Equal(hearts, PlayerPrefs.GetInt("Heart"));
        // In case (-2, 0) the hearts clamp to 0 and the slot survives; in case (3, -1) the new day
        // refills to 5 and clears slot 1.
        Assert.Equal(hearts == 5 ? 0 : 2000, PlayerPrefs.GetInt("Minute_1"));
    }

    [Theory]
    [InlineData(2, "^12:[0-5][0-9]$")]
    [InlineData(4, "^ﻞﻣﺎﮐ$")]
    public void UpdateAddsALifePerPassedSlotAndCountsDownToTheNext(int stored, string shown)
    {
        PlayerPrefs.SetInt("StartDay", DateTime.Now.Day);
        // Slot 1 passed a minute ago and slot 2 is due in 12 minutes, so exactly one life is added
        // and the countdown shows 12 minutes.
        PlayerPrefs.SetInt("Minute_1", Present - 1);
        PlayerPrefs.SetInt("Minute_2", Present + 12);
        var (_, time, count) = Hearts(stored);
        Play(2 * Frame);
        Assert.Equal(stored + 1, PlayerPrefs.GetInt("Heart"));
        Assert.Equal(0, PlayerPrefs.GetInt("Minute_1"));
        Assert.Equal((stored + 1).ToString(), count.text);
        // With 4 stored, the added life reaches 5, so the label changes from a countdown to the
        // full-hearts text matched in the second case.
        Assert.Matches(shown, time.text);
    }

    [Fact]
    public void SlotsSetLateYesterdayPastTheDaysLastMinuteFireAfterMidnight()
    {
        PlayerPrefs.SetInt("StartDay", DateTime.Now.Day);
        var (_, time, _) = Hearts(2);
        Host.Step(Frame);
        // After a frame on today's date, StartDay moves back a day and the slots are stored as
        // 1440 plus the present minute, as if set yesterday for a time after midnight. The next
        // frame must bring them onto today, firing slot 1 and counting down to slot 2.
        PlayerPrefs.SetInt("StartDay", DateTime.Now.AddDays(-1).Day);
        PlayerPrefs.SetInt("Minute_1", 1440 + Present - 1);
        PlayerPrefs.SetInt("Minute_2", 1440 + Present + 12);
        Host.Step(Frame);
        Assert.Equal(3, PlayerPrefs.GetInt("Heart"));
        Assert.Matches("^12:[0-5][0-9]$", time.text);
    }

    [Fact]
    public void FiveHeartsShowTheFullTextAndClearTheSlots()
    {
        // A leftover slot must be cleared once hearts are full, since no life is missing.
        PlayerPrefs.SetInt("Minute_3", Present + 5);
        var (_, time, _) = Hearts(5);
        Host.Step(Frame);
        Assert.Equal("ﻞﻣﺎﮐ", time.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Minute_3"));
    }

    [Fact]
    public void CreateHeartTimeSetsASlotPerMissingLife20MinutesApart()
    {
        PlayerPrefs.SetInt("StartDay", DateTime.Now.Day);
        // Slot 4 must keep 2000, because a count of 2 leaves three lives missing, so only slots 1
        // to 3 are written.
        PlayerPrefs.SetInt("Minute_4", 2000);
        var (hearts, _, _) = Hearts(2);
        Host.Step(Frame);
        hearts.CreateHeartTime();
        int start = PlayerPrefs.GetInt("StartTime");
        // Slots fall 20, 40 and 60 minutes after StartTime; for example, a StartTime of 600 gives
        // 620, 640 and 660.
        Assert.Equal(new[] { start + 20, start + 40, start + 60, 2000 },
            new[] { "Minute_1", "Minute_2", "Minute_3", "Minute_4" }.Select(key => PlayerPrefs.GetInt(key)));
    }

    [Fact]
    public void HeartBuysAddOneThreeAndFive()
    {
        var (hearts, _, _) = Hearts(0);
        // Each buy adds to the current count: 0 + 1 = 1, then + 3 = 4, then + 5 = 9.
        hearts.Heart_Buy_1();
        Assert.Equal(1, PlayerPrefs.GetInt("Heart"));
        hearts.Heart_Buy_2();
        Assert.Equal(4, PlayerPrefs.GetInt("Heart"));
        hearts.Heart_Buy_3();
        Assert.Equal(9, PlayerPrefs.GetInt("Heart"));
    }
}
