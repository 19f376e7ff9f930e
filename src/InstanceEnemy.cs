/*
 * Sets up one stage's enemy waves from GameManager.DataEnemy and counts kills. Start resets shared
 * state, then picks one of three modes from the stage index. Boss stages spawn a stream via
 * SpawnStream and bring the boss after 60 seconds or on AfterMonterHouseExplode. "DESTROY" stages
 * spawn a stream via SpawnStream with no kill target. Other stages spawn MaxEnemy[stage] enemies via
 * SpawnCounted and win once that many have died. Every spawn goes through SinhCon or SinhBoss,
 * which hook OnDeath to the enemy's EnemyKilled event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InstanceEnemy : MonoBehaviour {

    GameObject enemy;
    public GameObject Player;
    public UIGamePlay _UIGamePlay;
    Vector3 PosInstance;

    /// <summary>
    /// countEnemyOneStage counts the stage's ids below 12, the ones SinhCon may draw from.
    /// </summary>
    int countEnemyOneStage, enemyId;
    /// <summary>
    /// IDBoss keeps the last id of 12 or more in the stage row, or 0 when there is none.
    /// countEnemyInstance counts SinhCon calls, and countEnemyDie counts OnDeath calls.
    /// </summary>
    int IDBoss, countEnemyDie, countEnemyInstance, crrstage;
    /// <summary>
    /// Kill target per stage index 0–89 for counted stages, also capping how many spawns
    /// SpawnCounted makes.
    /// Stage 0 needs 20 kills, shown as 0/20 at start.
    /// </summary>
    int[] MaxEnemy = { 20, 28, 33, 36, 36, 39, 39, 42, 42, 45,
                        45, 48, 48, 52, 52, 52, 54, 54, 56, 56,
                        56, 59, 59, 59, 62, 64, 64, 68, 68, 70,
                        70, 73, 73, 76, 76, 79, 79, 82, 82, 86,
                        86, 88, 88, 92, 92, 92, 95, 95, 96, 98,
                        101, 105, 108, 110, 112, 115, 118, 124, 128, 130,
                        130, 132, 135, 136, 139, 139, 144, 149, 152, 155,
                        158, 163, 168, 172, 176, 176, 178, 180, 185, 189,
                        192, 199, 200, 202, 205, 210, 220, 230, 240, 250 };
    public tk2dTextMesh textMeshCount;
    /// <summary>
    /// isNormal selects the counted mode; win keeps WinStage from firing more than once; bossCame
    /// keeps SinhBoss from running a second time.
    /// </summary>
    bool isNormal,win,bossCame;

    void Start()
    {
        // These GameManager fields are static and outlive scene loads, so each stage starts by
        // clearing them.
        GameManager.isWin = false;
        GameManager.isLose = false;
        GameManager.Enemy.Clear();
        crrstage = GameManager.stage;
        // Zeroing per-type unit counts gives the summon cards their full caps again for this
        // stage.
        for (int i = 0; i < GameManager.numberUnitBattle.Length; i++) 
        {
            GameManager.numberUnitBattle[i] = 0;
        }
        for (int i = 0; i < GameManager.DataEnemy[crrstage].Length; i++)
        {
            if (GameManager.DataEnemy[crrstage][i] < 12)
            {
                countEnemyOneStage++;
            }
            else
            {
                IDBoss = GameManager.DataEnemy[crrstage][i];
            }
        }
        // Indices 14, 29, 44, 59, 74 and 89 are boss stages; the boss is scheduled 60 seconds out.
        if (crrstage == 14 || crrstage == 29 || crrstage == 44 || crrstage == 59 || crrstage == 74 || crrstage == 89)
        {
            Invoke("SinhBoss", 60);
            textMeshCount.text = "BOSS";
            textMeshCount.Commit();
            isNormal = false;
            SpawnStream();
        }
        else if (crrstage == 4 || crrstage == 9 || crrstage == 19 || crrstage == 24 || crrstage == 34 || crrstage == 39 || crrstage == 49 || crrstage == 54 || crrstage == 64 || crrstage == 69 ||
                 crrstage == 79 || crrstage == 84)
        {
            textMeshCount.text = "DESTROY";
            textMeshCount.Commit();
            isNormal = false;
            SpawnStream();
        }
        else
        {
            textMeshCount.text = countEnemyDie.ToString() + "/" + MaxEnemy[crrstage].ToString();
            textMeshCount.Commit();
            isNormal = true;
            SpawnCounted();
        }
    }

    void Update()
    {
        if (isNormal)
        {
            // In counted mode, the label and the win check run every frame; the other two modes
            // get no win from this class.
            textMeshCount.text = countEnemyDie.ToString() + "/" + MaxEnemy[crrstage].ToString();
            textMeshCount.Commit();
            if (countEnemyDie >= MaxEnemy[crrstage] && !win)
            {
                _UIGamePlay.WinStage();
                GameManager.isWin = true;
                win = true;
            }
        }       
    }

    public void AfterMonterHouseExplode()
    {
        // Cancelling the pending 60-second call, or skipping SinhBoss when it has already run,
        // keeps the boss from spawning a second time.
        CancelInvoke("SinhBoss");
        if (!bossCame) SinhBoss();
    }

    void SpawnCounted()
    {
        if (!GameManager.isWin && !GameManager.isLose)
        {
            // SpawnCounted reschedules itself every 1–1.6 s until SinhCon has been called
            // MaxEnemy[crrstage] times, and stops early on a win or loss.
            if (countEnemyInstance < MaxEnemy[crrstage])
            {
                SinhCon();
                Invoke("SpawnCounted", Random.Range(1f, 1.6f));
            }
            else
            {
                CancelInvoke("SpawnCounted");
            }
        }
        else
        {
            CancelInvoke("SpawnCounted");
        }
    }

    void SpawnStream()
    {
        if (!GameManager.isWin && !GameManager.isLose)
        {          
            SinhCon();
            // SpawnStream has no count limit: it keeps spawning every 1.5–3 s until the stage is won
            // or lost or SinhBoss cancels it.
            Invoke("SpawnStream", Random.Range(1.5f, 3f));            
        }
        else
        {
            CancelInvoke("SpawnStream");
        }
    }

    void SinhCon()
    {
        // Random.Range with ints excludes the upper bound, so the index covers only the first
        // countEnemyOneStage entries. The row is therefore expected to list its normal ids before
        // a boss id.
        int RandomEnemy = Random.Range(0, countEnemyOneStage);
        enemyId = GameManager.DataEnemy[GameManager.stage][RandomEnemy];
        // Each id 0–11 loads the prefab Enemy/<id> at a random x from player x + 3 to 30, on y
        // -1.8; with the player at x 5, that is 8 to 30.
        switch (enemyId)
        {
            case 0:
                enemy = Object.Instantiate(Resources.Load("Enemy/0") as GameObject, new Vector3(Random.Range(Player.transform.position.x + 3, 30), -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 1:
                enemy = Object.Instantiate(Resources.Load("Enemy/1") as GameObject, new Vector3(Random.Range(Player.transform.position.x + 3, 30), -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 2:
                enemy = Object.Instantiate(Resources.Load("Enemy/2") as GameObject, new Vector3(Random.Range(Player.transform.position.x + 3, 30), -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 3:
                enemy = Object.Instantiate(Resources.Load("Enemy/3") as GameObject, new Vector3(Random.Range(Player.transform.position.x + 3, 30), -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 4:
                enemy = Object.Instantiate(Resources.Load("Enemy/4") as GameObject, new Vector3(Random.Range(Player.transform.position.x + 3, 30), -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 5:
                enemy = Object.Instantiate(Resources.Load("Enemy/5") as GameObject, new Vector3(Random.Range(Player.transform.position.x + 3, 30), -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 6:
                enemy = Object.Instantiate(Resources.Load("Enemy/6") as GameObject, new Vector3(Random.Range(Player.transform.position.x + 3, 30), -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 7:
                enemy = Object.Instantiate(Resources.Load("Enemy/7") as GameObject, new Vector3(Random.Range(Player.transform.position.x + 3, 30), -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 8:
                enemy = Object.Instantiate(Resources.Load("Enemy/8") as GameObject, new Vector3(Random.Range(Player.transform.position.x + 3, 30), -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 9:
                enemy = Object.Instantiate(Resources.Load("Enemy/9") as GameObject, new Vector3(Random.Range(Player.transform.position.x + 3, 30), -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 10:
                enemy = Object.Instantiate(Resources.Load("Enemy/10") as GameObject, new Vector3(Random.Range(Player.transform.position.x + 3, 30), -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 11:
                enemy = Object.Instantiate(Resources.Load("Enemy/11") as GameObject, new Vector3(Random.Range(Player.transform.position.x + 3, 30), -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
        }
        // Counted after the switch, so an id outside 0–11 creates nothing but still uses up one of
        // SpawnCounted's spawns.
        countEnemyInstance++;
    }

    void SpawnWithBoss()
    {
        // Support enemies keep spawning alongside the boss every 2–3 s until a win or loss.
        if (!GameManager.isWin && !GameManager.isLose)
        {
            SinhCon();
            Invoke("SpawnWithBoss", Random.Range(2f, 3f));
        }
        else
        {
            CancelInvoke("SpawnWithBoss");
        }
    }

    void SinhBoss()
    {
        bossCame = true;
        // SpawnStream is cancelled so SpawnWithBoss's slower stream replaces it rather than both
        // running.
        CancelInvoke("SpawnStream");
        SpawnWithBoss();
        // The boss enters at x 28. An IDBoss outside 12–17, such as 0 on a stage with no boss id,
        // creates no boss, yet the support stream still starts.
        switch (IDBoss)
        {
            case 12:
                enemy = Object.Instantiate(Resources.Load("Enemy/12") as GameObject, new Vector3(28, -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 13:
                enemy = Object.Instantiate(Resources.Load("Enemy/13") as GameObject, new Vector3(28, -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 14:
                enemy = Object.Instantiate(Resources.Load("Enemy/14") as GameObject, new Vector3(28, -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 15:
                enemy = Object.Instantiate(Resources.Load("Enemy/15") as GameObject, new Vector3(28, -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 16:
                enemy = Object.Instantiate(Resources.Load("Enemy/16") as GameObject, new Vector3(28, -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
            case 17:
                enemy = Object.Instantiate(Resources.Load("Enemy/17") as GameObject, new Vector3(28, -1.8f, 0f), Quaternion.identity);
                enemy.gameObject.GetComponent<Enemy>().EnemyKilled += OnDeath;
                GameManager.Enemy.Add(enemy);
                break;
        }
    }

    /// <summary>
    /// Every kill, boss included, adds one to progressMision entries 11 through 15 and to
    /// countEnemyDie.
    /// </summary>
    public void OnDeath(object sender, System.EventArgs e)
    {
        for (int i = 11; i < 16; i++)
        {
            GameManager.progressMision[i]++;
        }
        countEnemyDie++;
    }
}
