/*
 * Reveals a black clip overlay step by step: each enable resets it, then ClipRun shifts ClipRect.y
 * down by 1/30 each second for 29 steps before deactivating the object.
 */
using UnityEngine;

public class ClipSkill : MonoBehaviour {

    public tk2dClippedSprite ClipBlack;
    int countTime;

    void OnEnable()
    {
        ClipBlack.ClipRect = new Rect(0, 0, 1, 1);
        countTime = 0;
        ClipRun();
    }
    void ClipRun()
    {
        countTime++;
        if (countTime < 30)
        {
            ClipBlack.ClipRect = new Rect(0, ClipBlack.ClipRect.y - (1f / 30f), 1, 1);
            Invoke("ClipRun", 1);
        }
        else
        {            
            CancelInvoke("ClipRun");
            gameObject.SetActive(false);
        }
    }
}
