/*
 * Drive the main-menu scripts through the GameTest host. Each test loads scene 0, sets progress on
 * the surviving GameControl and presses a widget by calling its handler. It then checks the widget
 * text and what a fresh GameControl reads back from the save file. Screens that refresh on
 * activation are switched off and on again after progress changes. The upgrade tests first buy a
 * different upgrade, so that the XP left falls just short of the one under test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void ProgressIsSavedAndLoaded()
    {
        Load(0);
        GameControl first = Game;
        first.XP = 500f;
        first.levelReached = 3;
        first.noRate = true;
        first.missionCompleted = first.specialBullet = first.defendFriend = true;
        first.Save();
        Load(0);
        GameControl copy = Saved();
        // Saved() builds a second GameControl that reads the file and destroys itself, so it tests
        // false through Unity's object bool conversion while its fields still hold the loaded
        // values. The first instance survives the scene reload and stays the live Game.
        Assert.False(copy);
        Assert.Same(first, Game);
        Assert.True(first);
        Assert.Equal((500f, 3, true), (copy.XP, copy.levelReached, copy.noRate));

        // Host.Reset empties the world, so the next load creates a new GameControl that must read
        // progress from disk. XP comes back as 500 while the three mission flags come back false.
        Host.Reset();
        Load(0);
        Assert.NotSame(first, Game);
        Assert.Equal(500f, Game.XP);
        Assert.False(Game.missionCompleted || Game.specialBullet || Game.defendFriend || Game.noAds);
        // The purchase list is read when a GameControl starts, hence the second reset before noAds
        // is expected to be true.
        SIS.DBManager.purchased.Add("remove_ads");
        Host.Reset();
        Load(0);
        Assert.True(Game.noAds);

        // A save file holding a List<int> instead of the game's data is expected to make Load
        // throw SerializationException.
        using (FileStream file = File.Create(Application.persistentDataPath + "/player.dat")) new BinaryFormatter().Serialize(file, new List<int>());
        Assert.Throws<SerializationException>(() => Game.Load());
    }

    [Fact]
    public void MissionScreenUnlocksTheStageAfterTheLastCleared()
    {
        Load(0);
        StageController menu = Find<StageController>();
        StageInitialController stages = menu.missionScreen.GetComponent<StageInitialController>();
        // levelReached is set before the screen is activated, because the screen is expected to
        // reflect it as soon as it is shown.
        Game.levelReached = 3;
        menu.missionScreen.SetActive(true);
        Assert.True(stages.l1.interactable && stages.l4.interactable && stages.l3Image.activeSelf);
        Assert.False(stages.l5.interactable || stages.l4Image.activeSelf);

        // Switching the screen off and on makes it read levelReached again; 50 reaches the end of
        // the stage list.
        menu.missionScreen.SetActive(false);
        Game.levelReached = 50;
        menu.missionScreen.SetActive(true);
        Assert.True(stages.l48.interactable && stages.l48Image.activeSelf && stages.l49.interactable && stages.l50.interactable && stages.l50Image.activeSelf);
    }

    [Fact]
    public void ChoosingAStageLoadsItsScene()
    {
        Load(0);
        Game.levelReached = 1;
        StageController menu = Find<StageController>();
        menu.missionScreen.SetActive(true);
        // One frame lets the scripts of the freshly enabled screen start before its button is
        // pressed.
        Host.Frame(0.02f);
        menu.missionScreen.GetComponent<StageInitialController>().l2.GetComponent<LevelSelectIntro>().OnClick();
        // Choosing a stage saves levelToLoad and freezes time with timeScale 0, and the scene
        // change itself waits for the next frame.
        Assert.Equal((2, 0f), (Saved().levelToLoad, Time.timeScale));
        Assert.False(menu.missionScreen.activeSelf);

        Host.Frame(0.02f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        // A further frame in the new scene restores timeScale to 1, and the stage starts with four
        // enemies left.
        Host.Frame(0.02f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(4, Find<StageController>().enemyLeft);
    }

    [Fact]
    public void ReloadUpgradeSpendsXPUpToTheTopLevel()
    {
        Load(0);
        Game.XP = 1999f;
        Load(0);
        Reload reload = Find<Reload>();
        // A rotation level costs 1000 of the 1999 XP, leaving 999. The reload click that follows
        // is then one short of its 1000 cost and changes nothing.
        Find<RotationUpgrade>().OnClick();
        reload.OnClick();
        Assert.Equal((0, "1000", 999f), (Saved().reloadLevel, reload.reloadLevelCostText.text, Game.XP));

        int[] costs = { 1000, 3000, 4000, 6000, 8000, 10000, 14000, 18000, 24000, 30000 };
        string[] reloadTimes = { "1.9", "1.8", "1.7", "1.6", "1.5", "1.4", "1.3", "1.2", "1.1", "1" };
        // The XP is the sum of the ten costs plus 5. After the last level, 5 XP remain and the
        // cost text is emptied.
        Game.XP = costs.Sum() + 5;
        for (int level = 1; level <= 10; level++)
        {
            Assert.Equal(costs[level - 1].ToString(), reload.reloadLevelCostText.text);
            reload.OnClick();
            // Each purchase raises the level by one and cuts the shown time between bullets by 0.1
            // seconds, from 1.9 at level 1 to 1 at level 10.
            Assert.Equal((level, level.ToString(), reloadTimes[level - 1]), (Saved().reloadLevel, reload.reloadLevelText.text, reload.timeBetweenBulletsText.text));
        }
        Assert.Equal((5f, "5", ""), (Saved().XP, reload.XPText.text, reload.reloadLevelCostText.text));
        Assert.Equal("MAX", reload.GetComponentInChildren<Text>().text);
        Assert.False(reload.GetComponent<Button>().interactable);
    }

    [Fact]
    public void RotationUpgradeSpendsXPUpToTheTopLevel()
    {
        Load(0);
        Game.XP = 2999f;
        Load(0);
        RotationUpgrade rotation = Find<RotationUpgrade>();
        // A speed level takes 2000 of the 2999 XP, leaving 999, one short of the first rotation
        // cost of 1000. The rotation level therefore stays 0 and the keyboard text stays 22.
        Find<SpeedUpgrade>().OnClick();
        rotation.OnClick();
        Assert.Equal((0, 999f, "1000", "22"), (Saved().rotationLevel, Saved().XP, rotation.rotationLevelCostText.text, rotation.rotationKeyboardText.text));

        int[] costs = { 1000, 3000, 5000, 7000, 10000 };
        Game.XP = costs.Sum();
        for (int level = 1; level <= 5; level++)
        {
            Assert.Equal(costs[level - 1].ToString(), rotation.rotationLevelCostText.text);
            rotation.OnClick();
            // The keyboard text rises by 2 per level, so level 5 shows 32.
            Assert.Equal((level, (22 + 2 * level).ToString()), (Saved().rotationLevel, rotation.rotationKeyboardText.text));
        }
        Assert.Equal((0f, "0", ""), (Saved().XP, rotation.XPText.text, rotation.rotationLevelCostText.text));
        Assert.Equal("MAX", rotation.GetComponentInChildren<Text>().text);
        Assert.False(rotation.GetComponent<Button>().interactable);
    }

    [Fact]
    public void SpeedUpgradeSpendsXPUpToTheTopLevel()
    {
        Load(0);
        Game.XP = 2999f;
        Load(0);
        SpeedUpgrade speed = Find<SpeedUpgrade>();
        // A rotation level takes 1000 of 2999, leaving 1999, one short of the first speed cost of
        // 2000.
        Find<RotationUpgrade>().OnClick();
        speed.OnClick();
        Assert.Equal((0, 1999f, "2000", "24"), (Saved().speedLevel, Saved().XP, speed.speedLevelCostText.text, speed.speedHPText.text));

        int[] costs = { 2000, 6000, 10000, 15000 };
        Game.XP = costs.Sum();
        for (int level = 1; level <= 4; level++)
        {
            Assert.Equal(costs[level - 1].ToString(), speed.speedLevelCostText.text);
            speed.OnClick();
            // The shown value is 24 plus 2 per level, so level 4 shows 32. XP equals the cost sum
            // exactly, so none remains.
            Assert.Equal((level, (24 + 2 * level).ToString()), (Saved().speedLevel, speed.speedHPText.text));
        }
        Assert.Equal((0f, ""), (Saved().XP, speed.speedLevelCostText.text));
        Assert.Equal("MAX", speed.GetComponentInChildren<Text>().text);
        Assert.False(speed.GetComponent<Button>().interactable);
    }

    [Fact]
    public void AnUpgradeAtTheTopLevelOpensAsMax()
    {
        Load(0);
        Game.reloadLevel = 10;
        Game.rotationLevel = 5;
        Game.speedLevel = 4;
        // Loading again lets the three shops start with the top levels of the loops above already
        // set. Each should open showing MAX with its button disabled.
        Load(0);
        foreach (MonoBehaviour shop in new MonoBehaviour[] { Find<Reload>(), Find<RotationUpgrade>(), Find<SpeedUpgrade>() })
            Assert.Equal(("MAX", false), (shop.GetComponentInChildren<Text>().text, shop.GetComponent<Button>().interactable));
        Assert.Equal("1", Find<Reload>().timeBetweenBulletsText.text);
    }

    /// <summary>
    /// Each row sits on a rank boundary: one XP below 12000 is still rank 0, and 12000 is rank 1.
    /// The next-rank column shows the next threshold with thousands separators and is empty at the
    /// top rank, 8.
    /// </summary>
    [Theory]
    [InlineData(11999f, 0, "training", "12,000")]
    [InlineData(12000f, 1, "private", "20,000")]
    [InlineData(31999f, 2, "coporal", "32,000")]
    [InlineData(32000f, 3, "Sergeant", "48,000")]
    [InlineData(48000f, 4, "Lieutenant", "70,000")]
    [InlineData(70000f, 5, "Captain", "110,000")]
    [InlineData(110000f, 6, "Major", "160,000")]
    [InlineData(160000f, 7, "Colonel", "200,000")]
    [InlineData(200000f, 8, "General", "")]
    public void StatsShowTheTotalsAndTheRankForTheTotalXP(float xp, int rank, string name, string next)
    {
        Load(0);
        Game.XPTotal = xp;
        Game.tanksDestroyed = 7;
        Game.timesDied = 2;
        Stats stats = Find<Stats>();
        // Toggling the object off and on makes Stats read the new totals, as it would when the
        // panel opens.
        stats.gameObject.SetActive(false);
        stats.gameObject.SetActive(true);
        Assert.Equal((rank, name, next), (Saved().rank, stats.rankText.text, stats.nextRankXP.text));
        Assert.Equal(("7", "2", xp.ToString()), (stats.tanksDestroyedText.text, stats.timesDiedText.text, stats.XPTotalText.text));
        // The rank image is expected only from rank 1 on, with its sprite named after the rank
        // number.
        Assert.Equal(rank > 0, stats.rankImage.enabled);
        if (rank > 0) Assert.Equal("rank" + rank, stats.rankImage.sprite.name);
    }

    [Fact]
    public void StatsLabelBlinksUntilTheNewRankIsSeen()
    {
        Load(0);
        // A rank above oldRank is what makes the label blink.
        Game.rank = 2;
        Game.oldRank = 1;
        FlashingText flashing = Find<FlashingText>();
        flashing.gameObject.SetActive(false);
        flashing.gameObject.SetActive(true);
        Assert.Equal("", flashing.flashingText.text);
        // The label starts empty and shows STATS about half a second later.
        Host.Run(0.52f);
        Assert.Equal("STATS", flashing.flashingText.text);

        // Clicking saves oldRank equal to rank. Two more seconds then leave the text unchanged and
        // non-empty, so the blinking has stopped with the label visible.
        flashing.OnClick();
        Assert.Equal(2, Saved().oldRank);
        Host.Run(1.1f);
        string shown = flashing.flashingText.text;
        Host.Run(2f);
        Assert.Equal(shown, flashing.flashingText.text);
        Assert.NotEqual("", shown);
    }

    [Fact]
    public void TanksDestroyedShowsTheKillAndDeathTotals()
    {
        Load(0);
        TanksDestroyed totals = Find<TanksDestroyed>();
        Game.tanksDestroyed = 12;
        Game.timesDied = 3;
        // Re-enabling makes the totals refresh from GameControl.
        totals.gameObject.SetActive(false);
        totals.gameObject.SetActive(true);
        Assert.Equal(("12", "3"), (totals.tanksDestroyedText.text, totals.timesDiedText.text));
    }

    [Fact]
    public void ResetZeroesProgressAndSaves()
    {
        Load(0);
        Game.XP = Game.XPTotal = 900f;
        Game.levelReached = Game.levelToLoad = 4;
        Game.reloadLevel = Game.speedLevel = Game.rank = Game.tanksDestroyed = 2;
        // Every progress field set above is saved as zero, except levelToLoad, which keeps 4.
        Find<Reset>().Test();
        GameControl saved = Saved();
        Assert.Equal((0f, 0f, 0, 0, 0, 0, 0), (saved.XP, saved.XPTotal, saved.levelReached, saved.reloadLevel, saved.speedLevel, saved.rank, saved.tanksDestroyed));
        Assert.Equal(4, saved.levelToLoad);
    }

    [Fact]
    public void MusicToggleSavesAndPlaysOrStopsTheIntroMusic()
    {
        Load(0);
        AudioSource music = Find<StageController>().introMusic;
        MusicToggle toggle = Find<MusicToggle>();
        Assert.True(music.isPlaying && toggle.toggle.isOn);
        // The toggle's value is set first and then the handler is called, as a click would do. The
        // handler stops the intro music and saves musicOn as false.
        toggle.toggle.isOn = false;
        toggle.OnCLick();
        Assert.False(music.isPlaying || Saved().musicOn);

        // The next menu load follows the saved musicOn, starting with the music silent and the
        // toggle off.
        Load(0);
        Assert.False(Find<StageController>().introMusic.isPlaying || Find<MusicToggle>().toggle.isOn);
        Find<MusicToggle>().toggle.isOn = true;
        Find<MusicToggle>().OnCLick();
        Assert.True(Find<StageController>().introMusic.isPlaying && Saved().musicOn);
    }

    [Fact]
    public void RatePromptOpensAfterEnoughBattlesUntilNever()
    {
        Load(0);
        // Four counted battles do not open the prompt; five do, and the open prompt freezes time.
        Game.countToRate = 4;
        Load(0);
        Assert.False(Find<StageController>().ratePanel.activeSelf);
        Game.countToRate = 5;
        Load(0);
        GameObject panel = Find<StageController>().ratePanel;
        Assert.True(panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // Later clears the count, leaves noRate false and restores time at once.
        panel.GetComponent<NoRate>().OnClickLater();
        Assert.Equal((0, false, 1f), (Saved().countToRate, Saved().noRate, Time.timeScale));
        Game.countToRate = 5;
        Load(0);
        // Never clears the count and saves noRate, but timeScale returns to 1 only after the next
        // frames. A count of 9 no longer opens the prompt afterwards.
        Find<StageController>().ratePanel.GetComponent<NoRate>().OnClickNever();
        Assert.Equal((0, true), (Saved().countToRate, Saved().noRate));
        Host.Frame(0.02f);
        Host.Frame(0.02f);
        Assert.Equal(1f, Time.timeScale);
        Game.countToRate = 9;
        Load(0);
        Assert.False(Find<StageController>().ratePanel.activeSelf);
    }

    [Fact]
    public void MenuPlaysAnAdAfterEnoughBattlesUnlessAdsAreRemoved()
    {
        Load(0);
        MyMain main = Find<MyMain>();
        Assert.Equal("active", main.ready);
        Assert.Contains("Play AdColony Video", Log(main.PlayAVideo));

        // A count of 3 plays an ad on the next menu load and resets the count to 0; a count of 2
        // does not.
        Game.countToAds = 3;
        Assert.Contains("blank video ad shown", Log(() => Load(0)));
        Assert.Equal(0, Game.countToAds);
        Game.countToAds = 2;
        Assert.DoesNotContain("blank video ad shown", Log(() => Load(0)));

        // With remove_ads bought and a reset so that GameControl reads it, a count of 3 no longer
        // plays an ad.
        SIS.DBManager.purchased.Add("remove_ads");
        Host.Reset();
        Load(0);
        Game.countToAds = 3;
        Assert.DoesNotContain("blank video ad shown", Log(() => Load(0)));
    }

    [Fact]
    public void SignInIsAskedOnWakeAndTheGameGoesOnWithoutAnAccount()
    {
        // Sign-in is attempted as the menu wakes. With no account the game carries on, and the
        // intro music is playing a second later.
        Assert.Contains("no account signed in", Log(() => Load(0)));
        Host.Run(1f);
        Assert.True(Find<StageController>().introMusic.isPlaying);
    }
}
