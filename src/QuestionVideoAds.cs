/*
 * Each enable shows one of eight random drop icons and records the matching reward in GameManager.
 * The four sword icons set BonusGift 2 with FakeIdSword; the four gun icons set BonusGift 3 with
 * FakeIdGun.
 */
using UnityEngine;

public class QuestionVideoAds : MonoBehaviour {

    public tk2dSprite sprite;
    int random;
    string[] namesprite = { "drop_icon_sword3", "drop_icon_sword4", "drop_icon_sword5", "drop_icon_sword6",
                            "drop_icon_gun3", "drop_icon_gun4", "drop_icon_gun5", "drop_icon_gun6"
                            };
    void OnEnable()
    {
        random = Random.Range(0, 8);
        sprite.SetSprite(namesprite[random]);
        if (random < 4)
        {
            GameManager.BonusGift = 2;
        }
        else
        {
            GameManager.BonusGift = 3;
        }
        // The id set is the icon's index within its group plus 2; random 5 shows "drop_icon_gun4"
        // and sets FakeIdGun 3. The other group's id keeps its previous value.
        switch (random)
        {
            case 0:
                GameManager.FakeIdSword = 2;
                break;
            case 1:
                GameManager.FakeIdSword = 3;
                break;
            case 2:
                GameManager.FakeIdSword = 4;
                break;
            case 3:
                GameManager.FakeIdSword = 5;
                break;
            case 4:
                GameManager.FakeIdGun = 2;
                break;
            case 5:
                GameManager.FakeIdGun = 3;
                break;
            case 6:
                GameManager.FakeIdGun = 4;
                break;
            case 7:
                GameManager.FakeIdGun = 5;
                break;
        }
    }
}
