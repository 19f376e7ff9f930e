using System;
using UnityEngine;
using Xunit;

public class FieldTests : HostTest
{
    [Fact]
    public void CardSpawnsUpToTheCapAndLocksForItsCooldown()
    {
        var card = Host.Card(1);
        // Slot 1 starts at a count of 4. One click is then expected to reach 6, the cap shown as
        // "/6", with two units in AllUnit. The click also switches the collider off and the
        // Layermask on.
        GameManager.numberUnitBattle[1] = 4;
        Frame();
        Assert.Equal("icon1", Host.Find("Icon").GetComponent<tk2dSprite>().spriteName);
        Assert.Equal("/6", card.textMeshMax.shown);
        card.gameObject.SendMessage("OnclickCard");
        Engine.Run(0.3f);
        Assert.Equal(6, GameManager.numberUnitBattle[1]);
        Assert.Equal(2, GameManager.AllUnit.Count);
        Assert.Equal("6", card.textMeshCount.shown);
        Assert.False(card.GetComponent<Collider>().enabled);
        Assert.True(card.Layermask.activeSelf);
        // At 16.8 s after the click the cooldown is over: the collider is back on and ClipUnit's y
        // has reached -1, checked to one decimal.
        Engine.Run(16.5f);
        Assert.True(card.GetComponent<Collider>().enabled);
        Assert.Equal(-1, card.ClipUnit.ClipRect.y, 1);
        // A click at the cap adds no unit and leaves the collider on, so the cap blocks it and not
        // a new cooldown.
        card.gameObject.SendMessage("OnclickCard");
        Engine.Run(0.3f);
        Assert.Equal(2, GameManager.AllUnit.Count);
        Assert.True(card.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void CardOnAnEmptySlotStaysOff()
    {
        // No count is set for slot 2, so after one frame the card is expected to be unclickable
        // with its count text hidden.
        var card = Host.Card(2);
        Frame();
        Assert.False(card.GetComponent<Collider>().enabled);
        Assert.False(card.textMesh.activeSelf);
    }

    [Fact]
    public void TutorialOnStageTwoGivesAFreeUnitAndFillsSlotThree()
    {
        // Tutorial 5 on stage 2 should give unit 2 one copy at level 1, put unit 2 into slot 3 and
        // move Tutorial on to 6, all on the card's first frame.
        GameManager.Tutorial = 5;
        GameManager.stage = 2;
        var card = Host.Card(3);
        Frame();
        Assert.Equal(1, GameManager.numberUnitBattle[2]);
        Assert.Equal(2, GameManager.unitListBattle[3]);
        Assert.Equal(1, GameManager.levelUnit[2]);
        Assert.Equal(6, GameManager.Tutorial);
        Assert.Equal("icon2", Host.Find("Icon").GetComponent<tk2dSprite>().spriteName);
    }

    [Fact]
    public void CameraFollowsClampedAndHoldsWhileShaking()
    {
        var camera = Host.Add<FollowPlayer>("Camera");
        camera.Player = Host.Make("Player");
        camera.offset = new Vector3(1, 0, 0);
        camera.Player.transform.position = new Vector3(10, 0, 0);
        Frame();
        // Expected values for an offset of 1: a player at x 10 gives a camera x of 7, and a player
        // at 40 gives 25. The camera's z stays at -10.
        Assert.Equal(7, camera.transform.position.x, 3);
        Assert.Equal(-10, camera.transform.position.z);
        camera.Player.transform.position = new Vector3(40, 0, 0);
        Frame();
        Assert.Equal(25, camera.transform.position.x, 3);
        // While shaking, the camera ignores the player's jump back to 10 and stays within 0.3 of
        // 25. At 0.5 s it follows again to 7.
        camera.ShakeCamera();
        camera.Player.transform.position = new Vector3(10, 0, 0);
        Engine.Run(0.2f);
        Assert.InRange(camera.transform.position.x, 24.7f, 25.3f);
        Engine.Run(0.3f);
        Assert.Equal(7, camera.transform.position.x, 3);
    }

    [Fact]
    public void CoinTouchingThePlatformFliesToThePlayerAndAddsTen()
    {
        Host.Player();
        var platform = Host.Make("Platform");
        platform.tag = "Platform";
        // The coin prefab is placed at y 1. The trigger is sent as a message with a Collider2D on
        // the platform tagged "Platform". Expected: no coins at 0.4 s, then 10 coins and the coin
        // destroyed by 0.6 s.
        var coin = UnityEngine.Object.Instantiate(Resources.Load("Coin") as GameObject, new Vector3(0, 1, 0), Quaternion.identity);
        Frame();
        coin.SendMessage("OnTriggerEnter2D", platform.AddComponent<Collider2D>());
        Engine.Run(0.4f);
        Assert.Equal(0, GameManager.totalCoin);
        Engine.Run(0.2f);
        Assert.Equal(10, GameManager.totalCoin);
        // Unity's overloaded == returns true for a destroyed object, which is what this checks.
        Assert.True(coin == null);
    }

    [Fact]
    public void GiftCarrierDropsPastThePlayerAndLeavesPast28()
    {
        var reward = Host.Player().panelQuestion;
        var baby = Host.BabyFly();
        // The reward panel is off at 4 s and on by 6.5 s, with BonusGift set. The carrier is
        // destroyed by 27.5 s.
        Engine.Run(4);
        Assert.False(reward.activeSelf);
        Engine.Run(2.5f);
        Assert.True(reward.activeSelf);
        Assert.NotEqual(0, GameManager.BonusGift);
        Engine.Run(21);
        Assert.True(baby == null);
    }

    [Fact]
    public void DropAfterAWinShowsNoReward()
    {
        var reward = Host.Player().panelQuestion;
        Host.BabyFly();
        // isWin is set before the drop, so the reward panel must stay off through 7 s.
        GameManager.isWin = true;
        Engine.Run(7);
        Assert.False(reward.activeSelf);
    }

    [Fact]
    public void ClipOverlayStepsDownThenSwitchesOff()
    {
        var clip = Host.ClipOverlay();
        // Activating the overlay applies a first step at once, giving y = -1/30. At 28.7 s it
        // reads -29/30 and is still active, and a second later it has switched itself off. These
        // numbers fit one 1/30 step per second.
        clip.gameObject.SetActive(true);
        Assert.Equal(-1f / 30, clip.ClipBlack.ClipRect.y, 3);
        Engine.Run(28.7f);
        Assert.True(clip.gameObject.activeSelf);
        Assert.Equal(-29f / 30, clip.ClipBlack.ClipRect.y, 3);
        Engine.Run(1);
        Assert.False(clip.gameObject.activeSelf);
    }

    [Fact]
    public void RewardDrawRecordsTheIconsReward()
    {
        var reward = Host.Player().panelQuestion;
        reward.SetActive(true);
        var icon = reward.GetComponent<tk2dSprite>().spriteName;
        // The level comes from the icon's last character. For example, a last character of '3'
        // gives '3' - '1' = 2. A sword icon expects BonusGift 2 and FakeIdSword 2; any other icon
        // is treated as a gun with BonusGift 3.
        var level = icon[icon.Length - 1] - '1';
        if (icon.Contains("sword"))
            Assert.Equal((2, level), (GameManager.BonusGift, GameManager.FakeIdSword));
        else
            Assert.Equal((3, level), (GameManager.BonusGift, GameManager.FakeIdGun));
    }
}
