using UnityEngine;
using Xunit;

// With Rolls(50), enemyste gives ids below 20 a 90 % boost: id 1 has HP 38, ATK 13 and SPD 9,
// id 2 HP 28, ATK 11 and SPD 22. The player has HP 50, MP 20, ATK 10, DEF 5 and SPD 10.
public class RuleTests : Play
{
    public RuleTests()
    {
        Save(1, 12, 1);
        Load("main");
    }

    [Fact]
    public void FasterEnemiesTakeThePlayersPlace()
    {
        // Enemy 2's SPD of 22 beats the player's 10, but enemy 1's SPD of 9 does not, and batno
        // keeps that order.
        Main.enemyon(1, 2, 0, 0, 0);
        Assert.Equal(new[] { 0, 3, 2, 1, 4, 5 }, Main.batno);
    }

    [Fact]
    public void TurnSearchPassesDefeatedEnemiesAndEachActsOnce()
    {
        // Four id-1 enemies, with the first three cleared, so only the fourth is left to act.
        Main.enemyon(1, 1, 1, 1, 0);
        Main.EnemyIds[1] = 0;
        Main.EnemyIds[2] = 0;
        Main.EnemyIds[3] = 0;
        Host.Run(1);
        Attack(4);
        Log();
        Log();
        // One enemy hit lands for ATK 13 − DEF 5 = 8.
        Assert.Equal(50 - 8, Main.CharHp);
        Assert.True(Shown("標的を選んでください"));
    }

    [Fact]
    public void PoisonHurtsThePlayerAndBindCanCostTheAction()
    {
        Main.enemyon(1, 0, 0, 0, 0);
        Main.cjoutai1 = 2;
        Main.AttackEnemy(1);
        // Poison (2) costs the player 7 HP each time they act. The player's hit takes the enemy
        // from 38 to 28.
        Assert.Equal(50 - 7, Main.CharHp);
        Assert.Equal(28, Main.EnemyHp[1]);

        Main.cjoutai1 = 3;
        // Under bind (3), a roll of 29 loses the action and a roll of 30 acts: ten more damage, 28
        // to 18.
        Random.Source = new Rolls(29);
        Main.AttackEnemy(1);
        Assert.Equal(28, Main.EnemyHp[1]);
        Random.Source = new Rolls(30);
        Main.AttackEnemy(1);
        Assert.Equal(18, Main.EnemyHp[1]);
    }

    [Fact]
    public void SkillsPoisonAndBindEnemies()
    {
        Main.enemyon(1, 1, 0, 0, 0);
        Main.cmagicon = 1;
        Main.CastSkill(1);
        Main.cmagicon = 3;
        Main.CastSkill(1);
        Assert.Equal(new[] { 1, 3 }, new[] { Main.ejoutai1[1], Main.ejoutai1[2] });
        // Together, the two skills cost 15 of the 20 MP.
        Assert.Equal(5, Main.CharMp);

        Main.enemyb(1);
        // The poison tick takes 10, from 38 to 28.
        Assert.Equal(28, Main.EnemyHp[1]);
        Assert.Equal(3, Main.ejoutait[1]);
        // A bound enemy with a roll of 49 loses its action.
        Random.Source = new Rolls(49);
        int hp = Main.CharHp;
        Main.enemyb(2);
        Assert.Equal(hp, Main.CharHp);
        Assert.Equal("スライムは動けない！", Main.btext);

        // A poison tick that takes the last enemy to 0 HP defeats it before it acts.
        Main.EnemyIds[2] = 0;
        Main.EnemyHp[1] = 10;
        Main.enemyb(1);
        Assert.Equal(hp, Main.CharHp);
        // Defeating enemy id 1 gives 10 exp.
        Assert.Equal(new[] { 0, 10 }, new[] { Main.EnemyIds[1], (int)Main.getexp });
        Assert.Equal("勝利しました！", Main.btext2);
    }

    [Fact]
    public void PoisonAttacksAndTheWardingCharm()
    {
        Main.enemyon(21, 0, 0, 0, 0);
        // Enemy 21 with a roll of 15 poisons the player. Item 51 in slot 2 prevents it.
        Random.Source = new Rolls(15);
        Main.enemyb(1);
        Assert.Equal(2, Main.cjoutai1);
        Main.cjoutai1 = 0;
        Main.csoubi[2] = 51;
        Main.enemyb(1);
        Assert.Equal(0, Main.cjoutai1);
    }

    [Fact]
    public void CharmCutsEnemyAtk()
    {
        Main.csoubi[3] = 55;
        Main.enemyon(25, 0, 0, 0, 0);
        // Item 55 in slot 3 lowers enemy 25's ATK by 4.
        Assert.Equal(-4, Main.eatkup[1]);
    }

    [Fact]
    public void CarryOverModesAndCrystalsSetTheStats()
    {
        PlayerPrefs.SetString("sls6", Fields(20, 7, 8));
        Load("main");
        // Carry-over fields 7 and 8 together give these stats and start HP at the new maximum.
        Assert.Equal(new[] { 500, 200, 100, 50, 100 }, new[] { Main.CharMaxHp, Main.CharMaxMp, Main.catk, Main.cdef, Main.CharSpeed });
        Assert.Equal(500, Main.CharHp);
        Main.enemyon(1, 0, 0, 0, 0);
        Main.AttackEnemy(1);
        // The same id-1 enemy pays 100 exp here instead of 10.
        Assert.Equal(100, Main.getexp);

        Main.itemno[81] = 1;
        Main.itemno[85] = 1;
        Main.LoadCharacterStats();
        // Holding items 81 and 85 and recomputing gives max HP 100 and MP 40.
        Assert.Equal(new[] { 100, 40 }, new[] { Main.CharMaxHp, Main.CharMaxMp });
    }

    [Fact]
    public void EquipmentBonusesFollowTheIdRanges()
    {
        Main.csoubi = new[] { 0, 1, 11, 21, 31, 41 };
        Main.csteup();
        // Ids 1, 11, 21, 31 and 41 fall in the ranges that give ATK 3, DEF 2, SPD 2, MP 5 and HP
        // 10.
        Assert.Equal(new[] { 3, 2, 2, 5, 10 }, new[] { Main.catkup, Main.cdefup, Main.cspdup, Main.cmpup, Main.chpup });
    }

    [Fact]
    public void EnemyStatsGrowBelowId20AndWithTensi()
    {
        Random.Source = new Rolls(1);
        Main.enemyste(1, 1);
        // With a roll of 1, id 1 gets HP 22, against 38 with the default roll of 50.
        Assert.Equal(22, Main.EnemyHp[1]);
        Main.enemyste(2, 21);
        Assert.Equal(30, Main.EnemyHp[2]);
        Main.tensi = 2;
        Main.enemyste(3, 25);
        // With tensi 2, id 25 gets HP 900 and exp 1500.
        Assert.Equal(new[] { 900, 1500 }, new[] { Main.EnemyHp[3], Main.exp[3] });
    }

    [Fact]
    public void EventsBelow1000PlayOnce()
    {
        Main.eveon(51);
        Assert.Equal(51, Main.storyon);
        Main.eveon(51);
        // An event below 1000 that has already played does not start again.
        Assert.Equal(0, Main.storyon);
        Main.eveon(1000);
        Main.eveon(1000);
        Assert.Equal(1000, Main.storyon);
    }

    [Fact]
    public void PlacedObjectsComeAndGoByHourAndFlags()
    {
        // These first checks run at hour 12, from the save; the later ones run at hour 19.
        Assert.True(Stays<StoryTrigger>(t => t.time = 0));
        Assert.False(Stays<StoryTrigger>(t => t.time = 10));
        Assert.False(Stays<StoryTrigger>(t => t.trig = 1));
        Assert.False(Stays<DaytimeHiddenObject>(d => { }));
        Assert.True(Stays<storyeve>(e => { e.eveno = 50; e.eves = 1; }));
        Assert.False(Stays<storyeve>(e => { e.eveno = 50; e.eves = 2; }));
        Assert.False(Stays<storyeve>(e => { e.eveno = 1; e.eves = 1; }));
        Assert.False(Stays<storyeve>(e => { e.eveno = 84; e.eves = 1; e.eveitem = 61; }));
        Assert.False(Stays<storyeve>(e => { e.eveno = 84; e.eves = 1; e.eveday = 1; }));
        Assert.True(Stays<enemys>(e => e.eves = 1));
        Assert.False(Stays<enemys>(e => e.eves = 50));
        Assert.False(Stays<enemys>(e => e.eves2 = 1));

        Main.daytime = 19;
        Assert.False(Stays<StoryTrigger>(t => t.time = 0));
        Assert.True(Stays<StoryTrigger>(t => t.time = 10));
        Assert.True(Stays<DaytimeHiddenObject>(d => { }));
        Assert.False(Stays<storyeve>(e => { e.eveno = 50; e.eves = 1; }));
        Assert.True(Stays<storyeve>(e => { e.eveno = 84; e.eves = 1; }));
    }

    [Fact]
    public void ClockRollsMinutesHoursAndDays()
    {
        Main.timer = 1000;
        Main.daymin = 40;
        Engine.Frame();
        // Timer 1000 makes one frame add ten minutes: 40 becomes 50.
        Assert.Equal(50, Main.daymin);
        Main.timer = 1000;
        Main.daytime = 23;
        Engine.Frame();
        // At 23:50, the next ten minutes roll over to day 2 at 0:00.
        Assert.Equal(new[] { 2, 0, 0 }, new[] { Main.day, Main.daytime, Main.daymin });
    }

    // Whether a new object with the component is still there after its Start.
    static bool Stays<T>(System.Action<T> set) where T : Component, new()
    {
        T probe = new GameObject("probe").AddComponent<T>();
        set(probe);
        Engine.Frame();
        return probe != null;
    }
}
