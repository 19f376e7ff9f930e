/*
 * Runs the pause panel: it pops the board in and keeps the sound sprites in step with
 * GameManager.key_sound. Continue restores Time.timeScale to 1, re-enables the joystick and
 * destroys the panel. Restart and Back also restore Time.timeScale to 1, then reload GamePlay or
 * go to SelectMap.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class SystemPause : MonoBehaviour {

    public GameObject uiGamePlay,board;
    GameObject joytick;
    public tk2dSprite buttonSound;
    public tk2dSprite soundIcon;

    // Use this for initialization
    void Start () {
        joytick = uiGamePlay.GetComponent<UIGamePlay>()._systemJoytick;
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // SetUpdate(true) makes the tween ignore Time.timeScale, so the pop-in plays even while
        // time is stopped.
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear).SetUpdate(true);
    }

    void OnEnable()
    {
        // key_sound 1 means sound is on, shown by the soundOn icon; the button then carries the
        // sound_off sprite.
        if (GameManager.key_sound == 1)
        {
            buttonSound.SetSprite("sound_off");
            soundIcon.SetSprite("soundOn");
        }
        else
        {
            buttonSound.SetSprite("sound_on");
            soundIcon.SetSprite("soundOff");
        }
    }

    void OnclickContinue()
    {
        AudioController.Instance.SoundbuttonAll();
        joytick.SetActive(true);
        Time.timeScale = 1;        
        Destroy(this.gameObject);
    }

    public void SoundChange(tk2dUIItem button)
    {
        // Toggles key_sound between 1 and 0, muting or restoring all audio through
        // AudioListener.volume.
        if (GameManager.key_sound == 1)
        {
            buttonSound.SetSprite("sound_on");
            soundIcon.SetSprite("soundOff");
            AudioListener.volume = 0;
            GameManager.key_sound = 0;
        }
        else
        {
            buttonSound.SetSprite("sound_off");
            soundIcon.SetSprite("soundOn");
            AudioListener.volume = 1;
            GameManager.key_sound = 1;
        }        
    }

    public void Restart()
    {
        AudioController.Instance.SoundbuttonAll();
        Time.timeScale = 1;
        SceneManager.LoadScene("GamePlay");
    }

    void OnclickBack()
    {
        AudioController.Instance.SoundbuttonAll();
        Time.timeScale = 1;
        SceneManager.LoadScene("SelectMap");
    }
}
