/*
 * Handles the lose screen's buttons, each loading a scene: SelectMap, Shop, or GamePlay again for
 * a replay.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class SystemLose : MonoBehaviour {

    public int CrrStage;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnclickBack()
    {
        SceneManager.LoadScene("SelectMap");
    }

    void OnclickReplay()
    {
        // GameManager.stage is set back to the public CrrStage before GamePlay loads, so the
        // replay uses that stage.
        GameManager.stage = CrrStage;
        SceneManager.LoadScene("GamePlay");
    }

    void OnclickMenu()
    {
        SceneManager.LoadScene("Shop");
    }
}
