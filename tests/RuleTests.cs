/*
 * Checks rules directly: time and money formatting, refusal to use at zero stock, the reward grid
 * layout, gold case drop weights, and how saved case timers and boss hp are read on load. SaveCase
 * writes a case's tier, seconds left and tick stamp to prefs, so tests can seed cases before Start
 * or inside Restart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void TimeAndMoneyFormatsFollowTheirExamples()
    {
        StartManager start = new StartManager();
        // 3725 s is 1 h 2 min 5 s. Under an hour the hours field is dropped and fractions are cut
        // (125.9 gives 02:05), and hours are not wrapped at 100.
        Assert.Equal("01:02:05", start.timeformat(3725));
        Assert.Equal("02:05", start.timeformat(125.9f));
        Assert.Equal("100:00:00", start.timeformat(360000));
        // Thousands are grouped with spaces.
        Assert.Equal("1 234 567", start.MoneyFormat(1234567));
        Assert.Equal("123 456", start.MoneyFormat(123456));
    }

    [Fact]
    public void WeaponsAndModsRefuseUseAtZero()
    {
        // Fresh items hold 0, so Use returns false and the count stays at 0.
        Weapon revolver = new Weapon.Revolver();
        Assert.False(revolver.Use());
        Assert.Equal(0, revolver.Count());
        Mod x10 = new Mod.X10();
        Assert.False(x10.Use());
        Assert.Equal(0, x10.Count());
    }

    [Fact]
    public void RewardGridHasRowsOfFiveThenTheRestFirstRowAt200ModsFirst()
    {
        Start();
        // Each vector pairs an item index with a count. Two calls still give 7 children, so the
        // second call does not add to the first.
        List<Vector2> weapons = new List<Vector2> { new Vector2(0, 1), new Vector2(1, 2), new Vector2(2, 1) };
        List<Vector2> mods = new List<Vector2> { new Vector2(0, 1), new Vector2(1, 1), new Vector2(2, 1), new Vector2(3, 1) };
        game.manager.GenerateRewardChest(weapons, mods);
        game.manager.GenerateRewardChest(weapons, mods);
        // One frame lets the layout apply.
        SceneRunner.Run(SceneRunner.FrameTime);
        Transform items = game.objectmanager.ParentItem;
        Assert.Equal(7, items.childCount);
        // The first five items sit in a row at y 200, with x from -380 in steps of 190. The
        // remaining two drop to y 0.
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(-380f + 190f * i, items.GetChild(i).localPosition.x);
            Assert.Equal(200f, items.GetChild(i).localPosition.y);
        }
        Assert.Equal(0f, items.GetChild(5).localPosition.y);
        Assert.Equal(0f, items.GetChild(6).localPosition.y);
        // Mods come first: child 0 is a mod, child 4 is the first weapon, and child 5 shows weapon
        // 1's count of 2.
        Assert.Equal("Content/UI/х2", items.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("Content/Оружие/кирпич", items.GetChild(4).GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("2", items.GetChild(5).gameObject.GetComponentInChildren<Text>().text);
        Assert.True(Active("RewardWindow"));
    }

    [Fact]
    public void GoldCaseDropsTwoThirdsWeaponsMostlyWeaponFourAndModTwo()
    {
        SaveCase("Chest0", "Gold", 100, 0);
        Start();
        // Counts are stored negated, so adding the later counts leaves only what the 30 drops
        // gave.
        int[] weapons = game.player.weapons.ConvertAll(w => -w.Count()).ToArray();
        int[] mods = game.player.mods.ConvertAll(m => -m.Count()).ToArray();
        for (int i = 0; i < 30; i++)
        {
            game.objectmanager.Chests[0].GiveDropChest();
        }
        int weaponDrops = 0, modDrops = 0;
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i] += game.player.weapons[i].Count();
            weaponDrops += weapons[i];
        }
        for (int i = 0; i < mods.Length; i++)
        {
            mods[i] += game.player.mods[i].Count();
            modDrops += mods[i];
        }
        // Thirty drops of 16 items each, with weapons about two-thirds of them and weapon 4 the
        // bulk.
        Assert.Equal(30 * 16, weaponDrops + modDrops);
        Assert.InRange(weaponDrops, 30 * 16 * 0.55, 30 * 16 * 0.78);
        Assert.InRange(weapons[4], weaponDrops * 0.55, weaponDrops * 0.78);
        Assert.True(weapons[3] > weapons[2] && weapons[5] > weapons[6]);
        Assert.InRange(mods[2], modDrops * 0.55, modDrops * 0.82);
    }

    [Fact]
    public void LoadedCaseLosesElapsedTimeIsCappedByTierAndTakesNegativeGapAs30s()
    {
        long now = Environment.TickCount64;
        PlayerPrefs.SetInt("guide", 1);
        SaveCase("Chest0", "Wood", 99999, now);
        SaveCase("Chest1", "Iron", 99999, now);
        SaveCase("Chest2", "Gold", 99999, now);
        Start(false);
        // Saved times of 99999 are capped at each tier's full time: 3600, 10800 and 18000.
        Assert.Equal(new[] { 3600f, 10800f, 18000f }, game.objectmanager.Chests.ConvertAll(c => c.OpenTime).ToArray());

        Restart(() =>
        {
            // A stamp 90.5 s in the past takes 90.5 off 5000, giving about 4909.5. A stamp in the
            // future counts as 30 s, so 1000 becomes 970.
            SaveCase("Chest0", "Iron", 5000, Environment.TickCount64 - 90500);
            SaveCase("Chest1", "Wood", 1000, Environment.TickCount64 + 1000000);
        });
        Assert.InRange(game.objectmanager.Chests[0].OpenTime, 4908f, 4909.5f);
        Assert.Equal(TypeChest.Iron, game.objectmanager.Chests[0].tpc);
        Assert.Equal(970f, game.objectmanager.Chests[1].OpenTime);
    }

    [Fact]
    public void LoadedBossAtOrBelowZeroIsDeadAtZeroAndOpensTheNext()
    {
        PlayerPrefs.SetInt("guide", 1);
        // Hp of -40 loads as 0 and counts as dead, while 123 stays. Boss 2 being dead opens boss 3
        // even though boss 1 is still alive.
        PlayerPrefs.SetInt("hpboss1", 123);
        PlayerPrefs.SetInt("hpboss2", -40);
        Start(false);
        Assert.Equal(0, game.boss.GetHp(2));
        Assert.Equal(123, game.boss.GetHp(1));
        Assert.Equal(3, game.boss.openid);
        Assert.True(Active("Portrait2/Dead"));
        Assert.False(Active("Portrait1/Dead"));
        Assert.Equal(1f, Find("Portrait3/Pic").GetComponent<Image>().color.r);
        Assert.Equal(0f, Find("Portrait4/Pic").GetComponent<Image>().color.r);
    }

    static void SaveCase(string chid, string tier, int seconds, long stamp)
    {
        PlayerPrefs.SetString(chid, tier);
        PlayerPrefs.SetInt(chid + "Time", seconds);
        PlayerPrefs.SetString(chid + "TimeNow", stamp.ToString());
    }
}
