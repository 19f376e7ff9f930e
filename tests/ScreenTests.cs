/*
 * Checks the end-of-stage screens and the pause panel: the coins and gems a win pays, where each
 * button sends the player, and how pause changes time, the joystick and sound. Scene changes are
 * read by name through Scene(). Money is read from GameManager's totals, which start from the
 * fresh state each test restores. Rewards are checked against fixed expected numbers for chosen
 * stages, BonusStage values and VIP status.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : HostTest
{
    /// <summary>
    /// crrStage is set before the panel is activated. One frame then runs, so the payout is already
    /// in the totals and the committed text when the caller asserts.
    /// </summary>
    static SystemWin Win(int stage)
    {
        var win = Host.WinPanel();
        win.crrStage = stage;
        win.gameObject.SetActive(true);
        Frame();
        return win;
    }

    [Fact]
    public void WinPaysTheStageRewardAndBackGoesToSelectMap()
    {
        // With stage 3 at its default BonusStage, a win pays 800 coins and 10 gems, shows "+ 800"
        // and all stars, and leaves BonusStage[3] at 0.
        var win = Win(3);
        Assert.Equal(800, GameManager.totalCoin);
        Assert.Equal(10, GameManager.totalGem);
        Assert.Equal(0, GameManager.BonusStage[3]);
        Assert.Equal("+ 800", win.textMeshBonusCoin.shown);
        Assert.All(win.StarsAll, s => Assert.True(s.activeSelf));
        win.gameObject.SendMessage("OnclickBack");
        Assert.Equal("SelectMap", Scene());
    }

    /// <summary>
    /// Each row gives stage, BonusStage value, VIP flag, expected coins and expected gems. For
    /// example, stage 29 pays 5000 coins and 30 gems with -1, but 1250 and 5 with 0. The VIP coin
    /// text shows only when VIP is set.
    /// </summary>
    [Theory]
    [InlineData(0, 0, false, 100, 0)]
    [InlineData(4, -1, false, 2000, 10)]
    [InlineData(29, -1, false, 5000, 30)]
    [InlineData(29, 0, false, 1250, 5)]
    [InlineData(0, -1, true, 600, 10)]
    public void RewardRules(int stage, int bonusStage, bool vip, int coins, int gems)
    {
        GameManager.BonusStage[stage] = bonusStage;
        GameManager.isVip = vip;
        var win = Win(stage);
        Assert.Equal(coins, GameManager.totalCoin);
        Assert.Equal(gems, GameManager.totalGem);
        Assert.Equal(vip, win.textMeshBonusCoinVip.gameObject.activeSelf);
    }

    [Fact]
    public void TutorialPointsAtTheWinPanelAndBackGoesToShop()
    {
        // With Tutorial at 1, the win spawns a Tutorial pointer linked to the panel and placed at
        // the back button's x. Back then leads to Shop instead of SelectMap.
        GameManager.Tutorial = 1;
        var win = Win(0);
        var pointer = Host.Find("Tutorial");
        Assert.Same(win.gameObject, pointer.GetComponent<Tutorial>().SystemWin);
        Assert.Equal(win.btnBack.position.x, pointer.transform.position.x);
        win.gameObject.SendMessage("OnclickBack");
        Assert.Equal("Shop", Scene());
    }

    [Fact]
    public void LoseButtonsLoadTheirScenesAndReplaySetsTheStage()
    {
        GameManager.stage = 3;
        // A new LosePanel with CrrStage 7 is added for each button. The final check only shows
        // that some button in the loop copied 7 into GameManager.stage, which started at 3.
        foreach (var (button, scene) in new[] { ("OnclickBack", "SelectMap"), ("OnclickMenu", "Shop"), ("OnclickReplay", "GamePlay") })
        {
            Host.Add<SystemLose>("LosePanel").CrrStage = 7;
            Host.Find("LosePanel").SendMessage(button);
            Assert.Equal(scene, Scene());
        }
        Assert.Equal(7, GameManager.stage);
    }

    [Fact]
    public void PauseButtonStopsTimeAndThePanelsButtonsWork()
    {
        Host.Audio();
        var ui = Host.Add<UIGamePlay>("UIGamePlay");
        ui._systemJoytick = Host.Make("Joystick");
        ui.pausePanel = Host.PausePanel();
        // Pause freezes time and hides the joystick. After 0.6 s the board is at full scale, and
        // the sound icon starts as "soundOn".
        ui.gameObject.SendMessage("OnclickPause");
        Assert.Equal(0, Time.timeScale);
        Assert.False(ui._systemJoytick.activeSelf);
        var pause = Host.Find("PausePanel").GetComponent<SystemPause>();
        Assert.Equal("soundOn", pause.soundIcon.spriteName);
        Engine.Run(0.6f);
        Assert.Equal(1, pause.board.transform.localScale.x, 3);
        // Toggling sound from on sets key_sound and the listener volume to 0 and switches the
        // button sprite. Continue restores time and the joystick and destroys the panel.
        pause.gameObject.SendMessage("SoundChange");
        Assert.Equal(0, GameManager.key_sound);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("sound_on", pause.buttonSound.spriteName);
        pause.gameObject.SendMessage("OnclickContinue");
        Assert.Equal(1, Time.timeScale);
        Assert.True(ui._systemJoytick.activeSelf);
        Assert.True(pause == null);
        // Back and Restart are each tried on a new copy of the pause panel with time frozen. Each
        // must change scene and set timeScale back to 1.
        foreach (var (button, scene) in new[] { ("OnclickBack", "SelectMap"), ("Restart", "GamePlay") })
        {
            Host.Audio();
            Time.timeScale = 0;
            Object.Instantiate(ui.pausePanel).SendMessage(button);
            Assert.Equal(scene, Scene());
            Assert.Equal(1, Time.timeScale);
        }
    }
}
