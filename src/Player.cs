/*
 * The player, tagged Player. ShowUI opens the reward question panel, whose QuestionVideoAds draws
 * the reward when it is enabled.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public GameObject panelQuestion;

    public void ShowUI()
    {
        panelQuestion.SetActive(true);
    }
}
