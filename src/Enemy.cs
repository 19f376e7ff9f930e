/*
 * An enemy on the field. The hits that kill it are outside this code: they call Die, which counts
 * the kill for the leaderboard, raises EnemyKilled once and removes the enemy.
 */
using System;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public event EventHandler EnemyKilled;
    bool dead;

    public void Die()
    {
        if (dead)
        {
            return;
        }
        dead = true;
        GameManager.countEnemy++;
        GameManager.Enemy.Remove(gameObject);
        if (EnemyKilled != null)
        {
            EnemyKilled(this, EventArgs.Empty);
        }
        Destroy(gameObject);
    }
}
