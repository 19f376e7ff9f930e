/*
 * Checks enemy waves by stage: the counted stage's kill target and single win, a "DESTROY" stage
 * with no target, and when the boss, named Enemy12, appears. Waves builds a bare InstanceEnemy
 * with a player and a counter text. Bosses counts live bosses by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : HostTest
{
    static InstanceEnemy Waves(int stage)
    {
        // The stage is set before the spawner is added, so its first frame already sees it.
        GameManager.stage = stage;
        var waves = Host.Add<InstanceEnemy>("InstanceEnemy");
        waves.Player = Host.Make("Player");
        waves.textMeshCount = Host.Add<tk2dTextMesh>("Counter", waves.gameObject);
        return waves;
    }

    static int Bosses() => GameManager.Enemy.Count(e => e.name == "Enemy12");

    [Fact]
    public void CountedStageSpawnsItsRowAndWinsOnceAtTheTarget()
    {
        // After 40 s the counted stage holds twenty enemies, all Enemy0 or Enemy1. Nineteen kills
        // show "19/20" with no win. The last kill wins, hides the joystick and records 20 in
        // progressMision[15]. A hidden panel staying off a second later shows the win fires once.
        Host.BuildGamePlay();
        Engine.Run(40);
        Assert.Equal(20, GameManager.Enemy.Count);
        Assert.All(GameManager.Enemy, e => Assert.Contains(e.name, new[] { "Enemy0", "Enemy1" }));
        foreach (var e in GameManager.Enemy.Skip(1).ToList()) e.GetComponent<Enemy>().Die();
        Frame();
        Assert.Equal("19/20", Host.Find("Counter").GetComponent<tk2dTextMesh>().shown);
        var win = Host.Find("WinPanel");
        Assert.False(win.activeSelf);
        GameManager.Enemy[0].GetComponent<Enemy>().Die();
        Frame();
        Assert.True(win.activeSelf && GameManager.isWin);
        Assert.False(Host.Find("Joystick").activeSelf);
        Assert.Equal(20, GameManager.progressMision[15]);
        win.SetActive(false);
        Engine.Run(1);
        Assert.False(win.activeSelf);
    }

    [Fact]
    public void DestroyStageStreamsWithNoKillTarget()
    {
        Waves(4);
        Engine.Run(100);
        Assert.Equal("DESTROY", Host.Find("Counter").GetComponent<tk2dTextMesh>().shown);
        // After 100 s more than 36 enemies have spawned, and killing all of them still gives no
        // win.
        Assert.True(GameManager.Enemy.Count > 36);
        foreach (var e in GameManager.Enemy.ToList()) e.GetComponent<Enemy>().Die();
        Frame();
        Assert.False(GameManager.isWin);
    }

    [Fact]
    public void BossComesAfterSixtySeconds()
    {
        Waves(14);
        // The boss appears between 59.9 s and 60.1 s at x 28. A later monster-house message adds
        // no second boss.
        Engine.Run(59.9f);
        Assert.Equal(0, Bosses());
        Engine.Run(0.2f);
        Assert.Equal(1, Bosses());
        Assert.Equal(28, GameManager.Enemy.First(e => e.name == "Enemy12").transform.position.x);
        Host.Find("InstanceEnemy").SendMessage("AfterMonterHouseExplode");
        Assert.Equal(1, Bosses());
    }

    [Fact]
    public void MonsterHouseBringsTheBossAtOnceAndOnlyOnce()
    {
        Waves(14);
        Frame();
        // The message brings the boss at once, and the 60 s timer then adds no second one.
        Host.Find("InstanceEnemy").SendMessage("AfterMonterHouseExplode");
        Assert.Equal(1, Bosses());
        Engine.Run(61);
        Assert.Equal(1, Bosses());
    }
}
