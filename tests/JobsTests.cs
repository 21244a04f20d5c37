using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, through the example's scene as the console drives it.</summary>
public class JobsTests
{
    InGameSceneManager Manager { get { return InGameSceneManager._inGameSceneManager; } }

    [Fact]
    public void LaunchPicksTheLanguageSignsInAsksTheTimeAndShowsTheMenu()
    {
        var server = new Thread(() => TimeServer.Main(new[] { "8791" })) { IsBackground = true };
        server.Start();
        for (int i = 0; i < 50 && new WWW("http://127.0.0.1:8791/").text == null; i++)
            Thread.Sleep(100);
        string lang = Environment.GetEnvironmentVariable("LANG"), url = Scene.timeServer;
        Environment.SetEnvironmentVariable("LANG", "pt_BR.UTF-8");
        Scene.timeServer = "http://127.0.0.1:8791/phpcontroller.php";
        try
        {
            string printed = Host.Printed(() => { Host.Launch(); Host.Run("wait 1"); });
            Assert.Contains("signed in", printed);
            Assert.Equal(1, God._god.currentLanguage);
            Assert.Equal("Dia", LocalizationManager.Localize("[DAY]"));
            Assert.Equal("0", Host.Text("Coins"));
            Assert.Equal("0", Host.Text("BestScore"));
            Assert.NotNull(PlayerLoop.Find("Mombo0(Clone)"));
            Assert.True(God._god.gotTime);
            Assert.True(Math.Abs((God._god.currentDateTime - DateTime.Now).TotalSeconds) < 5);
            Assert.False(Host.Active("DailyRewardBt"));
            Host.Run("tap InGameSceneManager ResetGame", "wait 2");
            Assert.True(Host.Active("DailyRewardBt"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
            Scene.timeServer = url;
        }
    }

    [Fact]
    public void TheFirstRunPlaysTheTutorialThenDashesScoreCombos()
    {
        Host.Launch();
        Host.Run("tap InGameSceneManager ClickStart", "wait 2.5");
        Assert.Equal(LocalizationManager.Localize("[TUTO_1]"), Host.Text("Tuto"));
        Assert.Equal(0, Time.timeScale);
        Host.Run("tap InGameSceneManager TutoClick", "wait 1");
        Assert.Equal("1", Host.Text("Score"));
        Host.PlayTutorialRest();
        Assert.False(Host.Active("TutoAllGroup"));
        Assert.True(Host.Active("CharController"));
        Host.Run("wait 10");
        Assert.True(Manager.score > 5);
        Assert.Equal(Manager.score.ToString(), Host.Text("Score"));
        Assert.True(Manager.savedFriends > 0 || Manager.currentWeather > 0);
    }

    [Fact]
    public void APigGivesCoinsWithAGoldPopup()
    {
        Host.Launch();
        Host.StartRun();
        var pig = PlayerLoop.Find("Pig0").GetComponent<Pig>();
        pig.SetPosition(Character._character.transform.position + new Vector3(0, -4, 0), 0);
        Host.Run("tap Character Dash", "wait 0.2");
        Assert.Equal(5, God._god.totalCoins);
        Assert.Equal("+5", Host.Text("Gold1"));
        Host.Run("wait 1");
        Assert.Equal("5", Host.Text("Coins"));
    }

    [Fact]
    public void ASecretBoxGivesAPowerUp()
    {
        Host.Launch();
        Host.StartRun();
        PlayerLoop.Find("SecretBox0").GetComponent<SecretBox>().SetPosition(Character._character.transform.position + new Vector3(0, -4, 0), 0);
        Host.Run("tap Character Dash", "wait 0.2");
        Assert.False(Host.Active("SecretBox0"));
        Assert.True(Host.Active("PowerupNotice"));
        Assert.NotEqual(-1, Character._character.lastPowerup);
        Assert.StartsWith(LocalizationManager.Localize("[PWP_INGAME_" + new[] { "SP", "BIG", "DUCK", "2XS", "2XC", "GUYS" }[Character._character.lastPowerup] + "]"), Host.Text("PowerupNotice"));
    }

    [Fact]
    public void FallingIntoTheBottomZoneKillsAndEndsTheRun()
    {
        Host.Launch();
        Host.StartRun();
        Host.Fall();
        Assert.False(Character._character.alive);
        Host.Run("wait 12");
        Assert.True(Manager.endGame);
        Assert.True(Host.Active("RetryBt"));
    }

    [Fact]
    public void AContinuePaysCoinsAndRevives()
    {
        Host.Launch();
        God._god.totalCoins = 100;
        Host.StartRun();
        Manager.score = 301;
        Host.Fall();
        Assert.True(Host.Active("ContinueGroup"));
        Assert.Equal("5", Host.Text("ContinueCost"));
        Host.Run("tap InGameSceneManager SetContinuar", "wait 0.2");
        Assert.True(Character._character.alive);
        Assert.Equal(95, God._god.totalCoins);
        Assert.False(Host.Active("ContinueGroup"));
    }

    [Fact]
    public void TheEndOfARunFillsTheGiftBarAndAFullBarGivesAGift()
    {
        Host.Launch();
        God._god.currentGiftXp = 100;
        Host.StartRun();
        Manager.score = 60;
        Host.Fall();
        Host.Run("wait 5");
        Assert.True(Host.Active("GiftScreen"));
        Host.Run("tap GiftScreen ClickOpen", "wait 3");
        Assert.Equal(500, God._god.totalCoins);
        Host.Run("wait 5");
        Assert.Equal(60, God._god.bestScore);
        Assert.True(Host.Active("TrophyGroup"));
        Assert.Equal(1, God._god.totalGifts);
        Assert.True(Host.Active("NewMomboBt"));
        Assert.Contains(3, God._god._completedQuest);
    }

    [Fact]
    public void RestartTrueSavesReloadsAndGoesStraightIntoARunWithAnInterstitialEveryFifth()
    {
        Host.Launch();
        Host.StartRun();
        for (int run = 1; run <= 5; run++)
        {
            Manager.score = 10;
            Host.Fall();
            Host.Run("wait 12");
            string printed = Host.Printed(() => Host.Run("tap InGameSceneManager RestartTrue", "wait 2"));
            Assert.Equal(run == 5, printed.Contains("Chartboost: interstitial shown"));
        }
        Assert.Equal(0, God._god.banner);
        Assert.StartsWith("10|", PlayerPrefs.GetString("SavedGame"));
        Assert.True(Character._character.gameObject.activeSelf);
        Assert.False(Host.Active("InitialGroup"));
    }

    [Fact]
    public void TheDailyRewardPaysAndWaitsForTomorrow()
    {
        Host.Launch();
        God._god.gotTime = true;
        God._god.currentDateTime = DateTime.Now;
        Host.Run("tap DailyReward SetActive true");
        Assert.True(Host.Active("ClaimBt"));
        Host.Run("tap DailyReward GetReward", "wait 2.5");
        Assert.Equal(100, God._god.totalCoins);
        Assert.False(Host.Active("ClaimBt"));
        Assert.True(Host.Active("BackTomorrow"));
        Host.Run("tap DailyReward SetActive false");
        Assert.False(Host.Active("DailyRewardBt"));

        // Closed within a second of the claim: the coins are still paid, saved and shown.
        Host.Launch();
        God._god.gotTime = true;
        God._god.currentDateTime = DateTime.Now;
        Host.Run("tap DailyReward SetActive true", "tap DailyReward GetReward", "tap DailyReward SetActive false", "wait 2.5");
        Assert.Equal(100, God._god.totalCoins);
        Assert.StartsWith("0|100|", PlayerPrefs.GetString("SavedGame"));
        Assert.Equal("100", Host.Text("Coins"));
    }

    [Fact]
    public void TheFreeGiftOpensTheGiftScreenAndAddsItsCoins()
    {
        Host.Launch();
        Host.EndRun(10);
        Assert.True(Host.Active("FreeGiftBar"));
        Host.Run("tap InGameSceneManager FreeGift", "wait 1.1");
        Assert.False(Host.Active("FreeGiftBar"));
        Host.Run("tap GiftScreen ClickOpen", "wait 3");
        Assert.Equal(500, God._god.totalCoins);
        Assert.False(Host.Active("GiftScreen"));
        Assert.False(Host.Active("FreeGiftBar"));
        Assert.True(Host.Active("GiftTimer"));
        Assert.True((DateTime.Now - God._god.lastGift).TotalSeconds < 60);
    }

    [Fact]
    public void ARewardedVideoAddsCoinsAndCountsTheVideo()
    {
        Host.Launch();
        Host.Run("tap InGameSceneManager RewardVideo", "wait 2.5");
        Assert.Equal(100, God._god.totalCoins);
        Assert.Equal(1, God._god.videosPlayed);
        Assert.Equal(5, God._god.videoCounter);
    }

    [Fact]
    public void TheAnimalsGalleryShowsQuestsRevealsUnlocksAndScrolls()
    {
        Host.Launch();
        God._god._animais[3].unlocked = true;
        God._god._completedQuest.Add(3);
        Host.Run("tap AnimalsScreen OpenWindow");
        Assert.Equal("5/24", Host.Text("AnimalsCount"));
        Assert.Equal("Cow\nunlocked!", Host.Text("NewAnimalName"));
        Assert.True(Host.Active("NewAnimal3"));
        Assert.False(Host.Active("MainIcons"));
        Host.Run("tap AnimalsScreen SetNewAnimalScreen");
        Assert.True(Host.Active("QuestGroup"));
        Assert.Equal("Cow", Host.Text("Quest3"));
        Assert.StartsWith("Watch 5 videos\n", Host.Text("Quest13"));
        Host.Run("press AnimalsScreen 500 500", "drag 500 510", "drag 500 520", "release", "wait 2");
        Assert.Equal(2, PlayerLoop.Find("AnimalsScreen").GetComponent<AnimalsScreen>().offsetY);
        Host.Run("tap AnimalsScreen CloseWindow");
        Assert.True(Host.Active("MainIcons"));
        Assert.False(Host.Active("AnimalsScreen"));
    }

    [Fact]
    public void DraggingTheMomboScreenSelectsAnotherMombo()
    {
        Host.Launch();
        God._god._mombos[1].unlocked = true;
        Host.Run("tap SelectMomboScreen OpenWindow", "wait 0.5");
        Assert.Equal("Mombo", Host.Text("MomboName"));
        Host.Run("press SelectMomboScreen 500 500", "drag 400 500", "release", "wait 1");
        Assert.Equal("Penguino", Host.Text("MomboName"));
        Assert.Equal("Ice Land", Host.Text("WorldName"));
        Assert.True(Host.Active("SelectWorld1"));
        Host.Run("tap SelectMomboScreen SelectCharacter", "wait 2");
        Assert.Equal(1, God._god.selectedMombo);
        Assert.NotNull(PlayerLoop.Find("Mombo1(Clone)"));
        Host.Run("tap SelectMomboScreen OpenWindow", "wait 0.1", "tap SelectMomboScreen CloseWindow");
        Assert.True(Host.Active("MainIcons"));
    }

    [Fact]
    public void ANewMomboCosts500AndUnlocksALockedOne()
    {
        Host.Launch();
        God._god.totalCoins = 600;
        Host.Run("tap NewMomboScreen OpenWindow", "tap NewMomboScreen OpenDoor", "wait 4");
        Assert.Equal(100, God._god.totalCoins);
        int m = God._god.selectedMombo;
        Assert.InRange(m, 6, 10);
        Assert.True(God._god._mombos[m].unlocked);
        Assert.True(Host.Active("SelectMomboScreen"));
        Assert.False(Host.Active("NewMomboScreen"));

        // With every mombo unlocked there is nothing to open: nothing is paid, the screen stays.
        Host.Launch();
        God._god.totalCoins = 600;
        for (int i = 0; i < God._god._mombos.Length; i++)
            God._god._mombos[i].unlocked = true;
        Host.Run("tap NewMomboScreen OpenWindow", "tap NewMomboScreen OpenDoor", "wait 4");
        Assert.Equal(600, God._god.totalCoins);
        Assert.True(Host.Active("NewMomboBackBt"));
        Assert.True(Host.Active("OpenDoorBt"));
    }

    [Fact]
    public void BuyingAMomboIsRefusedAndTheScreenComesBack()
    {
        Host.Launch();
        Host.Run("tap SelectMomboScreen OpenWindow", "press SelectMomboScreen 500 500", "drag 400 500", "release", "wait 1");
        Host.Run("tap SelectMomboScreen PurcheaseMombo");
        Assert.True(Host.Active("BackBt"));
        Assert.True(Host.Active("BuyBt"));
        Assert.False(God._god._mombos[1].unlocked);
        Store.PayNextPurchases(true);
        try { Host.Run("tap SelectMomboScreen PurcheaseMombo"); }
        finally { Store.PayNextPurchases(false); }
        Assert.True(God._god._mombos[1].unlocked);
        Assert.Contains("|1|", PlayerPrefs.GetString("SavedGame").Substring(20));
    }

    [Fact]
    public void EveryLanguageHasEveryKeyAndChangeLanguageSwitches()
    {
        Host.Launch();
        var keys = Keys("en");
        foreach (var l in new[] { "pt", "ja", "es", "fr", "zh", "ko", "ru" })
            Assert.Equal(keys, Keys(l));
        Host.Run("tap God ChangeLanguage 7");
        Assert.Equal("День", LocalizationManager.Localize("[DAY]"));
        Assert.Equal(7, God._god.currentLanguage);
    }

    static string[] Keys(string language)
    {
        var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization", language + ".txt"));
        var keys = Array.ConvertAll(lines, line => line.Substring(0, line.IndexOf('=')));
        Array.Sort(keys);
        return keys;
    }

    [Fact]
    public void TheLeaderboardSignsInDisplaysAndGetsTheRunsScore()
    {
        Host.Launch();
        Assert.Contains("score 77 submitted to " + God._god.leaderboardId, Host.Printed(() => Host.EndRun(77)));
        string printed = Host.Printed(() => Host.Run("tap InGameSceneManager ShowLeaderboard"));
        Assert.Contains("signed in", printed);
        Assert.Contains(God._god.leaderboardId + ": ", printed);
    }

    [Fact]
    public void TheGooglePlayPanelCallsTheBinding()
    {
        Host.Launch();
        string printed = Host.Printed(() => Host.Run("gui Sign In", "gui Sign Out", "gui Submit Score on Leaderboard", "gui Display Whole Leaderboard"));
        Assert.Contains("signed in", printed);
        Assert.Contains("signed out", printed);
        Assert.Contains("YOUR_LEADERBOARD_ID: 10", printed);
    }

    [Fact]
    public void PauseStopsTimeAndUnPauseRestoresIt()
    {
        Host.Launch();
        Host.StartRun();
        Host.Run("tap InGameSceneManager PauseGame");
        var y = Character._character.transform.position.y;
        Host.Run("wait 1");
        Assert.Equal(y, Character._character.transform.position.y);
        Assert.True(Host.Active("PauseScreen"));
        Host.Run("tap InGameSceneManager UnPause", "wait 0.1");
        Assert.NotEqual(y, Character._character.transform.position.y);
        Assert.False(Host.Active("PauseScreen"));
    }

    [Fact]
    public void RateUsOpensTheStorePageAndRemovesTheBar()
    {
        Host.Launch();
        Host.Run("tap RateUsBar SetActive true");
        string printed = Host.Printed(() => Host.Run("tap InGameSceneManager RateUs"));
        Assert.Contains("Open URL: market://details?id=", printed);
        Assert.False(Host.Active("RateUsBar"));
    }

    [Fact]
    public void ResetLoadMakesTheNextLaunchFresh()
    {
        Host.Launch();
        Host.EndRun(50);
        Host.Run("tap InGameSceneManager Retry", "wait 2", "tap InGameSceneManager ResetLoad");
        Host.Launch(false);
        Assert.Equal(0, God._god.bestScore);
        Assert.Equal(0, God._god.timesPlayed);
    }

    [Fact]
    public void TheSaveSurvivesARestart()
    {
        Host.Launch();
        God._god.totalCoins = 321;
        God._god._mombos[4].unlocked = true;
        God._god._animais[7].unlocked = true;
        God._god.lastDaily = new DateTime(2026, 12, 1, 8, 30, 5);
        Host.EndRun(45);
        Host.Run("tap InGameSceneManager Retry", "wait 2");
        Host.Launch(false);
        Assert.Equal(321, God._god.totalCoins);
        Assert.Equal(45, God._god.bestScore);
        Assert.Equal(1 + 1, God._god.timesPlayed);
        Assert.True(God._god._mombos[4].unlocked);
        Assert.True(God._god._animais[7].unlocked);
        Assert.Equal(new DateTime(2026, 12, 1, 8, 30, 5), God._god.lastDaily);
        Assert.Equal("321", Host.Text("Coins"));
        Assert.Equal("45", Host.Text("BestScore"));
    }

    [Fact]
    public void TheCameraZoomsOutWithTheCharacterAndCloudsWrap()
    {
        Host.Launch();
        var cloud = PlayerLoop.Find("Cloud0").transform;
        Host.StartRun();
        Character._character.transform.position = new Vector3(0, 21, 6);
        Host.Run("wait 2");
        Assert.True(Camera.main.orthographicSize > 10);
        Host.Run("wait 2");
        Assert.True(cloud.position.x > 0);
    }
}
