using UnityEngine;
using Xunit;

public class BattleTests : Play
{
    public BattleTests()
    {
        // Day 2 at hour 12, with event 1 already played.
        Save(2, 12, 1);
        Load("main");
    }

    [Fact]
    public void AttacksWinAndPayTheReward()
    {
        Main.catk = 100;
        Touch("enemy");
        Assert.Equal(1, Main.battleon);
        Turn();
        // Enemy id 1 starts with HP 38. The trailing "|" ends the label there, so a longer number
        // such as HP:380 would not match.
        Assert.Contains("スライム\nHP:38|", Screen());
        // With ATK 100, each attack defeats its target.
        Attack(1);
        // The emptied slot pays nothing when it is hit again.
        Attack(1);
        Attack(2);
        Assert.Contains("勝利しました！\n資金18獲得しました！", Screen());
        Log();
        Assert.Equal(0, Main.battleon);
        Assert.Equal(18, Main.money);
        Assert.Null(GameObject.Find("enemy"));
    }

    [Fact]
    public void LosingMovesADayOnToMap9()
    {
        // With 1 HP, the first enemy hit ends the battle in a loss.
        Main.CharHp = 1;
        Touch("enemy");
        Log();
        Assert.Contains("全滅しました・・・", Screen());
        Log();
        // The loss moves the day on from 2 to 3 and sends the player to map 9.
        Assert.Equal(3, Main.day);
        Assert.Equal(9, Main.mapno);
        Assert.Equal(0, Main.battleon);
    }

    [Fact]
    public void FleeingCostsFiveHp()
    {
        Touch("enemy");
        Turn();
        int hp = Main.CharHp;
        Click("逃げる");
        Click("決定");
        // Fleeing costs exactly 5 HP.
        Assert.Equal(hp - 5, Main.CharHp);
        Assert.Equal(0, Main.battleon);
    }

    [Fact]
    public void SkillsCostMpAndNeedEnoughOfIt()
    {
        Main.cmagic[2] = 1;
        Main.cmagic[8] = 1;
        Touch("enemy");
        Turn();
        Click("魔法スキル");
        // The skill without enough MP is listed with this notice instead of its name.
        Assert.True(Shown("MPが足りません"));
        Assert.False(Shown("フォールスター"));
        int hp = Main.EnemyHp[1];
        Click("シャインアロー");
        // Targets are the buttons with empty labels, so this is the first enemy.
        Click("", 0);
        // From 20 MP, シャインアロー costs 10 and deals 20.
        Assert.Equal(10, Main.CharMp);
        Assert.Equal(hp - 20, Main.EnemyHp[1]);
    }

    [Fact]
    public void ItemsWorkInBattle()
    {
        Main.itemno[61] = 1;
        Touch("enemy");
        Turn();
        Main.CharHp = 10;
        Click("アイテム");
        Click("薬草");
        Click("使用する");
        // 薬草 heals 30, from 10 to 40, below the maximum of 50.
        Assert.Equal(40, Main.CharHp);
        Assert.Equal(0, Main.itemno[61]);
        Assert.Equal("薬草を使いました", Main.btext);
    }

    [Fact]
    public void StoryBattleWinPlaysEvent51()
    {
        Main.catk = 100;
        Main.itemno[67] = 1;
        Touch("event50");
        Click("物陰から魔物が飛び出してきた！");
        Click("「戦うしかない！」");
        Assert.Equal(51, Main.end);
        // Event 50 leads into a battle against enemies 3, 21 and 23, and its end is event 51.
        Assert.Equal(new[] { 3, 21, 23 }, new[] { Main.EnemyIds[1], Main.EnemyIds[2], Main.EnemyIds[3] });
        Attack(1);
        // Rolls below 30 poison the player and below 50 bind them; 万能薬 clears either.
        Random.Source = new Rolls(15);
        Turn();
        Assert.Contains("状態:スリップ", Screen());
        Click("アイテム");
        Click("万能薬");
        Click("使用する");
        Assert.Equal(0, Main.cjoutai1);
        // Rolls(50) stops further status effects for the rest of the fight.
        Random.Source = new Rolls(50);
        Attack(2);
        Attack(3);
        Log();
        Assert.Equal(51, Main.storyon);
        Assert.True(Shown("「すごい！ 魔物を追い払ったんだね！」"));
    }

    [Fact]
    public void DayLimitEndsInTheCarryOverScreen()
    {
        // Day 3 at hour 8 is enough for event 60 to start as the scene loads.
        Save(3, 8, 1);
        Load("main");
        Assert.Equal(60, Main.storyon);
        Click("約束の日が来た。空が暗く染まっていく……");
        Click("裁きの天使が舞い降りてきた！");
        Assert.Equal(110, Main.end);
        Assert.Equal(25, Main.EnemyIds[1]);
        Attack(1);
        Log();
        Log();
        Assert.Equal(62, Main.storyon);
        Assert.Equal(117, Main.end);
        Click("戦いは終わった……");
        Click("力及ばず、学園は光に包まれた……");
        Click("ＥＮＤ２　やり直しの朝");
        Assert.Equal("title", Engine.Scene);
        Click("スタート");
        Assert.True(Shown("この設定でスタート"));
    }
}
