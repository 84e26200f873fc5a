using UnityEngine;
using Xunit;

public class FieldTests : Play
{
    [Fact]
    public void SavedGameComesBackAfterARestart()
    {
        Save(2, 9, 1);
        Load("main");
        Main.money = 123;
        Main.daymin = 20;
        Main.itemno[5] = 2;
        Main.csoubi[1] = 3;
        Main.storyc[50] = 1;
        Click("メニュー開く（ESC）");
        Click("部屋に戻る");
        Click("メニュー開く（ESC）");
        Click("セーブ");
        Assert.True(Shown("セーブされました"));

        // Reassigning the same path is how this test restarts before loading again.
        PlayerPrefs.Path = PlayerPrefs.Path;
        Load("main");
        // Hour 9 comes from the save, and map 4 is the room that 部屋に戻る leads to.
        Assert.Equal(new[] { 2, 9, 20, 4, 123 }, new[] { Main.day, Main.daytime, Main.daymin, Main.mapno, Main.money });
        Assert.Equal(2, Main.itemno[5]);
        Assert.Equal(3, Main.csoubi[1]);
        // storyc[1] comes from Save's event list and storyc[50] from the save made here.
        Assert.Equal(new[] { 1, 1 }, new[] { Main.storyc[1], Main.storyc[50] });
    }

    [Fact]
    public void EquippingAWeaponRaisesAtk()
    {
        Save(1, 12, 1);
        // sls3 holds 131 item counts; this gives one each of items 2 and 11.
        PlayerPrefs.SetString("sls3", Fields(131, 2, 11));
        Load("main");
        Click("メニュー開く（ESC）");
        Click("装備");
        // The accessories open on the robes, not the weapons.
        Click("装飾1変更");
        Assert.True(Shown("布のローブ"));
        Assert.False(Shown("樫の杖"));
        Click("武器変更");
        // The first is the menu's 装備.
        Click("装備", 1);
        // Equipping moves item 2 out of the bag and into weapon slot 1.
        Assert.Equal(2, Main.csoubi[1]);
        Assert.Equal(0, Main.itemno[2]);
        // Item 2 raises ATK from 10 to 16, and removing it restores 10.
        Assert.Contains("ATK:16", Screen());
        Click("装備外す");
        Assert.Equal(0, Main.csoubi[1]);
        Assert.Equal(1, Main.itemno[2]);
        Assert.Contains("ATK:10", Screen());
    }

    [Fact]
    public void HpItemHealsUpToTheMaximum()
    {
        Save(1, 12, 1);
        // One 薬草 (item 61).
        PlayerPrefs.SetString("sls3", Fields(131, 61));
        Load("main");
        Main.CharHp = 40;
        Click("メニュー開く（ESC）");
        Click("道具(消耗品)");
        Click("使用");
        // 薬草 heals 30, but 40 + 30 stops at the maximum of 50.
        Assert.Equal(50, Main.CharHp);
        Assert.Equal(0, Main.itemno[61]);
        // Using the last one removes its 使用 button.
        Assert.False(Shown("使用"));
    }

    [Fact]
    public void OpeningPlaysItsPagesAndChoices()
    {
        // Without a save, no events are played, so the opening starts.
        Load("main");
        Assert.True(Shown("今日からこの学園での生活が始まる。"));
        Click("今日からこの学園での生活が始まる。");
        Assert.True(Shown("「ようこそ、新入生さん！ 困ったことがあったら何でも聞いてね。」"));
        // Skipping runs the pages through and stops at the choices.
        Click("skip");
        Host.Run(2);
        Assert.True(Shown("案内してもらう") && Shown("一人で見て回る"));
        Assert.Equal(1, Main.storyon);
        // The skip ended with the opening: the choice's event waits for a click.
        Click("案内してもらう");
        Host.Run(2);
        Assert.Equal(1, Main.storyc[2]);
        Assert.Equal(2, Main.storyon);
        Click("「じゃあ、ついてきて！」 学園の中を案内してもらった。");
        Assert.Equal(0, Main.storyon);
        // The player's mains component has its storyon cleared as well.
        Assert.Equal(0, Main.PlayerObject.GetComponent<mains>().storyon);
    }

    [Fact]
    public void PlacedObjectsTalkHealAndSleep()
    {
        Save(1, 12, 1);
        Load("main");
        Touch("talk");
        Click("話す/調べる");
        Click("「こんにちは！ 今日もいい天気だね。」");

        Main.CharHp = 10;
        Touch("healer");
        Click("治療する");
        // Healing fills HP from 10 back to the maximum of 50.
        Assert.Equal(50, Main.CharHp);
        Assert.Equal(0, Main.ctrigger);
        Assert.True(Shown("「はい、これで大丈夫！」 HPとMPが全快した。"));
        Click("「はい、これで大丈夫！」 HPとMPが全快した。");

        Click("メニュー開く（ESC）");
        Click("部屋に戻る");
        Main.CharMp = 0;
        Touch("bed");
        Click("寝る");
        // Sleeping starts event 1000 and restores MP to its maximum of 20.
        Assert.Equal(1000, Main.storyon);
        Assert.Equal(20, Main.CharMp);
    }

    [Fact]
    public void ShopsBuyAndSell()
    {
        Save(1, 12, 1);
        // sl1 is the money: 100 pays for exactly two items at 50 each.
        PlayerPrefs.SetInt("sl1", 100);
        Load("main");
        Touch("shop");
        Assert.Equal(1, Count("購入"));
        Click("購入");
        Click("購入");
        Assert.Equal(0, Main.money);
        Assert.Equal(2, Main.itemno[1]);
        // With no money left, the buy button is gone.
        Assert.Equal(0, Count("購入"));

        Leave("shop");
        Touch("seller");
        Click("売却");
        // Selling one item brings in 12.
        Assert.Equal(12, Main.money);
        Assert.Equal(1, Main.itemno[1]);
    }

    [Fact]
    public void RestartFromDayOneOpensTheCarryOver()
    {
        Save(2, 12, 1);
        // sls6 holds 20 carry-over fields; field 6 is the one set here.
        PlayerPrefs.SetString("sls6", Fields(20, 6));
        Load("main");
        Click("メニュー開く（ESC）");
        Click("一日目から再スタート");
        Assert.Equal("title", Engine.Scene);
        Click("スタート");
        Assert.True(Shown("この設定でスタート"));
    }
}
