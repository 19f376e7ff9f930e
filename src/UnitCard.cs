/*
 * Drives one summon card bound to a slot of GameManager.unitListBattle. Start shows the slot's
 * unit icon and cap, and Update keeps the on-field count current. A click spawns units of that
 * type through InstanceUnit, while CooldownBox locks the card. The per-type arrays are indexed by
 * the unit type held in the slot, not by the slot number. During one tutorial step, Start also
 * places a free type-2 unit and may put type 2 into slot 3.
 */
using UnityEngine;
using System.Collections;

public class UnitCard : MonoBehaviour
{
    /// <summary>
    /// Slot index into GameManager.unitListBattle; a slot holding -1 is empty and leaves the card's
    /// collider and text off.
    /// </summary>
    public int typeOfCard;
    int count;
    int[] maxCanOut = { 1, 3, 1, 2, 1, 1, 1 };
    string[] nameIcon = { "icon0", "icon1", "icon2", "icon3", "icon4", "icon5", "icon6" };
    float[] timeCooldown = { 10, 15, 15, 15, 20, 25, 30 };
    public GameObject Layermask;
    public GameObject textMesh;
    public tk2dClippedSprite ClipUnit;
    public tk2dTextMesh textMeshMax;
    public tk2dTextMesh textMeshCount;

    void Start()
    {
        // Tutorial is bumped past 5 at the end of this block, so the Start of any later card skips
        // it.
        if (GameManager.Tutorial == 5 && GameManager.stage == 2)
        {
            GameObject unit = Instantiate(Resources.Load("Unit/2"), new Vector3(-5, -1.8f, 0), Quaternion.identity) as GameObject;
            GameManager.AllUnit.Add(unit);
            GameManager.numberUnitBattle[2]++;
            for (int i = 0; i < 4; i++)
            {
                if (GameManager.unitListBattle[i] != -1)
                {
                    count++;
                }
            }
            // Type 2 goes into slot 3 when fewer than four slots are filled and type 2 is not
            // already listed, and its level is raised from 0 to 1.
            if (count < 4)
            {
                bool checkType = false;
                for (int j = 0; j < GameManager.unitListBattle.Length; j++)
                {
                    if (GameManager.unitListBattle[j] == 2)
                    {
                        checkType = true;
                        break;
                    }
                }
                if (!checkType)
                {
                    if (GameManager.levelUnit[2] == 0) {
                        GameManager.levelUnit[2] = 1;
                    }
                    GameManager.unitListBattle[3] = 2;
                }                  
            }
            GameManager.Tutorial +=1;            
        }
        if (GameManager.unitListBattle[typeOfCard] != -1)
        {
            GameObject ic = Instantiate(Resources.Load("Icon/icon")) as GameObject;
            ic.transform.parent = transform;
            ic.transform.localPosition = Vector3.zero;
            ic.GetComponent<tk2dSprite>().SetSprite(nameIcon[GameManager.unitListBattle[typeOfCard]]);
            this.GetComponent<Collider>().enabled = true;
            textMesh.SetActive(true);
            textMeshMax.text = "/" + GameManager.numberMaxUnit[GameManager.unitListBattle[typeOfCard]].ToString();
            textMeshMax.Commit();
        }
    }

    void Update()
    {
        if (GameManager.unitListBattle[typeOfCard] != -1)
        {
            textMeshCount.text = GameManager.numberUnitBattle[GameManager.unitListBattle[typeOfCard]].ToString();
            textMeshCount.Commit();
        }
    }

    public void OnclickCard()
    {
        StartCoroutine(InstanceUnit());
    }

    IEnumerator InstanceUnit()
    {
        // The cooldown starts only if at least one more unit fits under the cap. At the cap, a
        // click spawns nothing and leaves the card clickable.
        if (GameManager.numberUnitBattle[GameManager.unitListBattle[typeOfCard]] < GameManager.numberMaxUnit[GameManager.unitListBattle[typeOfCard]])
        {
            StartCoroutine(CooldownBox(timeCooldown[GameManager.unitListBattle[typeOfCard]]));
        }
        // Each pass rechecks the cap, so with room for two, a type-1 click (three passes) spawns
        // two and the third pass only waits 0.1 s.
        for (int i = 0; i < maxCanOut[GameManager.unitListBattle[typeOfCard]]; i++)
        {
            if (GameManager.numberUnitBattle[GameManager.unitListBattle[typeOfCard]] < GameManager.numberMaxUnit[GameManager.unitListBattle[typeOfCard]])
            {
                GameObject unit = Instantiate(Resources.Load("Unit/" + GameManager.unitListBattle[typeOfCard]), new Vector3(-5, -1.8f, 0), Quaternion.identity) as GameObject;
                GameManager.AllUnit.Add(unit);
                GameManager.numberUnitBattle[GameManager.unitListBattle[typeOfCard]]++;
            }            
            yield return new WaitForSeconds(0.1f);            
        }
    }

    IEnumerator CooldownBox(float _time)
    {
        float t = 0;
        this.GetComponent<Collider>().enabled = false;
        Layermask.SetActive(true);
        // One hundred steps of _time/100 slide the clip's y from 0 to about -1; a 10 s cooldown
        // moves 0.01 every 0.1 s. The collider stays off until the loop ends, blocking further
        // clicks.
        while (t < _time)
        {
            yield return new WaitForSeconds(_time / 100f);
            t += _time / 100f;
            ClipUnit.ClipRect = new Rect(0, -t / _time, 1, 1);
        }
        Layermask.SetActive(false);
        this.GetComponent<Collider>().enabled = true;
    }

}
