/*
 * Calls the profile, store and level-manager code directly, with no scene or Session, and checks
 * saved values and computed numbers against worked cases. xUnit builds a new RuleTests for each
 * case, so the constructor resets the engine and the static Constants before every one. Each case
 * saves the selected level and the tutorial flag before constructing a level manager. Rules that
 * draw random numbers are called repeatedly and checked against a range.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game's rules that need no scene: the saved profile, store prices, XP, boosters and the levels' enemy mixes.
public class RuleTests
{
    /// <summary>
    /// Constants are static and PlayerPrefs is shared, so without this reset the kill counts, the
    /// mission type and saved values from one case would carry into the next; Session sets
    /// PlayerPrefs.Path to its own file, and it is cleared here.
    /// </summary>
    public RuleTests()
    {
        PlayerPrefs.Path = null;
        Engine.Reset();
        // generateEnemyId runs dry under KillNUnits and starts over under Timed, and one case
        // switches to Timed, so the type is set back every time.
        Constants.currentMissionType = Constants.MissionType.KillNUnits;
        Constants.kill_count_terrorist = Constants.kill_count_jeep = Constants.kill_count_commando = Constants.kill_count_copter = 0;
    }

    // With the tutorial not done the store hides itself on enable and touches none of its wiring.
    static StoreScript NewStore() { return new GameObject("Store").AddComponent<StoreScript>(); }

    [Fact]
    public void FreshProfile_StartsWithTheGameDefaults()
    {
        Assert.Equal(1200, PreferenceManager.getPlayerCash());
        Assert.Equal(15, PreferenceManager.getPlayerCoins());
        Assert.Equal(100f, PreferenceManager.getEnergy());
        Assert.Equal(100, PreferenceManager.getPlayeHealth());
        Assert.Equal(100, PreferenceManager.getPlayePower());
        Assert.Equal(1, PreferenceManager.getLevelNumber());
        Assert.Equal(1, PreferenceManager.getSelectedLevelNumber());
        Assert.Equal(1, PreferenceManager.getSelectedGun());
        Assert.Equal(1, PreferenceManager.getSelectedArmor());
        Assert.True(PreferenceManager.getIsGunUnLocked(1) && PreferenceManager.getIsArmorUnLocked(1));
        Assert.False(PreferenceManager.getIsGunUnLocked(2) || PreferenceManager.getIsArmorUnLocked(2));
        Assert.Equal(2, PreferenceManager.GetMedKitCount());
        Assert.Equal(2, PreferenceManager.GetAirstrikeCount());
        Assert.Equal(new[] { 1, 1, 1 }, new[] { PreferenceManager.getAttackBoosterLevel(),
            PreferenceManager.getCashBoosterLevel(), PreferenceManager.getXpBoosterLevel() });
        Assert.Equal(0, PreferenceManager.getPlayerXP() + PreferenceManager.getXpLevel());
        Assert.False(PreferenceManager.getGameTutorialShowin() || PreferenceManager.getStoreTutorialShown());
    }

    [Fact]
    public void Purchases_MoveThePurseAndUnlockOnlyTheBoughtItem()
    {
        // Worked: cash 1200 - 250 + 50 = 1000; coins 15 - 5 + RATE_US_COINS = 30, so that constant
        // is 20.
        PreferenceManager.decrementPlayerCash(250);
        PreferenceManager.incrementPlayerCash(50);
        PreferenceManager.decrementPlayerCoins(5);
        PreferenceManager.incrementPlayerCoins(PreferenceManager.RATE_US_COINS);
        // Unlocking gun 3 and armor 2 leaves the neighbouring gun 4 and armor 3 locked, as checked
        // below.
        PreferenceManager.setIsGunUnLocked(3, true);
        PreferenceManager.setIsArmorUnLocked(2, true);
        PreferenceManager.increaseMedKits();
        PreferenceManager.increaseAirstrike();

        Assert.Equal(1000, PreferenceManager.getPlayerCash());
        Assert.Equal(30, PreferenceManager.getPlayerCoins());
        Assert.True(PreferenceManager.getIsGunUnLocked(3) && PreferenceManager.getIsArmorUnLocked(2));
        Assert.False(PreferenceManager.getIsGunUnLocked(4) || PreferenceManager.getIsArmorUnLocked(3));
        Assert.Equal(3, PreferenceManager.GetMedKitCount());
        Assert.Equal(3, PreferenceManager.GetAirstrikeCount());
    }

    // Price = GunRateBasePrice + (rate - GunBaseRate) * GunRatePriceStep; an upgrade adds GunLevelStep (1) to the rate.
    [Theory]
    [InlineData(1, 70, 100, 200)]
    [InlineData(2, 120, 200, 400)]
    [InlineData(5, 330, 500, 1000)]
    [InlineData(10, 480, 980, 1960)]
    [InlineData(11, 500, 1050, 2100)]
    public void GunUpgrade_RaisesRateAndPrice(int gun, int baseRate, int price, int priceAfterUpgrade)
    {
        // Worked for gun 1: rate 70, price 100. One upgrade gives rate 71 and, by the formula
        // above, price 100 + 1 × step = 200, so gun 1's price step is 100. For gun 10 the same
        // trace gives 980, then 1960.
        StoreScript store = NewStore();
        Assert.Equal(baseRate, store.getAirgunRate(gun));
        Assert.Equal(price, store.getGunUpgradePrice(gun));

        // Reflection finds the static upgradeAirGunRateN for this gun, with null as the target,
        // and passes that gun's step from the zero-based GunLevelStep table. An unknown method
        // name makes GetMethod return null, and the Invoke then throws.
        typeof(PreferenceManager).GetMethod("upgradeAirGunRate" + gun).Invoke(null, new object[] { STATCONSTANTS.GunLevelStep[gun - 1] });

        Assert.Equal(baseRate + 1, store.getAirgunRate(gun));
        Assert.Equal(priceAfterUpgrade, store.getGunUpgradePrice(gun));
        // Every other gun must still read its own base rate, so the upgrade changes one gun's
        // saved rate only; GunBaseRate is cast to int to compare with the rate.
        for (int other = 1; other <= 11; other++)
            if (other != gun) Assert.Equal((int)STATCONSTANTS.GunBaseRate[other - 1], store.getAirgunRate(other));
    }

    // Each special is upgraded as the store's OnUpdate does it; the cost follows the new level.
    [Theory]
    [InlineData("health", 0, 50)]
    [InlineData("health", 3, 200)]
    [InlineData("cash", 0, 4)]
    [InlineData("cash", 2, 8)]
    [InlineData("attack", 0, 3)]
    [InlineData("attack", 1, 7)]
    [InlineData("xp", 0, 3)]
    [InlineData("xp", 2, 7)]
    public void SpecialUpgrade_RaisesItsCost(string special, int upgrades, int cost)
    {
        // The store only computes costs here; it stays hidden because the tutorial is not done.
        StoreScript store = NewStore();
        // Each pass saves the same step OnUpdate does: health +10, cash booster +1, attack booster
        // +2, XP booster +1. Worked: health costs 50 at first and 200 after three steps; the
        // attack booster goes from 3 to 7 after one step of 2.
        for (int i = 0; i < upgrades; i++)
            if (special == "health") PreferenceManager.UpdatePlayerHealth(10);
            else if (special == "cash") PreferenceManager.upgradeCashBoosterLevel(1);
            else if (special == "attack") PreferenceManager.upgradeAttackBoosterLevel(2);
            else PreferenceManager.upgradeXpBoosterLevel(1);
        int actual = special == "health" ? store.getHealthCost()
            : special == "cash" ? store.getCashBoosterCost()
            : special == "attack" ? store.getAttackBoosterCost()
            : store.getXpBoosterCost();
        Assert.Equal(cost, actual);
    }

    // Level 1 gives x1; any other level gives 1 + level * 0.2.
    [Theory]
    [InlineData(1, 1.0f)]
    [InlineData(2, 1.4f)]
    [InlineData(3, 1.6f)]
    [InlineData(5, 2.0f)]
    public void BoosterMultipliers_FollowTheBoosterLevel(int level, float multiplier)
    {
        // All three levels are set alike; the other cases tie setInvisiabilityLevel to the XP
        // multiplier and setMinesLevel to cash. Worked: level 3 gives 1 + 3 × 0.2 = 1.6 and level
        // 5 gives 2.0, compared to four decimals.
        PreferenceManager.setLaserLevel(level);
        PreferenceManager.setMinesLevel(level);
        PreferenceManager.setInvisiabilityLevel(level);
        Assert.Equal(multiplier, STATCONSTANTS.attackBoosterMultiplier(), 4);
        Assert.Equal(multiplier, STATCONSTANTS.cashBoosterMultiplier(), 4);
        Assert.Equal(multiplier, STATCONSTANTS.XpBoosterMultiplier(), 4);
    }

    // 10 XP a kill, 20 a headshot, times the XP booster, rounded up; added to what was saved.
    [Theory]
    [InlineData(3, 1, 1, 50)]
    [InlineData(3, 1, 2, 70)]
    [InlineData(1, 1, 3, 48)]
    [InlineData(0, 1, 4, 36)]
    public void KillXp_IsBoostedAndAccumulated(int kills, int headshots, int boosterLevel, int xp)
    {
        // Worked: level 1 is x1, so 3 kills and 1 headshot give 30 + 20 = 50; level 2 gives 50 ×
        // 1.4 = 70; level 3 gives (10 + 20) × 1.6 = 48; level 4 gives 20 × 1.8 = 36.
        PreferenceManager.setInvisiabilityLevel(boosterLevel);
        // Saving 5 XP first shows that the award is added to the stored total, not written over
        // it.
        PreferenceManager.updatePlayerXP(5);
        STATCONSTANTS.calculateAndSaveXp(kills, headshots);
        Assert.Equal(5 + xp, PreferenceManager.getPlayerXP());
    }

    // Level L is full at (L+1)^2 * 100 XP; reaching it raises the level and gives one coin.
    [Theory]
    [InlineData(0, 99, 100, 0, false)]
    [InlineData(0, 100, 100, 0, true)]
    [InlineData(2, 899, 900, 400, false)]
    [InlineData(2, 1000, 900, 400, true)]
    public void XpLevel_RisesAtItsThreshold(int level, int xp, int maxXp, int prevMaxXp, bool levelsUp)
    {
        // Raises the XP level by repeated increments. Worked: at level 2 the cap is (2+1)² × 100 =
        // 900 and the previous cap is 2² × 100 = 400.
        for (int i = 0; i < level; i++) PreferenceManager.incrementXpLevel();
        PreferenceManager.updatePlayerXP(xp);
        Assert.Equal(maxXp, STATCONSTANTS.getCurrentMaxXp());
        Assert.Equal(prevMaxXp, STATCONSTANTS.getPrevMaxXp());

        // updateXpLevel reports whether the level rose. 99 of 100 does not, exactly 100 does, and
        // 1000 over a cap of 900 still rises one level and pays one coin, from 15 to 16.
        Assert.Equal(levelsUp, STATCONSTANTS.updateXpLevel());
        Assert.Equal(levelsUp ? level + 1 : level, PreferenceManager.getXpLevel());
        Assert.Equal(levelsUp ? 16 : 15, PreferenceManager.getPlayerCoins());
    }

    // Unit mix of the selected level (soldiers, rocket soldiers, jeeps); the spawn list holds exactly that mix.
    [Theory]
    [InlineData(1, 6, 0, 0)]
    [InlineData(4, 9, 2, 0)]
    [InlineData(5, 0, 2, 2)]
    [InlineData(7, 0, 0, 4)]
    [InlineData(9, 3, 1, 2)]
    [InlineData(10, 1, 2, 2)]
    [InlineData(11, 2, 2, 0)]
    [InlineData(12, 7, 7, 7)]
    public void AsLevelManager_SpawnsTheLevelsUnitMix(int level, int soldiers, int rockets, int jeeps)
    {
        // Constants.total_count_male, total_count_female and total_count_fat hold the soldier,
        // rocket-soldier and jeep counts, in that order.
        PreferenceManager.setSelectedLevelNumber(level);
        AsLevelManager manager = new AsLevelManager();
        int total = soldiers + rockets + jeeps;
        Assert.Equal(total, manager.getTotalEnemies());
        Assert.Equal(total, Constants.totalEnemies);
        Assert.Equal(new[] { soldiers, rockets, jeeps },
            new[] { Constants.total_count_male, Constants.total_count_female, Constants.total_count_fat });

        // Drawing exactly total ids yields ids 0, 1 and 2 as many times as the mix says, and one
        // draw more returns -1 under KillNUnits. Level 12 draws 21 ids, seven of each.
        int[] drawn = Enumerable.Range(0, total).Select(i => manager.generateEnemyId()).ToArray();
        Assert.Equal(new[] { soldiers, rockets, jeeps }, Enumerable.Range(0, 3).Select(id => drawn.Count(d => d == id)).ToArray());
        Assert.Equal(-1, manager.generateEnemyId());

        // Other missions start the list over instead of running dry.
        Constants.currentMissionType = Constants.MissionType.Timed;
        // Under Timed the next draw is an id from the same mix, not -1.
        Assert.Contains(manager.generateEnemyId(), drawn);
    }

    // Health = base + (level - unlock level) / base + offset; 30 for all during the tutorial; id -1 is the boss.
    [Theory]
    [InlineData(3, false, 1, 30f)]
    [InlineData(3, true, 1, 43f)]
    [InlineData(5, true, 2, 51f)]
    [InlineData(12, true, 0, 35.34375f)]
    [InlineData(12, true, 3, 70.371429f)]
    [InlineData(10, true, -1, 300f)]
    [InlineData(20, true, -1, 800f)]
    public void AsLevelManager_EnemyHealthGrowsWithLevel(int level, bool tutorialDone, int id, float health)
    {
        // Without the tutorial flag every unit reads 30. The boss, id -1, is read through
        // getBossHealth: 300 at level 10 and 800 at level 20. Values are compared to three
        // decimals.
        if (tutorialDone) PreferenceManager.setGameTutorialShown();
        PreferenceManager.setSelectedLevelNumber(level);
        AsLevelManager manager = new AsLevelManager();
        Assert.Equal(health, id < 0 ? manager.getBossHealth() : manager.getEnemyHealth(id), 3);
    }

    // Stars: 1, +1 at 70% health. Cash: (10 a soldier + 60 a rocket soldier + 3 a jeep) * 0.5..0.7, times the cash booster.
    [Fact]
    public void AsLevelManager_StageRewards()
    {
        // At level 12, 69.9% health earns one star and 70% earns two.
        PreferenceManager.setSelectedLevelNumber(12);
        AsLevelManager manager = new AsLevelManager();
        Assert.Equal(1, manager.calculateStagebonus(69.9f));
        Assert.Equal(2, manager.calculateStagebonus(70f));

        // These kill counts feed the cash rule. The result is random within its 0.5..0.7 factor,
        // so 300 draws are checked against bounds.
        Constants.kill_count_terrorist = 10;
        Constants.kill_count_jeep = 1;
        Constants.kill_count_commando = 10;
        int[] plain = Enumerable.Range(0, 300).Select(i => manager.calculateStageCompletionCash()).ToArray();
        Assert.All(plain, cash => Assert.InRange(cash, 95, 132));

        // Mines level 3 makes the cash multiplier 1.6: 95 × 1.6 = 152, and 132 × 1.6 = 211.2,
        // which stays under the bound of 212.
        PreferenceManager.setMinesLevel(3);
        int[] boosted = Enumerable.Range(0, 300).Select(i => manager.calculateStageCompletionCash()).ToArray();
        Assert.All(boosted, cash => Assert.InRange(cash, 152, 212));
        Assert.True(boosted.Max() > plain.Max());
    }

    // Units: soldiers (L-1)%4+13; tanks past level 7, copters past 4, commandos past 2 at (L-1)%4+1/+1/+3.
    [Theory]
    [InlineData(1, 13, 0, 0, 0, 5, 9, false)]
    [InlineData(3, 15, 0, 0, 5, 6, 16, false)]
    [InlineData(8, 16, 4, 4, 6, 6, 27, false)]
    [InlineData(10, 14, 2, 2, 4, 6, 23, true)]
    [InlineData(20, 16, 4, 4, 6, 8, 23, true)]
    public void LevelManager_PlansTheLevelsUnits(int level, int soldiers, int tanks, int copters, int commandos,
        int squadSize, int totalEnemies, bool boss)
    {
        // Worked with (L-1)%4: at level 10, 9%4 = 1 gives 14 soldiers, 2 tanks, 2 copters and 4
        // commandos. Level 3 gives 15 soldiers and 5 commandos, with no tanks or copters yet. The
        // getters return floats, hence the float array.
        LevelManager manager = new LevelManager(level);
        Assert.Equal(new float[] { soldiers, tanks, copters, commandos }, new[] { manager.getEnemySoldierCount(),
            manager.getEnemyTankCount(), manager.getEnemyCopterCount(), manager.getEnemyCommandoCount() });
        Assert.Equal(squadSize, manager.getEnemySquad().Length);
        // Past level 2 the squad holds 1 + level/20 units of id 4, using integer division: one at
        // level 10, two at level 20.
        Assert.Equal(level > 2 ? 1 + level / 20 : 0, manager.getEnemySquad().Count(id => id == 4));
        Assert.Equal(totalEnemies, manager.getCurrentLevelTotalEnemies());
        // Levels 10 and 20 have a boss here, and a boss level doubles the 70% stage bonus from 2
        // to 4.
        Assert.Equal(boss, manager.getBossStatus());
        Assert.Equal(boss ? 4 : 2, manager.calculateStagebonus(70f));
    }

    // Health grows 1% a level past each unit's first level; soldiers count double during the tutorial.
    [Theory]
    [InlineData(1, false, 1, 20.2f)]
    [InlineData(1, true, 1, 10.1f)]
    [InlineData(5, true, 2, 100f)]
    [InlineData(8, true, 2, 101f)]
    [InlineData(6, true, 3, 61.206f)]
    [InlineData(3, true, 4, 20.2f)]
    [InlineData(25, true, 5, 600f)]
    [InlineData(25, true, 0, 0f)]
    public void LevelManager_EnemyHealthGrowsWithLevel(int level, bool tutorialDone, int type, float health)
    {
        // Without the tutorial flag, a level-1 soldier has 20.2 instead of 10.1, twice as much;
        // type 0 has no health at level 25.
        if (tutorialDone) PreferenceManager.setGameTutorialShown();
        Assert.Equal(health, new LevelManager(level).getEnemyHealth(type), 3);
    }

    // Cash: each kill worth its tier's health (soldiers tier 1) * 0.5..0.7, plus the boss's health on a boss level.
    [Fact]
    public void LevelManager_StageCashCountsSoldiersAndTheBoss()
    {
        // The tutorial is done and there are 100 soldier kills at level 10, a boss level, so the
        // boss's health is added too; 50 random draws must stay within the range.
        PreferenceManager.setGameTutorialShown();
        Constants.kill_count_terrorist = 100;
        LevelManager manager = new LevelManager(10);
        Assert.All(Enumerable.Range(0, 50).Select(i => manager.calculateStageCompletionCash()), cash => Assert.InRange(cash, 1052, 1273));
    }

    [Fact]
    public void LevelManager_StartsAtTheSavedLevelAndSavesTheNext()
    {
        // loadNextLevel saves level 8, and a manager made afterwards starts there.
        PreferenceManager.setLevelNumber(7);
        LevelManager manager = new LevelManager();
        Assert.Equal(7, manager.getCurrentLevel());
        manager.loadNextLevel();
        Assert.Equal(8, PreferenceManager.getLevelNumber());
        Assert.Equal(8, new LevelManager().getCurrentLevel());
    }
}
