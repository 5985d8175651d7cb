// The engine's part for the game: it lays out the scenes "Menu" and "Main" as the editor would,
// runs the frame loop on typed commands and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Field names of UIAndMenuScript that BuildMain creates as inactive objects; every other
    /// GameObject field of that script starts active.
    /// </summary>
    static readonly string[] hiddenAtStart = { "SkillTrees", "SkillTreePanelBase", "SkillTreePanelPrey", "SkillTreePanelPredator", "Eyes", "Nerves", "Brain", "Tentacles", "EyeUpgrade1", "NervesFilter", "BrainFilter", "NervesButton", "BrainButton", "TentaclesButton" };

    public static void Main()
    {
        Start("Menu");
        Console.WriteLine(Show());
        string line;
        // A script's quit during the last command ends the loop before another line is read, and
        // so does the end of input.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Do(line);
            Console.WriteLine(Show());
        }
    }

    public static void Start(string scene)
    {
        // The invariant culture makes float.Parse, int.Parse and Convert.ChangeType in Do read a
        // dot as the decimal point, and makes Show print one, on any machine locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The quit flag is static, so a quit left over from an earlier run would otherwise end a
        // new one at once.
        Application.quitRequested = false;
        Engine.Register("Menu", BuildMenu);
        Engine.Register("Main", BuildMain);
        // LoadScene only records the name, and EndFrame then clears the objects and runs that
        // scene's builder. Without it the first screen would be printed with no scene at all.
        SceneManager.LoadScene(scene);
        Engine.EndFrame();
    }

    /// <summary>
    /// mouse X Y, key NAME, click METHOD, set OBJECT.FIELD VALUE, run N.
    /// </summary>
    public static void Do(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.FirstOrDefault())
        {
            case "mouse":
                // These are screen pixels, not world units: the middle of the 1920x1080 screen
                // maps to the camera's own x and y.
                Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
                break;
            case "key":
                // The key stays held until the end of the first frame of the next run, which
                // clears it.
                Input.held.Add(word[1]);
                break;
            case "click":
                // Every object is searched in scene order, active or not, but only through its
                // first MonoBehaviour. The first one with a public method of that name is used,
                // and none found throws. The method is invoked with no arguments.
                MonoBehaviour script = Engine.objects.Select(o => o.GetComponent<MonoBehaviour>()).First(s => s?.GetType().GetMethod(word[1]) != null);
                script.GetType().GetMethod(word[1]).Invoke(script, null);
                // A Destroy or LoadScene made by the clicked method takes effect at once, so a
                // scene it loads is already built when the screen is printed.
                Engine.EndFrame();
                break;
            case "set":
                string[] path = word[1].Split('.');
                // Find sees only active objects, and the value goes to a public field of the first
                // MonoBehaviour. For example, set Player.FoodEaten 5 converts the text 5 to the
                // field's type and stores it.
                MonoBehaviour target = GameObject.Find(path[0]).GetComponent<MonoBehaviour>();
                FieldInfo field = target.GetType().GetField(path[1]);
                field.SetValue(target, Convert.ChangeType(word[2], field.FieldType));
                break;
            case "run":
                // The count is parsed again on each pass, and a quit inside a frame stops the run
                // early.
                for (int i = 0; i < int.Parse(word[1]) && !Application.quitRequested; i++)
                {
                    Engine.Frame();
                    Input.held.Clear();
                }
                break;
        }
    }

    /// <summary>
    /// The screen as text.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine($"scene {Engine.scene}, screen {Screen.width}x{Screen.height} {(Screen.fullScreen ? "full screen" : "windowed")}");
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            screen.AppendLine($"player at {player.transform.position} facing {player.transform.up}, colour {player.GetComponent<SpriteRenderer>().color}");
        }
        foreach (Text text in Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Text>()).Where(t => t != null))
        {
            screen.AppendLine($"{text.gameObject.name}: {text.text}");
        }
        // Spawned copies carry (Clone) in their names, so they are left out here and counted per
        // tag below instead.
        screen.AppendLine("shown: " + string.Join(", ", Engine.objects.Where(o => o.activeSelf && !o.name.EndsWith("(Clone)")).Select(o => o.name)));
        foreach (IGrouping<string, GameObject> kind in Engine.objects.Where(o => o.activeSelf && o.name.EndsWith("(Clone)")).GroupBy(o => o.tag))
        {
            GameObject nearest = kind.OrderBy(o => Vector2.Distance(o.transform.position, player.transform.position)).First();
            screen.AppendLine($"{kind.Key}: {kind.Count()} active, nearest at {nearest.transform.position}");
        }
        return screen.ToString();
    }

    static void BuildMenu()
    {
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        menu.credits = new GameObject("Credits");
        menu.credits.SetActive(false);
    }

    static void BuildMain()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Collider2D>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerController>().playerHealth = 1;
        camera.AddComponent<CameraController>().player = player;

        UIAndMenuScript ui = new GameObject("EventSystem").AddComponent<UIAndMenuScript>();
        ui.Player = player;
        ui.PlayerSpeed = 1;
        // Each public GameObject field of UIAndMenuScript except Player gets a fresh object named
        // after the field, and each Text field gets an object with a Text. Show and the tests then
        // reach them by field name.
        FieldInfo[] fields = typeof(UIAndMenuScript).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        foreach (FieldInfo field in fields.Where(f => f.FieldType == typeof(GameObject) && f.Name != "Player"))
        {
            GameObject shown = new GameObject(field.Name);
            shown.SetActive(!hiddenAtStart.Contains(field.Name));
            field.SetValue(ui, shown);
        }
        foreach (FieldInfo field in fields.Where(f => f.FieldType == typeof(Text)))
        {
            field.SetValue(ui, new GameObject(field.Name).AddComponent<Text>());
        }

        EnemyController enemies = new GameObject("EnemyController").AddComponent<EnemyController>();
        enemies.mainCamera = camera.GetComponent<Camera>();
        enemies.enemy1 = Prefab("Enemy_1");
        enemies.enemy2 = Prefab("Enemy_2");
        enemies.enemy3 = Prefab("Enemy_3");
        FoodController food = new GameObject("FoodController").AddComponent<FoodController>();
        food.mainCamera = enemies.mainCamera;
        food.foodMeat = Prefab("Meat");
        food.foodVeg = Prefab("Veg");
        food.bacteria1 = Prefab("Bacteria");
    }

    /// <summary>
    /// A prefab tagged and named as its kind; it stays out of the running scene.
    /// </summary>
    static GameObject Prefab(string kind)
    {
        GameObject prefab = new GameObject(kind) { tag = kind };
        // The constructor adds every new object to the scene. Taking the prefab out keeps it out
        // of frames, Find, triggers and Show, while Instantiate still copies its components.
        Engine.objects.Remove(prefab);
        prefab.AddComponent<Collider2D>();
        // Enemies get a Rigidbody2D, so their overlaps with food and other colliders are checked
        // too, and not only those with the player.
        if (kind.StartsWith("Enemy"))
        {
            prefab.AddComponent<Rigidbody2D>();
            prefab.AddComponent<enemyAI>();
        }
        return prefab;
    }
}
