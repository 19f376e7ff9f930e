/*
 * Spins a coin around Y in an endless yoyo loop. Once it touches an object tagged Platform, it
 * tweens over 0.5 s to where the Player stood at that moment, then adds 10 to totalCoin and
 * destroys itself.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class CoinDrop : MonoBehaviour
{
    GameObject _Player;

    // Use this for initialization
    void Start()
    {
        _Player = GameObject.FindGameObjectWithTag("Player");
        transform.DORotate(new Vector3(0, 360, 0), 3, RotateMode.FastBeyond360).SetSpeedBased().SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.tag == "Platform")
        {
            transform.DOMove(_Player.transform.position, 0.5f).SetEase(Ease.Linear).OnComplete(DestroyObj);
        }
    }

    void DestroyObj()
    {
        GameManager.totalCoin +=10;
        Destroy(gameObject);
    }
}
