using UnityEngine;
using Xunit;

public class ScriptTests : Play
{
    public ScriptTests()
    {
        Save(1, 12, 1);
        Load("main");
    }

    [Fact]
    public void PlayerWalksAndShoots()
    {
        GameObject player = GameObject.Find("Player");
        float x = player.transform.position.x;
        Input.SetAxis("Horizontal", 1);
        Host.Run(40);
        // 40 frames at full axis move 2 units, 0.05 a frame.
        Assert.Equal(x + 2f, player.transform.position.x, 3);

        Input.SetAxis("Horizontal", 0);
        Input.Press(KeyCode.F);
        Host.Run(1);
        GameObject shot = GameObject.Find("shot(Clone)");
        Assert.Equal(player.transform.position.x, shot.transform.position.x);
        Host.Run(55);
        // The shot moves 11 units in 55 frames, 0.2 a frame, and is gone ten frames later.
        Assert.Equal(player.transform.position.x + 11f, shot.transform.position.x, 3);
        Host.Run(10);
        Assert.Null(GameObject.Find("shot(Clone)"));
    }

    [Fact]
    public void WanderingEnemyStepsEvery50FramesOutsideBattle()
    {
        Transform enemy = GameObject.Find("enemy").transform;
        float y = enemy.position.y;
        // Load already ran one frame, so the step comes on the frame after these 48.
        Host.Run(48);
        Assert.Equal(y, enemy.position.y);
        Host.Run(1);
        Assert.Equal(y + 0.2f, enemy.position.y, 3);

        // A bump steps back, and the next step is skipped.
        enemy.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("talk")));
        Assert.Equal(y, enemy.position.y, 3);
        Host.Run(50);
        Assert.Equal(y, enemy.position.y, 3);

        Main.battleon = 1;
        Host.Run(60);
        Assert.Equal(y, enemy.position.y, 3);
        Main.battleon = 0;
        Host.Run(1);
        // During battle the enemy stays put, and it steps on the first frame after the battle
        // ends.
        Assert.Equal(y + 0.2f, enemy.position.y, 3);
    }

    [Fact]
    public void SoubisteFillsItemNamesAndDescriptions()
    {
        soubiste table = new GameObject("soubiste").AddComponent<soubiste>();
        // Index 0 of these 71-entry arrays is never filled.
        table.itemname = new string[71];
        table.itemsetu = new string[71];
        Engine.Frame();
        Assert.Equal("パワフルポーション", table.itemname[1]);
        Assert.Equal("使用時ＨＰ１０％回復", table.itemsetu[1]);
        Assert.Equal("緊縛霊", table.itemname[66]);
        Assert.Equal("クエストアイテムです", table.itemsetu[70]);
        Assert.Null(table.itemname[0]);
    }
}
