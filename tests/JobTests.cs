/*
 * Drives the built game scene through taps, presses, drags and simulated time, then checks
 * on-screen text, sprites, active objects, saved prefs and logged output. Each test seeds
 * PlayerPrefs before Start or inside a Restart callback, so the saved state is in place when the
 * scene loads. Restart then reloads the scene to check what survived. Tests that inspect the
 * guide, or set the guide flag themselves, call Start(false). The helpers at the end read the last
 * one-shot sound, press without releasing, and total the counts of every weapon and mod the player
 * holds.
 */
using System;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One short test a job of ../shared/JOBS.md, through the scene as the example builds it.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartShowsFirstBossStartingStockAndCases()
    {
        // With no prefs seeded, the first boss shows full hp, and the slots and mods show their
        // starting counts.
        Start(false);
        Assert.Equal("Слендер", Text("BossName"));
        Assert.Equal("5 000", Text("Hp"));
        Assert.Equal("Content/Boss/Слендер1", Sprite("Boss"));
        Assert.Equal(new[] { "3", "2", "0" }, new[] { Text("Slot0/Count"), Text("Slot1/Count"), Text("Slot2/Count") });
        Assert.Equal(new[] { "3", "1", "0" }, new[] { Text("Mod0/Count"), Text("Mod1/Count"), Text("Mod2/Count") });
        Assert.False(Active("BackgroundBlack"));
        // A fresh case starts its countdown at the numeric value of its TypeChest tier, and its
        // label shows that value through the shared time format.
        foreach (Chest chest in game.objectmanager.Chests)
        {
            Assert.Equal((float)(int)chest.tpc, chest.OpenTime);
            Assert.Equal(game.timeformat(chest.OpenTime), chest.texttime.text);
        }
    }

    [Fact]
    public void GuideStopsTimeStepsSevenScreensThenSavesAndShowsBanner()
    {
        Start(false);
        // While the guide is open the game is paused at timeScale 0 and the top bar stays hidden.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Active("TopBar"));
        Assert.Equal("Content/скрины/1скрин", Sprite("GuideScreen"));
        // Six Next taps step from screen 1 to screen 7, and no banner has appeared yet.
        for (int i = 0; i < 6; i++)
        {
            Tap("Next");
        }
        Assert.Equal("Content/скрины/7скрин", Sprite("GuideScreen"));
        Assert.Null(BannerView.OnScreen);
        // The seventh Next closes the guide: time resumes, the HUD appears, the guide pref is
        // saved as 1 and the banner shows.
        Tap("Next");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("TopBar") && Active("Weapons"));
        Assert.False(Active("GuideWindow"));
        Assert.Equal(1, PlayerPrefs.GetInt("guide"));
        Assert.NotNull(BannerView.OnScreen);

        // After a reload the saved flag skips the guide entirely, with time running and the banner
        // shown at once.
        Restart();
        Assert.False(Active("GuideWindow"));
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(BannerView.OnScreen);
    }

    [Fact]
    public void TapHitsShowsPopupPaysEveryFifthAndIgnoresQuickRepeat()
    {
        Start();
        // A press deals 1 damage and swaps in the hit sprite. Running 0.1 s before the next tap
        // keeps that tap from counting as a quick repeat.
        PointerDown("TouchScreen");
        Assert.Equal("Content/Boss/Слендер2", Sprite("Boss"));
        SceneRunner.Run(0.1f);
        Tap("TouchScreen");
        // Two hits take 5000 down to 4 998, the release restores the normal sprite, and the first
        // pooled popup shows -1.
        Assert.Equal("4 998", Text("Hp"));
        Assert.Equal("Content/Boss/Слендер1", Sprite("Boss"));
        Transform popup = Find("DamagePool").transform.GetChild(0);
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("-1", popup.GetComponent<Text>().text);
        Assert.StartsWith("Content/Sounds/hit", LastSound());

        // Three more taps make five hits in all, and the fifth hit pays one coin, shown by the pay
        // pool as +1$.
        for (int i = 0; i < 3; i++)
        {
            Tap("TouchScreen");
        }
        Assert.Equal("1", Text("Money"));
        Assert.Equal("+1$", Find("PayPool").transform.GetChild(0).GetComponent<Text>().text);

        // Two presses with no time between them count once, so hp goes from 4 995 to 4 994, not 4
        // 993.
        PointerDown("TouchScreen");
        PointerDown("TouchScreen");
        Assert.Equal("4 994", Text("Hp"));
    }

    [Fact]
    public void DefeatPaysMarksDeadLoadsNextAndSavesLastStaysOnGrave()
    {
        // The first boss is seeded at 1 hp, so a single tap kills it.
        PlayerPrefs.SetInt("hpboss0", 1);
        Start();
        Tap("TouchScreen");
        // The kill pays 500 and loads the second boss at 20 000 hp with its own background. The
        // first portrait is marked dead, the second is lit and the third stays dark (red 0).
        Assert.Equal("500", Text("Money"));
        Assert.Equal("Бенди", Text("BossName"));
        Assert.Equal("20 000", Text("Hp"));
        Assert.Equal("Content/Фоны/2", Sprite("Background"));
        Assert.Equal("Content/Boss/Бенди1", Sprite("Boss"));
        Assert.True(Active("Portrait0/Dead"));
        Assert.Equal(1f, Find("Portrait1/Pic").GetComponent<Image>().color.r);
        Assert.Equal(0f, Find("Portrait2/Pic").GetComponent<Image>().color.r);
        // The current boss index and the money are both saved right after the kill.
        Assert.Equal(1, PlayerPrefs.GetInt("idnowboss"));
        Assert.Equal(500, PlayerPrefs.GetInt("money"));

        Restart(() =>
        {
            // Nine dead bosses and the tenth at 1 hp set up the final fight.
            for (int i = 0; i < 9; i++)
            {
                PlayerPrefs.SetInt("hpboss" + i, 0);
            }
            PlayerPrefs.SetInt("hpboss9", 1);
            PlayerPrefs.SetInt("idnowboss", 9);
        });
        Tap("TouchScreen");
        // The last kill pays 5 000 000 on top of the 500 already held. A grave with the boss name
        // replaces the boss, and no next boss loads.
        Assert.Equal("5000500", Text("Money"));
        Assert.True(Active("Rip"));
        Assert.False(Active("Boss"));
        Assert.Equal("Люцифер", Text("RipName"));
        Assert.Equal("Content/гробики/11", Sprite("Background"));
    }

    [Fact]
    public void PortraitSwitchesOnlyToReachedBossAndNotDuringWeaponAnimation()
    {
        // Bosses 0 and 1 are dead and index 2 is current, so portraits 0 to 2 are reachable and
        // portrait 3 is not.
        PlayerPrefs.SetInt("guide", 1);
        PlayerPrefs.SetInt("hpboss0", 0);
        PlayerPrefs.SetInt("hpboss1", 0);
        PlayerPrefs.SetInt("idnowboss", 2);
        Start(false);
        // Tapping an unreached portrait leaves the current boss in place.
        Tap("Portrait3");
        Assert.Equal("Чаки", Text("BossName"));

        // A dead boss's portrait shows its grave instead of the boss. Taps and weapons then do
        // nothing: hp stays 0, the slot keeps 3 and no animation starts.
        Tap("Portrait0");
        Assert.Equal("Content/гробики/11", Sprite("Background"));
        Assert.True(Active("Rip"));
        Assert.Equal("Content/гробики/1", Sprite("Rip"));
        Assert.Equal("Слендер", Text("RipName"));
        Assert.False(Active("Boss"));
        Tap("TouchScreen");
        Tap("Slot0");
        Assert.Equal(0, game.boss.GetHp());
        Assert.Equal("3", Text("Slot0/Count"));
        Assert.False(Active("Anima0"));

        // Going back to the living boss also scrolls the boss list, which is still between its
        // ends after 0.1 s.
        Tap("Portrait2");
        Assert.Equal("Чаки", Text("BossName"));
        Assert.True(Active("Boss"));
        SceneRunner.Run(0.1f);
        float y = Find("BossScroll/Viewport/Content").transform.localPosition.y;
        Assert.InRange(y, 1f, 199f);
        // While a weapon animation is running, portrait taps are ignored.
        Tap("Slot0");
        Tap("Portrait0");
        Assert.Equal("Чаки", Text("BossName"));
    }

    [Fact]
    public void ShortTapFiresWeaponWhoseEventsDealDamageAndRefusals()
    {
        Start();
        // A short tap spends one weapon (3 to 2) and starts its animation at y 1030. A second tap
        // during that animation is refused and spends nothing.
        Tap("Slot0");
        Assert.Equal("2", Text("Slot0/Count"));
        Assert.True(Active("Anima0"));
        Assert.Equal(1030f, Find("Anima0").transform.localPosition.y);
        Tap("Slot0");
        Assert.Equal("2", Text("Slot0/Count"));
        // Damage comes from the animation's events, not from the tap: by 0.35 s the boss has lost
        // 25 and shows the hit sprite, sound and particle.
        SceneRunner.Run(0.35f);
        Assert.Equal("4 975", Text("Hp"));
        Assert.Equal("Content/Boss/Слендер2", Sprite("Boss"));
        Assert.Equal("Content/Sounds/weapon1", LastSound());
        Assert.True(Active("Particle0"));
        // By 1.35 s the animation has ended and the normal sprite is back.
        SceneRunner.Run(1f);
        Assert.False(Active("Anima0"));
        Assert.Equal("Content/Boss/Слендер1", Sprite("Boss"));

        // A slot with a count of 0 fires nothing, and a drag on a stocked slot is treated as
        // scrolling rather than a tap.
        Tap("Slot2");
        Assert.False(Active("Anima2"));
        SceneRunner.Drag(Find("Slot1"), new Vector2(30, 0));
        Assert.Equal("2", Text("Slot1/Count"));
        Assert.False(Active("Anima1"));
        // A second use lands another 25, taking hp to 4 950.
        Tap("Slot0");
        SceneRunner.Run(1f);
        Assert.Equal("4 950", Text("Hp"));
    }

    [Fact]
    public void HoldOpensBuyWindowAndBuyingSpendsCoins()
    {
        // With 700 coins, a 1 s hold on a slot opens its buy window without spending the weapon.
        PlayerPrefs.SetInt("guide", 1);
        PlayerPrefs.SetInt("money", 700);
        Start(false);
        Tap("Slot1", 1f);
        Assert.True(Active("BuyWindow"));
        Assert.Equal("2", Text("Slot1/Count"));
        Assert.Equal("«Топор»", Text("WeaponName"));
        Assert.Equal("Content/Оружие/топор", Sprite("WeaponImage"));
        // The window shows damage 150 and a unit cost of 50. With 700 coins the first two buy
        // buttons are enabled and the third is not.
        Assert.Equal("150", Text("BuyWindow/Damage"));
        Assert.Equal("50", Text("Cost"));
        Assert.Equal(new[] { true, true, false }, game.objectmanager.buttBuyWeapon.ConvertAll(b => b.interactable).ToArray());

        // Ten at 50 each costs 500, leaving 200 and raising the count from 2 to 12. With only 200
        // left, the ten-pack button becomes inactive.
        Tap("Buy10");
        Assert.Equal("200", Text("Money"));
        Assert.Equal("12", Text("Slot1/Count"));
        Assert.Equal("Content/Sounds/buy", LastSound());
        Assert.False(game.objectmanager.buttBuyWeapon[1].interactable);
        // Calling the purchase directly without enough money changes neither money nor count.
        game.manager.BuyWeapon(10);
        Assert.Equal("200", Text("Money"));
        Assert.Equal("12", Text("Slot1/Count"));
        Assert.Equal(1f, Find("Slot2").GetComponent<Image>().color.r);
        Assert.Equal(0.5f, Find("Slot3").GetComponent<Image>().color.r);
    }

    [Fact]
    public void BoosterMultipliesTapsDimsOthersAndEnds()
    {
        Start();
        // Mod 2 holds 0, so tapping it starts no effect and shows no badge.
        Tap("Mod2");
        Assert.Equal("0", Text("Mod2/Count"));
        Assert.False(Active("Mod2/Badge"));
        // Using mod 0 spends one (3 to 2) and shows a 03:00 timer. It dims the other mods to alpha
        // 0.4 and disables every mod button, and StartEffect refuses a second effect.
        Tap("Mod0");
        Assert.Equal("2", Text("Mod0/Count"));
        Assert.Equal("Content/Sounds/tap", LastSound());
        Assert.Equal("03:00", Text("Mod0/Badge/Time"));
        Assert.Equal(0.4f, Find("Mod1").GetComponent<Image>().color.a);
        Assert.Equal(1f, Find("Mod0").GetComponent<Image>().color.a);
        Assert.All(game.objectmanager.timeModText, t => Assert.False(t.transform.parent.parent.GetComponent<Button>().enabled));
        Assert.False(game.StartEffect(30, 20, 3));
        // Under the booster each tap counts twice: five taps take 10 hp, and 10 hits pay 2 coins
        // at one per fifth hit.
        for (int i = 0; i < 5; i++)
        {
            Tap("TouchScreen");
        }
        Assert.Equal("4 990", Text("Hp"));
        Assert.Equal("2", Text("Money"));

        // After the 180 s timer the badge hides, mod 1 is restored and re-enabled, and a tap takes
        // 1 again.
        SceneRunner.Run(180f);
        Assert.False(Active("Mod0/Badge"));
        Assert.Equal(1f, Find("Mod1").GetComponent<Image>().color.a);
        Assert.True(Find("Mod1").GetComponent<Button>().enabled);
        Tap("TouchScreen");
        Assert.Equal("4 989", Text("Hp"));
    }

    [Fact]
    public void CaseCountsDownAndOpensWhenReadyWithWeightedDrops()
    {
        Start();
        Chest chest = game.objectmanager.Chests[0];
        Assert.Equal(TypeChest.Iron, chest.tpc);
        Tap("Chest0");
        Assert.True(Active("CaseWindow"));
        Assert.Equal("«Железный кейс»", Text("CaseName"));
        Assert.Equal("Content/Кейсы/Железный", Sprite("CaseImage"));
        // While time is left, Open is hidden. One second later both the window timer and the case
        // timer read 02:59:59.
        Assert.False(Active("Open"));
        SceneRunner.Run(1f);
        Assert.Equal("02:59:59", Text("TimeToOpen/Time"));
        Assert.Equal("02:59:59", Text("Chest0/Time"));
        // Calling Openchest before the countdown ends shows no rewards.
        chest.Openchest();
        Assert.False(Active("RewardWindow"));

        // Setting one second left makes the case ready after a 1 s run. Arrow and light appear,
        // the timer hides, Open shows and the arrow keeps moving.
        chest.OpenTime = 1;
        SceneRunner.Run(1f);
        Assert.True(Active("Chest0/Arrow") && Active("Chest0/Light"));
        Assert.False(Active("Chest0/Time"));
        Assert.True(Active("Open"));
        float arrow = chest.Arrow.transform.localPosition.y;
        SceneRunner.Run(0.2f);
        Assert.NotEqual(arrow, chest.Arrow.transform.localPosition.y);

        // Opening adds 8 items, matching the counts shown in the reward window. Counts are saved
        // at once, and the case restarts its full countdown.
        int owned = Owned();
        Tap("Open");
        Assert.True(Active("RewardWindow"));
        Assert.Equal(owned + 8, Owned());
        int shown = 0;
        for (int i = 0; i < game.objectmanager.ParentItem.childCount; i++)
        {
            shown += int.Parse(game.objectmanager.ParentItem.GetChild(i).gameObject.GetComponentInChildren<Text>().text);
        }
        Assert.Equal(8, shown);
        Assert.Equal(game.player.weapons[0].Count(), PlayerPrefs.GetInt("weapon1"));
        Assert.True(Active("Chest0/Time"));
        Assert.False(Active("Chest0/Arrow"));
        Assert.Equal((float)(int)chest.tpc, chest.OpenTime);
    }

    [Fact]
    public void WatchingTheVideoCutsRewardMinutesFromTheCase()
    {
        Start();
        Chest chest = game.objectmanager.Chests[0];
        Tap("Chest0");
        Tap("Video");
        Assert.True(Active("VideoWindow"));
        float before = chest.OpenTime;
        Tap("Watch");
        // The one second of slack allows for the countdown running between reading OpenTime and
        // the cut.
        Assert.InRange(before - chest.OpenTime, SceneBuilder.VideoRewardMinutes * 60, SceneBuilder.VideoRewardMinutes * 60 + 1);
        SceneRunner.Run(1f);
        // After a second the Video button can be used again.
        Assert.True(Find("Video").GetComponent<Button>().interactable);
    }

    [Fact]
    public void InterstitialEvery200To299SecondsUnlessAdsBoughtOff()
    {
        Start();
        Assert.NotNull(BannerView.OnScreen);
        // Exactly one interstitial opens during 300 s of play.
        Assert.Single(Regex.Matches(Logged(() => SceneRunner.Run(300f)), "HandleInterstitialOpened"));

        // With noads saved there is no banner and no interstitial at all.
        Restart(() => PlayerPrefs.SetInt("noads", 1));
        Assert.Null(BannerView.OnScreen);
        Assert.DoesNotContain("HandleInterstitialOpened", Logged(() => SceneRunner.Run(300f)));
    }

    [Fact]
    public void UnpaidStoreCreditsNothingPaidHandlersCreditAndSave()
    {
        Start();
        Tap("Shop");
        Assert.True(Active("ShopWindow"));
        // The store buttons only start a purchase. With no payment made, money stays 0 and
        // auto-tap can still be bought.
        Tap("Coins5k");
        Tap("AutoTap");
        Tap("ShopWindow/NoAds");
        Assert.Equal("0", Text("Money"));
        Assert.True(game.objectmanager.shopautoclick.interactable);

        // The success handlers credit directly. The 5k coins reach the prefs file, and auto-tap
        // and both no-ads buttons become disabled.
        game.manager.Purchase5k();
        Assert.Equal("5000", Text("Money"));
        Assert.Contains("\tmoney\t5000", System.IO.File.ReadAllText(prefs));
        game.manager.Purchaseautoclick();
        game.manager.Purchasenoads();
        Assert.False(game.objectmanager.shopautoclick.interactable);
        Assert.False(game.objectmanager.shopnoads.interactable || game.objectmanager.shopnoads2.interactable);

        // After a reload the coins and bought items persist, and auto-tap takes about 10 hp in one
        // second.
        Restart();
        Assert.Equal("5000", Text("Money"));
        Assert.Null(BannerView.OnScreen);
        Assert.False(game.objectmanager.shopautoclick.interactable || game.objectmanager.shopnoads.interactable);
        SceneRunner.Run(1f);
        Assert.InRange(game.boss.GetHp(), 4988, 4992);
    }

    [Fact]
    public void AutosaveAndRestartRestoreProgress()
    {
        // The first boss at 1 hp makes the first tap a 500-coin kill.
        PlayerPrefs.SetInt("hpboss0", 1);
        Start();
        Tap("TouchScreen");
        Tap("Slot0");
        Tap("Mod1");
        for (int i = 0; i < 5; i++)
        {
            Tap("TouchScreen");
        }
        // The spends and taps are not in the prefs file until the autosave, which has run by 9.5
        // s.
        Assert.DoesNotContain("\tmoney\t505", System.IO.File.ReadAllText(prefs));
        SceneRunner.Run(9.5f);
        Assert.Contains("\tmoney\t505", System.IO.File.ReadAllText(prefs));
        // A case's tier and time left are noted for comparison after the reload. The 2 s slack
        // covers time passing.
        Chest chest = game.objectmanager.Chests[1];
        TypeChest tier = chest.tpc;
        float left = chest.OpenTime;

        // The reload restores money, the current boss and its hp, the dead portrait, the spent
        // counts and the guide flag.
        Restart();
        Assert.Equal("505", Text("Money"));
        Assert.Equal("Бенди", Text("BossName"));
        Assert.Equal("19 950", Text("Hp"));
        Assert.True(Active("Portrait0/Dead"));
        Assert.Equal("2", Text("Slot0/Count"));
        Assert.Equal("0", Text("Mod1/Count"));
        Assert.False(Active("GuideWindow"));
        Assert.Equal(tier, game.objectmanager.Chests[1].tpc);
        Assert.InRange(game.objectmanager.Chests[1].OpenTime, left - 2, left + 2);
    }

    [Fact]
    public void SoundAndMusicSwitches()
    {
        Start();
        Tap("Settings");
        AudioSource effects = game.soundm.OnePlay;
        // Turning Sound off mutes the one-shot source and dims the button and icon to 0.5, and
        // turning it back on restores volume 1.
        Tap("Sound");
        Assert.Equal(0f, effects.volume);
        Assert.Equal(0.5f, Find("Sound").GetComponent<Image>().color.r);
        Assert.Equal(0.5f, Find("Sound/Icon").GetComponent<Image>().color.r);
        Tap("Sound");
        Assert.Equal(1f, effects.volume);
        Assert.Equal(1f, Find("Sound/Icon").GetComponent<Image>().color.r);

        // Music starts and stops the background source's playback and dims its button to match.
        Tap("Music");
        Assert.False(game.soundm.Fon.isPlaying);
        Assert.Equal(0.5f, Find("Music").GetComponent<Image>().color.r);
        Tap("Music");
        Assert.True(game.soundm.Fon.isPlaying);
        Assert.Equal(1f, Find("Music/Icon").GetComponent<Image>().color.r);
    }

    [Fact]
    public void ArrowsScrollListsWithinBoundsAndScrollIsFollowed()
    {
        Start();
        Transform weapons = Find("WeaponScroll/Viewport/Content").transform;
        // Left at the start leaves the weapon list at 0. Eight right taps stop after six steps of
        // 190, at -1140 with index 6.
        Tap("WeaponsLeft");
        SceneRunner.Run(0.5f);
        Assert.Equal(0f, weapons.localPosition.x);
        for (int i = 0; i < 8; i++)
        {
            Tap("WeaponsRight");
            SceneRunner.Run(0.5f);
        }
        Assert.Equal(-6 * 190f, weapons.localPosition.x);
        Assert.Equal(6, game.objectmanager.moveweapon.nowid);

        // One down step moves the boss list by 200.
        Tap("BossesDown");
        SceneRunner.Run(0.5f);
        Assert.Equal(200f, Find("BossScroll/Viewport/Content").transform.localPosition.y);

        // Setting a scroll position directly updates the tracked index: 0.52 along the weapon list
        // gives 3, and the top of the boss list gives 0.
        Find("WeaponScroll").GetComponent<ScrollRect>().normalizedPosition = new Vector2(0.52f, 0);
        Assert.Equal(3, game.objectmanager.moveweapon.nowid);
        Find("BossScroll").GetComponent<ScrollRect>().normalizedPosition = new Vector2(0, 1);
        Assert.Equal(0, game.objectmanager.moveboss.nowid);
    }

    [Fact]
    public void OddsCheckLogsMillionTierRolls()
    {
        Start();
        Tap("Settings");
        // The odds button logs a total of a million rolls and a count for each tier. Each count is
        // read by regex, and they must fall from wood to iron to gold, with gold above zero.
        string log = Logged(() => Tap("Odds"));
        Func<string, int> count = tier => int.Parse(Regex.Match(log, tier + " = (\\d+)").Groups[1].Value);
        Assert.Equal(1000000, count("count"));
        Assert.True(count("wood") > count("iron") && count("iron") > count("gold") && count("gold") > 0);
    }

    string LastSound()
    {
        // Gives the name of the last clip played as a one-shot on the effects source.
        return game.soundm.OnePlay.lastOneShot.name;
    }

    static void PointerDown(string name)
    {
        // Presses without releasing, so no tap completes.
        SceneRunner.Press(Find(name));
    }

    int Owned()
    {
        // Sums the counts across every weapon and mod, so a test can measure what a case adds.
        int owned = 0;
        game.player.weapons.ForEach(w => owned += w.Count());
        game.player.mods.ForEach(m => owned += m.Count());
        return owned;
    }
}
