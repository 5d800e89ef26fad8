// Does Unity's part for the game's scripts: builds scene 0 (main menu) and scene 1 (battle) in code with the values
// the editor would set, calls Start, then for each command typed one a line OnMouseDown or a button's handler, and a frame.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    // Commands: click NAME (OnMouseDown), type TEXT (the dice field), press HANDLER (a button of the scene's UI object).
    public static void Run(TextReader input, TextWriter output)
    {
        // Read by Frame to decide on the tile map; load can change it in the middle of a press.
        int scene = 0;
        GameObject ui = null;
        bool quit = false;
        // Runs inside LoadScene after the old objects are cleared, including when a script loads a
        // scene from a handler. Start is sent only once the whole scene is built, so each Start
        // can find the other objects; inactive objects such as the hidden settings panel get none.
        Action<int> load = number =>
        {
            scene = number;
            output.WriteLine("scene " + number);
            ui = number == 0 ? MainMenu() : Battle();
            foreach (GameObject obj in Object.FindObjectsOfType<GameObject>())
            {
                obj.SendMessage("Start");
            }
        };
        // Set by Application.Quit; the loop then reads no further line and draws no frame.
        Action onQuit = () => quit = true;
        // Removed in finally; otherwise a later Run, as in the tests, would also call this run's
        // handlers and build each scene twice.
        SceneManager.sceneLoaded += load;
        Application.quitting += onQuit;
        try
        {
            SceneManager.LoadScene(0);
            string line;
            while (!quit && (line = input.ReadLine()) != null)
            {
                // Splits at the first space only, so "type 1 2" gives the argument "1 2"; an empty
                // line falls to default.
                string[] words = line.Trim().Split(' ', 2);
                string argument = words.Length > 1 ? words[1] : "";
                try
                {
                    switch (words[0])
                    {
                        // For an unknown or inactive name Find gives null, and the catch below
                        // prints the resulting NullReferenceException.
                        case "click": GameObject.Find(argument).SendMessage("OnMouseDown"); break;
                        case "type": GameObject.Find("numberOfDice").GetComponent<Text>().text = argument; break;
                        // ui is read at each press, so after a handler loads a scene the next
                        // press reaches the new scene's object.
                        case "press": ui.SendMessage(argument); break;
                        // continue skips the frame, so a wrong command prints only this line.
                        default: output.WriteLine("commands: click NAME, type TEXT, press HANDLER"); continue;
                    }
                }
                catch (Exception e)
                {
                    // The loop goes on and still draws a frame; the stub's SendMessage does not
                    // wrap a script's exception, so its own type is shown.
                    output.WriteLine(e.GetType().Name + ": " + e.Message);
                }
                if (!quit)
                {
                    Frame(scene, output);
                }
            }
        }
        finally
        {
            SceneManager.sceneLoaded -= load;
            Application.quitting -= onQuit;
        }
    }

    /// <summary>
    /// Sends Update to every active object and prints every active Text as "name: text" in creation
    /// order. In scene 1 it then prints a 5 by 5 tile map.
    /// </summary>
    static void Frame(int scene, TextWriter output)
    {
        foreach (GameObject obj in Object.FindObjectsOfType<GameObject>())
        {
            obj.SendMessage("Update");
        }
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            output.WriteLine(text.gameObject.name + ": " + text.text);
        }
        WorldObject[] objects = Object.FindObjectsOfType<WorldObject>();
        // The first row printed is z = 4; with the Hero on 0,0 and the Rock on 1,0, the last row
        // begins "HR".
        for (int z = 4; scene == 1 && z >= 0; z--)
        {
            string row = "";
            for (int x = 0; x < 5; x++)
            {
                GameObject tile = GameObject.Find(x + "," + z);
                WorldObject standing = objects.FirstOrDefault(o => o.Occupies == tile);
                TileCode code = tile.GetComponent<TileCode>();
                Material shown = tile.GetComponent<Renderer>().material;
                // An occupant's first letter wins; otherwise the material is compared by reference
                // with this tile's own MoveMat and RangeMat.
                row += standing != null ? standing.gameObject.name[0] : shown == code.MoveMat ? '+' : shown == code.RangeMat ? '*' : '.';
            }
            output.WriteLine(row);
        }
    }

    static GameObject MainMenu()
    {
        GameObject menu = new GameObject("MainMenu");
        GameObject settings = Label("SettingsPanel");
        settings.GetComponent<Text>().text = "Settings";
        // Starts inactive, so Find and Frame skip it until a handler activates it.
        settings.SetActive(false);
        menu.AddComponent<MainMenuUI>().SettingsPanel = settings;
        return menu;
    }

    static GameObject Battle()
    {
        GameObject ui = new GameObject("UI");
        GeneralUI general = ui.AddComponent<GeneralUI>();
        general.UIStatText = Label("UIStatText");
        general.TargetStatText = Label("TargetStatText");
        general.AttackUI = Label("AttackUI");
        general.DefenseUI = Label("DefenseUI");
        general.numberOfDice = Label("numberOfDice");

        // Blank placeholder colours for the tiles' materials.
        for (int x = 0; x < 5; x++)
        {
            for (int z = 0; z < 5; z++)
            {
                GameObject tile = new GameObject(x + "," + z) { tag = "Tile" };
                tile.transform.position = new Vector3(x, 0, z);
                tile.AddComponent<Renderer>().material = new Material(new Color(1, 1, 1, 1));
                TileCode code = tile.AddComponent<TileCode>();
                code.UIControl = ui;
                code.MoveMat = new Material(new Color(0, 1, 0, 1));
                code.RangeMat = new Material(new Color(1, 0, 0, 1));
            }
        }

        // The pieces come after the tiles, because Place looks its tile up by name.
        ui.AddComponent<CharacterCreationScript>().CreatedCharacter = Fighter(Place<Character>("Hero", "Player", "0,0", ui), 2, "Sword", false).gameObject;
        Fighter(Place<Character>("Archer", "Player", "0,4", ui), 2, "Bow", true);
        Fighter(Place<Enemy>("Ghoul", "Enemy", "4,4", ui), 1, "Claws", false).Explodes = true;
        Place<WorldObject>("Rock", "Terrain", "1,0", ui).MaxHealth = 12;
        return ui;
    }

    static GameObject Label(string name)
    {
        GameObject label = new GameObject(name);
        label.AddComponent<Text>();
        return label;
    }

    /// <summary>
    /// Puts the object one unit above the named tile: tile 1,0 at (1,0,0) gives (1,1,0). An unknown
    /// tile name leaves Occupies null and throws on the position line.
    /// </summary>
    static T Place<T>(string name, string tag, string tile, GameObject ui) where T : WorldObject, new()
    {
        GameObject obj = new GameObject(name) { tag = tag };
        T placed = obj.AddComponent<T>();
        placed.ObjName = name;
        placed.UIControl = ui;
        placed.Occupies = GameObject.Find(tile);
        placed.Destructable = true;
        obj.transform.position = placed.Occupies.transform.position + Vector3.up;
        return placed;
    }

    /// <summary>
    /// Every fighter gets the same stats except velocity, weapon and whether it is ranged.
    /// </summary>
    static Character Fighter(Character character, int velocity, string weapon, bool ranged)
    {
        character.Vitality = 2;
        character.Valour = 2;
        character.Velocity = velocity;
        character.WeaponSkill = 2;
        character.DodgeSkill = 1;
        character.WepName = weapon;
        character.NumberOfDamDice = 1;
        character.WepDamDiceMax = 6;
        character.WepDamBonus = 1;
        character.WepIsRanged = ranged;
        character.AffectedBySanity = true;
        return character;
    }
}
