/*
 * The GamePlay screen's controls: the joystick, the win panel opened by WinStage, and the pause
 * button, which stops time and opens the pause panel that SystemPause closes again.
 */
using UnityEngine;

public class UIGamePlay : MonoBehaviour
{
    public GameObject _systemJoytick;
    public SystemWin systemWin;
    public GameObject pausePanel;

    public void WinStage()
    {
        _systemJoytick.SetActive(false);
        systemWin.crrStage = GameManager.stage;
        systemWin.gameObject.SetActive(true);
    }

    void OnclickPause()
    {
        Time.timeScale = 0;
        _systemJoytick.SetActive(false);
        GameObject pause = Instantiate(pausePanel);
        pause.GetComponent<SystemPause>().uiGamePlay = gameObject;
    }
}
