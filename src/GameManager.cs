/*
 * The game's shared state. The fields are static, so they outlive scene loads; each starts at the
 * value of a new player's first game.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static bool isWin, isLose, isVip;
    public static int stage, totalCoin, totalGem, Tutorial, countEnemy, BonusGift, FakeIdSword, FakeIdGun;
    public static int key_sound = 1;
    public static List<GameObject> Enemy = new List<GameObject>();
    public static List<GameObject> AllUnit = new List<GameObject>();
    /// <summary>
    /// Per unit type 0–6: units on the field, the cap, and the level (0 = not owned).
    /// </summary>
    public static int[] numberUnitBattle = new int[7];
    public static int[] numberMaxUnit = { 2, 6, 2, 4, 2, 2, 1 };
    public static int[] levelUnit = { 1, 1, 0, 0, 0, 0, 0 };
    /// <summary>
    /// The unit type in each of the four battle slots, -1 for an empty slot.
    /// </summary>
    public static int[] unitListBattle = { 0, 1, -1, -1 };
    /// <summary>
    /// Per stage, -1 until its first clear.
    /// </summary>
    public static int[] BonusStage = Enumerable.Repeat(-1, 90).ToArray();
    public static int[] progressMision = new int[16];
    /// <summary>
    /// Enemy ids per stage 0–89: normal ids 0–11 first, then the boss id 12–17 on a boss stage.
    /// </summary>
    public static int[][] DataEnemy = {
        new int[] { 0, 1 }, new int[] { 0, 1 }, new int[] { 0, 1 }, new int[] { 0, 1 }, new int[] { 0, 1 },
        new int[] { 0, 1 }, new int[] { 0, 1 }, new int[] { 0, 1 }, new int[] { 0, 1, 2 }, new int[] { 0, 1, 2 },
        new int[] { 0, 1, 2 }, new int[] { 0, 1, 2 }, new int[] { 0, 1, 2 }, new int[] { 0, 1, 2 }, new int[] { 0, 1, 2, 12 },
        new int[] { 0, 1, 2 }, new int[] { 1, 2, 3 }, new int[] { 1, 2, 3 }, new int[] { 1, 2, 3 }, new int[] { 1, 2, 3 },
        new int[] { 1, 2, 3 }, new int[] { 1, 2, 3 }, new int[] { 1, 2, 3 }, new int[] { 1, 2, 3 }, new int[] { 2, 3, 4 },
        new int[] { 2, 3, 4 }, new int[] { 2, 3, 4 }, new int[] { 2, 3, 4 }, new int[] { 2, 3, 4 }, new int[] { 2, 3, 4, 13 },
        new int[] { 2, 3, 4 }, new int[] { 2, 3, 4 }, new int[] { 3, 4, 5 }, new int[] { 3, 4, 5 }, new int[] { 3, 4, 5 },
        new int[] { 3, 4, 5 }, new int[] { 3, 4, 5 }, new int[] { 3, 4, 5 }, new int[] { 3, 4, 5 }, new int[] { 3, 4, 5 },
        new int[] { 4, 5, 6 }, new int[] { 4, 5, 6 }, new int[] { 4, 5, 6 }, new int[] { 4, 5, 6 }, new int[] { 4, 5, 6, 14 },
        new int[] { 4, 5, 6 }, new int[] { 4, 5, 6 }, new int[] { 4, 5, 6 }, new int[] { 5, 6, 7 }, new int[] { 5, 6, 7 },
        new int[] { 5, 6, 7 }, new int[] { 5, 6, 7 }, new int[] { 5, 6, 7 }, new int[] { 5, 6, 7 }, new int[] { 5, 6, 7 },
        new int[] { 5, 6, 7 }, new int[] { 6, 7, 8 }, new int[] { 6, 7, 8 }, new int[] { 6, 7, 8 }, new int[] { 6, 7, 8, 15 },
        new int[] { 6, 7, 8 }, new int[] { 6, 7, 8 }, new int[] { 6, 7, 8 }, new int[] { 6, 7, 8 }, new int[] { 7, 8, 9 },
        new int[] { 7, 8, 9 }, new int[] { 7, 8, 9 }, new int[] { 7, 8, 9 }, new int[] { 7, 8, 9 }, new int[] { 7, 8, 9 },
        new int[] { 7, 8, 9 }, new int[] { 7, 8, 9 }, new int[] { 8, 9, 10 }, new int[] { 8, 9, 10 }, new int[] { 8, 9, 10, 16 },
        new int[] { 8, 9, 10 }, new int[] { 8, 9, 10 }, new int[] { 8, 9, 10 }, new int[] { 8, 9, 10 }, new int[] { 8, 9, 10 },
        new int[] { 9, 10, 11 }, new int[] { 9, 10, 11 }, new int[] { 9, 10, 11 }, new int[] { 9, 10, 11 }, new int[] { 9, 10, 11 },
        new int[] { 9, 10, 11 }, new int[] { 9, 10, 11 }, new int[] { 9, 10, 11 }, new int[] { 10, 11 }, new int[] { 10, 11, 17 },
    };
}
