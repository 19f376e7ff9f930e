/*
 * The store and leaderboard ids. No billing runs here, so nothing is bought and isVip stays false.
 */
using UnityEngine;

public class InappController : MonoBehaviour
{
    public static string leaderBoardID = "leaderboard_enemy_killed";
}
