/*
 * Moves the object right at 1.2 units per second toward the tagged Player and plays a one-shot
 * "drop" animation once it has passed the player's x. A Spine event handler then sets the dropped
 * state and calls Player.ShowUI unless the stage is already won or lost. After the drop, the
 * object keeps moving on a looping "stand1" animation and is destroyed past x 28.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class BabyFly : MonoBehaviour {

    SkeletonAnimation skeletonbaby;
    bool isdrop;
    GameObject _Player;

    bool isfly = true;

    // Use this for initialization
    void Start () {
        _Player = GameObject.FindGameObjectWithTag("Player");
        skeletonbaby = GetComponentInChildren<SkeletonAnimation>();
        skeletonbaby.state.Event += ActiveSkill;
    }

    void ActiveSkill(AnimationState state, int trackIndex, Spine.Event e)
    {
        if (state.ToString() == "drop")
        {
            isdrop = true;
            if (!GameManager.isLose && !GameManager.isWin)
            {
                _Player.GetComponent<Player>().ShowUI();
            }
        }
    }

    // Update is called once per frame
    void Update () 
    {
        // Before the drop, movement happens only while the object is at or left of the player;
        // once past, it halts and holds the drop animation.
        if (!isdrop)
        {
            if (transform.position.x <= _Player.transform.position.x)
            {
                isfly = true;
            }
            else
            {
                isfly = false;
            }
            
            if (isfly)
            {
                transform.Translate(Vector2.right * 1.2f * Time.deltaTime);
                // The AnimationName checks keep SetAnimation from restarting the clip every frame.
                if (skeletonbaby.AnimationName != "stand")
                {
                    skeletonbaby.state.SetAnimation(0, "stand", true);
                }
            }
            else
            {
                if (skeletonbaby.AnimationName != "drop")
                {
                    skeletonbaby.state.SetAnimation(0, "drop", false);
                }
            }
        }
        else
        {
            transform.Translate(Vector2.right * 1.2f * Time.deltaTime);
            if (skeletonbaby.AnimationName != "stand1")
            {
                skeletonbaby.state.SetAnimation(0, "stand1", true);
            }
        }
        if (transform.position.x > 28)
        {
            Destroy(gameObject);
        }
    }
}
