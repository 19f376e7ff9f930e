// The host: plays the engine's part for the GamePlay scene. It builds the scene from the game's
// classes as the scene file would, puts the prefabs where the scripts load them, then passes on the
// events read from standard input, one a line, and prints what the screens show after each.
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

using static Host;

GameManager.stage = args.Length > 0 ? int.Parse(args[0]) : 0;
// Prefabs are registered before the load because Resources.Add takes each one out of the scene's
// object list, so the Clear inside LoadScene cannot destroy them.
var coin = Prefabs();
// The scene is built only through this hook, so a later LoadScene("GamePlay") from the game
// rebuilds it the same way, and any other name leaves an empty scene.
SceneManager.onLoad = name => { if (name == "GamePlay") BuildGamePlay(); };
SceneManager.LoadScene("GamePlay");
// One 0.02 s frame runs the Start of every object active after the build, so the first print
// already shows what each Start set.
Engine.Frame(0.02f);
Show();
string line;
// Reading stops at end of input. Blank lines are skipped with no echo, frame or print.
while ((line = Console.ReadLine()) != null)
{
    var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0) continue;
    Console.WriteLine("> " + line);
    // Find prefers the last active object of that name, so a clone opened later wins over an
    // earlier one.
    var target = word.Length > 1 ? Find(word[1]) : null;
    // For example, "wait 1.5" runs about 75 frames of 0.02 s. A "wait" whose second word is not a
    // number falls through every branch and prints "unknown".
    if (word[0] == "wait" && word.Length == 2 && float.TryParse(word[1], out var seconds))
        Engine.Run(seconds);
    else if (word[0] == "kill")
        foreach (var e in GameManager.Enemy.ToList()) e.GetComponent<Enemy>().Die();
    else if (word[0] == "coin")
    {
        // The coin is cloned one unit above the platform so that its Start and Updates run for a
        // tenth of a second (five frames) before the contact.
        var c = UnityEngine.Object.Instantiate(coin, Find("Platform").transform.position + new Vector3(0, 1, 0), Quaternion.identity);
        Engine.Run(0.1f);
        // Nothing here detects collisions, so the contact is sent by hand, with the platform's
        // Collider2D as the argument.
        c.SendMessage("OnTriggerEnter2D", Find("Platform").GetComponent<Collider2D>());
    }
    else if (word.Length > 1 && target == null && (word[0] == "tap" || word[0] == "show"))
        Console.WriteLine("no object " + word[1]);
    else if (word[0] == "show")
        target.SetActive(true);
    else if (word[0] == "tap" && word.Length == 3)
    {
        // tk2d only hands a tap to an object whose collider is on.
        if (target.GetComponent<Collider>() is Collider collider && !collider.enabled)
            Console.WriteLine(word[1] + " takes no tap now");
        else
            target.SendMessage(word[2], target.GetComponent<tk2dUIItem>());
    }
    else
    {
        // Echoes the line back.
        Console.WriteLine("unknown: " + line);
        // Skips the frame and the print, so the screens stay as they were.
        continue;
    }
    // Each handled command gets one 0.02 s frame, so the starts, invokes and coroutines due by
    // then run before Show prints.
    Engine.Frame(0.02f);
    Show();
}

// The engine's side that the program and the tests share: making objects and prefabs, and the scene.
public static class Host
{
    /// <summary>
    /// The object joins the scene active and with no behaviours yet, so turning it off here wakes
    /// or disables nothing. Components added later to an inactive object stay unwoken until it is
    /// shown.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The component is added after SetActive, so on an active object its Awake and OnEnable run
    /// inside AddComponent.
    /// </summary>
    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Resources.Add first takes the object and its children out of the scene, so SetActive(true)
    /// wakes nothing here. Clones copy activeSelf and therefore start active.
    /// </summary>
    public static GameObject Prefab(string path, GameObject go)
    {
        Resources.Add(path, go);
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// Active objects win; with none, the last inactive one of that name is returned, so "show" can
    /// open a closed panel. Gives null when no object has the name.
    /// </summary>
    public static GameObject Find(string name) =>
        Engine.objects.LastOrDefault(o => o.name == name && o.activeInHierarchy) ?? Engine.objects.LastOrDefault(o => o.name == name);

    // The prefabs under the paths that the scripts load; it returns the coin.
    public static GameObject Prefabs()
    {
        // Prefabs 0–17 match the ids in GameManager.DataEnemy. Show reads the id back from a
        // clone's name ("Enemy12" gives 12).
        for (int i = 0; i < 18; i++) Prefab("Enemy/" + i, Make("Enemy" + i, null, false)).AddComponent<Enemy>();
        for (int i = 0; i < 7; i++) Prefab("Unit/" + i, Make("Unit" + i, null, false));
        Prefab("Icon/icon", Make("Icon", null, false)).AddComponent<tk2dSprite>();
        Prefab("Tutorial", Make("Tutorial", null, false)).AddComponent<Tutorial>();
        var coin = Make("Coin", null, false);
        coin.AddComponent<CoinDrop>();
        return Prefab("Coin", coin);
    }

    // The GamePlay scene, as its scene file would lay it out.
    public static void BuildGamePlay()
    {
        var player = Player();
        Add<FollowPlayer>("Camera").Player = player.gameObject;
        var win = WinPanel();
        Add<SystemLose>("LosePanel", null, false).CrrStage = GameManager.stage;
        var ui = Add<UIGamePlay>("UIGamePlay");
        ui._systemJoytick = Make("Joystick");
        ui.systemWin = win;
        ui.pausePanel = PausePanel();
        Audio();
        var waves = Add<InstanceEnemy>("InstanceEnemy");
        waves.Player = player.gameObject;
        waves._UIGamePlay = ui;
        waves.textMeshCount = Add<tk2dTextMesh>("Counter", waves.gameObject);
        for (int i = 0; i < 4; i++) Card(i);
        ClipOverlay();
        BabyFly();
        var platform = Make("Platform");
        platform.tag = "Platform";
        platform.AddComponent<Collider2D>();
    }

    // The player at x 5, with the reward panel it shows.
    public static Player Player()
    {
        var player = Add<Player>("Player");
        player.gameObject.tag = "Player";
        player.transform.position = new Vector3(5, -1.8f, 0);
        var reward = Make("RewardPanel", null, false);
        reward.AddComponent<tk2dSprite>();
        // The panel is off, so QuestionVideoAds does not wake until ShowUI activates the panel.
        reward.AddComponent<QuestionVideoAds>().sprite = reward.GetComponent<tk2dSprite>();
        player.panelQuestion = reward;
        return player;
    }

    public static SystemWin WinPanel()
    {
        var panel = Make("WinPanel", null, false);
        var win = panel.AddComponent<SystemWin>();
        win.sts = 3;
        win.StarsAll = new[] { Make("Star1", panel), Make("Star2", panel), Make("Star3", panel) };
        win.textMeshBonusCoin = Add<tk2dTextMesh>("BonusCoin", panel);
        win.textMeshBonusGem = Add<tk2dTextMesh>("BonusGem", panel);
        // Starts inactive, so Show leaves it out unless something turns it on.
        win.textMeshBonusCoinVip = Add<tk2dTextMesh>("BonusCoinVip", panel, false);
        win.btnBack = Make("BtnBack", panel).transform;
        return win;
    }

    // The pause panel's prefab.
    public static GameObject PausePanel()
    {
        var panel = Make("PausePanel", null, false);
        var pause = panel.AddComponent<SystemPause>();
        pause.board = Make("Board", panel);
        pause.buttonSound = Add<tk2dSprite>("ButtonSound", panel);
        pause.soundIcon = Add<tk2dSprite>("SoundIcon", panel);
        panel.AddComponent<tk2dUIItem>();
        // Kept only as a prefab; UIGamePlay's pause button clones it.
        return Prefab("PausePanel", panel);
    }

    public static void Audio() => Make("Audio").AddComponent<AudioSource>().gameObject.AddComponent<AudioController>();

    // The summon card of a battle slot; its collider and texts are off until its Start.
    public static UnitCard Card(int slot)
    {
        var card = Make("Card" + slot, null, false);
        card.AddComponent<Collider>().enabled = false;
        var unitCard = card.AddComponent<UnitCard>();
        unitCard.typeOfCard = slot;
        unitCard.Layermask = Make("Layermask", card, false);
        unitCard.textMesh = Make("Text", card, false);
        unitCard.textMeshCount = Add<tk2dTextMesh>("Count", unitCard.textMesh);
        unitCard.textMeshMax = Add<tk2dTextMesh>("Max", unitCard.textMesh);
        unitCard.ClipUnit = Add<tk2dClippedSprite>("Clip", card);
        // The card is activated only after its fields are set, so UnitCard's Awake and OnEnable
        // already see its references.
        card.SetActive(true);
        return unitCard;
    }

    public static ClipSkill ClipOverlay()
    {
        var clip = Add<ClipSkill>("ClipOverlay", null, false);
        clip.ClipBlack = Add<tk2dClippedSprite>("ClipBlack", clip.gameObject);
        return clip;
    }

    // The gift carrier, left of the player.
    public static BabyFly BabyFly()
    {
        var baby = Make("BabyFly");
        baby.transform.position = new Vector3(0, 1, 0);
        baby.AddComponent<SkeletonAnimation>();
        return baby.AddComponent<BabyFly>();
    }

    /// <summary>
    /// Walks up the parent chain. It is true for the panel itself.
    /// </summary>
    static bool Under(GameObject go, GameObject panel) => go == panel || go.transform.parent != null && Under(go.transform.parent.gameObject, panel);

    public static void Show()
    {
        // With no Counter, the stage's counter text prints as empty.
        var counter = Find("Counter")?.GetComponent<tk2dTextMesh>();
        // Boss detection parses the digits after "Enemy" in each enemy's name and throws on a name
        // of another form. Units that are null or destroyed compare equal to null through Object's
        // == and are not counted.
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name} | stage {GameManager.stage} {counter?.shown} | coins {GameManager.totalCoin} gems {GameManager.totalGem} | enemies {GameManager.Enemy.Count}{(GameManager.Enemy.Any(e => int.Parse(e.name.Substring(5)) >= 12) ? " with boss" : "")} units {GameManager.AllUnit.Count(u => u != null)}");
        for (int i = 0; i < 4; i++)
        {
            var card = Find("Card" + i);
            if (card == null) continue;
            var unitCard = card.GetComponent<UnitCard>();
            // A card whose text child is off prints "empty". Otherwise it prints its count and max
            // texts, plus " locked" while its collider is off.
            Console.WriteLine("  Card" + i + ": " + (!unitCard.textMesh.activeSelf ? "empty" :
                unitCard.textMeshCount.shown + unitCard.textMeshMax.shown + (card.GetComponent<Collider>().enabled ? "" : " locked")));
        }
        // Lists only root objects with one of these names that are active in the hierarchy.
        foreach (var panel in Engine.objects.Where(o => o.activeInHierarchy && o.transform.parent == null &&
            new[] { "WinPanel", "LosePanel", "PausePanel", "RewardPanel", "ClipOverlay", "Tutorial" }.Contains(o.name)))
        {
            // Each active part under the panel, the panel included, shows its text, else its
            // clip's y to two decimals, else its sprite name. Parts with none of these are
            // dropped.
            var parts = Engine.objects.Where(o => o.activeInHierarchy && Under(o, panel)).Select(o =>
                o.GetComponent<tk2dTextMesh>()?.shown ?? o.GetComponent<tk2dClippedSprite>()?.ClipRect.y.ToString("0.00") ?? o.GetComponent<tk2dSprite>()?.spriteName);
            Console.WriteLine("  open " + panel.name + ": " + string.Join(", ", parts.Where(p => p != null)));
        }
    }
}
