/*
 * Keeps the camera on the player horizontally, with x clamped to 0..25, y 0 and z -10. Following
 * pauses while ShakeCamera's tween runs, so Update does not overwrite the shake.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class FollowPlayer : MonoBehaviour
{
    public GameObject Player;
    public Vector3 offset;
    bool isShake;

    void Update()
    {
        if (Player != null && !GameManager.isLose && !isShake)
        {
            // Example: player x 10 and offset.x 1 give camera x 7.
            transform.position = new Vector3(Mathf.Clamp(Player.transform.position.x - offset.x - 2f, 0, 25), 0, -10);
        }
    }

    public void ShakeCamera()
    {
        isShake = true;
        transform.DOShakePosition(0.4f, 0.25f, 20, 40, false).SetEase(Ease.Linear).OnComplete(Finish);
    }

    void Finish()
    {
        isShake = false;
    }

}
