/*
 * Fills in the win screen: it shows sts stars, works out coin and gem rewards for crrStage, adds
 * them to GameManager's totals, and reports GameManager.countEnemy to the leaderboard. A first
 * clear pays full rewards and marks the stage in BonusStage; later clears pay less.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using DG.Tweening;

public class SystemWin : MonoBehaviour
{
    public int sts;
    public GameObject[] StarsAll;
    public tk2dTextMesh textMeshBonusCoin, textMeshBonusGem, textMeshBonusCoinVip;
    public int crrStage;
    int _bnsCoin, _bnsGem, _bnsCoinVIP, HesoVip;
    public Transform btnBack;
    /// <summary>
    /// Base coin reward per stage index 0–89.
    /// </summary>
    int[] Bonus = { 400, 600, 700, 800, 1000, 1100, 1200, 1300, 1400, 1500, 1500, 1500, 1600, 1600, 2500, 1700, 1800, 1900, 2000, 2200,
                    2400, 2400, 2600, 2800, 3000, 3200, 3400, 3600, 3600, 5000, 3800, 4000, 4000, 4200, 4500, 4500, 4600, 4600, 4800, 5000,
                    5000, 5200, 5200, 5500, 8000, 5500, 5800, 5800, 6000, 6000, 6200, 6500, 6500, 6800, 7000, 7000, 7200, 7200, 7500, 12000,
                    7500, 7800, 7800, 8000, 8000, 8200, 8500, 8500, 8800, 9000, 9200, 9200, 9500, 9500, 18000, 10000, 10000, 10500, 10500, 11000,
                    11500, 12000, 12000, 12500, 13000, 13500, 14000, 14500, 15000, 30000 };

    void Start()
    {
        if (GameManager.Tutorial == 1)
        {
            GameObject tuto = Instantiate(Resources.Load("Tutorial"), btnBack.position, Quaternion.identity) as GameObject;
            tuto.GetComponent<Tutorial>().SystemWin = this.gameObject;
        }
        for (int i = 0; i < StarsAll.Length; i++)
        {
            if (i < sts)
            {
                StarsAll[i].SetActive(true);
                StarsAll[i].transform.DOScale(1f, 0.75f).SetEase(Ease.OutBack);
            }
            else
                StarsAll[i].SetActive(false);
        }        
        // BonusStage -1 marks a first clear; the increment to 0 sends later wins to the reduced
        // branch.
        if (GameManager.BonusStage[crrStage] == -1)
        {
            _bnsCoin = Bonus[crrStage];
            _bnsGem = 10;
            // These "DESTROY" stages pay double coins, on a first clear only.
            if (crrStage == 4 || crrStage == 9 || crrStage == 19 || crrStage == 24 || crrStage == 34 || crrStage == 39 || crrStage == 49 || crrStage == 54 || crrStage == 64 || crrStage == 69 ||
                 crrStage == 79 || crrStage == 84)
            {
                _bnsCoin = _bnsCoin * 2;
            }
            if (crrStage == 14 || crrStage == 29 || crrStage == 44 || crrStage == 59 || crrStage == 74 || crrStage == 89)
            {   
                // Boss gems grow by 10 per boss: stage 14 gives val 1 and 20 gems, and stage 29
                // gives val 2 and 30 gems.
                int val = (crrStage + 1) / 15;
                _bnsGem = 10 + (10 * val);
            }
            GameManager.BonusStage[crrStage]++;
        }
        else
        {
            // Repeats pay a quarter of the coins by integer division, so stage 0's 400 becomes
            // 100. Boss repeats pay (5+5*val)/3 gems, 5 on stage 29, and other repeats leave
            // _bnsGem at 0.
            _bnsCoin = Bonus[crrStage] / 4;
            if (crrStage == 14 || crrStage == 29 || crrStage == 44 || crrStage == 59 || crrStage == 74 || crrStage == 89)
            {   
                int val = ((crrStage + 1) / 15);                
                _bnsGem = (5 + (5 * val)) / 3;
            }
        }
        textMeshBonusCoin.text = "+ " + _bnsCoin.ToString();
        textMeshBonusCoin.Commit();
        textMeshBonusGem.text = "+ " + _bnsGem.ToString();
        textMeshBonusGem.Commit();
        GameManager.totalCoin += _bnsCoin;
        GameManager.totalGem += _bnsGem;
        if (GameManager.isVip)
        {
            textMeshBonusCoinVip.gameObject.SetActive(true);
            // VIP players get half the coin reward again, added to totalCoin and shown separately:
            // 400 adds 200.
            _bnsCoinVIP = _bnsCoin / 2;
            GameManager.totalCoin += _bnsCoinVIP;
            textMeshBonusCoinVip.text = "(+ " + _bnsCoinVIP + " )";            
            textMeshBonusCoinVip.Commit();   
        }
        Social.ReportScore(GameManager.countEnemy, InappController.leaderBoardID, (bool success) => { });
    }

    public void OnclickBack()
    {
        // While Tutorial is 1, Back leads to Shop instead of SelectMap.
        if (GameManager.Tutorial == 1)
        {
            SceneManager.LoadScene("Shop");
        }
        else
        {
            SceneManager.LoadScene("SelectMap");
        }       
    }

}
