// The engine's part: builds each scene of the game as Unity's scene file would, with the components
// and tags that the scripts look up, the public fields wired, and blank placeholders for art, sound
// and animators. Prefabs are kept out of the scene; only their copies play.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static Players Players; // scene 1, the game
    public static PlatformCreator Tower;
    public static Store Store; // scene 2, the store
    public static settings Settings; // scene 0, the menu
    public static ScoreBoard ScoreBoard;

    public static void Build(int scene)
    {
        // Only the built scene's fields are set afterwards, so in the menu or the store Players
        // stays null and Host.Step skips its contact checks.
        Players = null; Tower = null; Store = null; Settings = null; ScoreBoard = null;
        // Any index other than 0 or 1 builds the store, whether it is 2 or -1.
        if (scene == 0) Menu();
        else if (scene == 1) Game();
        else Shop();
    }

    static void Game()
    {
        Tower = new GameObject("Tower").AddComponent<PlatformCreator>();
        // This must run before the platforms are made: it gives the tower its ColoredMat, which
        // Platform hands to every piece's renderer. Fill skips arrays, so the lists set below are
        // not touched.
        Fill(Tower);
        Tower.Platforms = Many(5, Platform);
        // A finish prefab has just one piece, index 0, tagged "Finish", so Host.Facing always
        // picks that piece when the rocket reaches it.
        Tower.FinishPlatform = Many(5, type =>
        {
            var finish = new GameObject("Finish " + type);
            Piece(finish, 0, "Finish");
            return Prefab(finish);
        });
        Tower.SkyBoxMaterial = Many(6, i => new Material { name = "Skybox " + i });
        Tower.Planets = Many(6, i => Prefab(new GameObject("Planet " + i)));

        var rocket = new GameObject("Rocket") { tag = "Player" };
        rocket.transform.position = new Vector3(0, 3, -2);
        rocket.AddComponent<AudioSource>();
        rocket.AddComponent<BoxCollider>();
        Players = rocket.AddComponent<Players>();
        Players.Player = Many(15, i => Prefab(new GameObject("Character " + i)));
        Players.PlayerTransform = new GameObject("PlayerTransform");
        Players.PlayerTransform.transform.parent = rocket.transform;
        Players.LevelText = Many(2, i => Blank<Text>("LevelText " + i));
        Players.Stars = Many(3, i => new GameObject("Star " + i));
        Players.AS2 = Many(2, i => Blank<AudioSource>("AS2 " + i));
        // This is the same Material object as the tower's, not a copy.
        Players.ColoredMaterial = Tower.ColoredMat;
        // Fill runs after the lists and PlayerTransform are set, because it only fills fields that
        // are still null.
        Fill(Players);
        // Fill gave this field a new object holding a component of the field's type, and this adds
        // a Button to that object.
        Players.ResetLevelButton.gameObject.AddComponent<Button>();
        Players.VideoResetButton.gameObject.AddComponent<Button>();
    }

    // A PLATFORM: 8 PIECES AROUND ITS CENTRE, THE FIRST 1 TO 3 OF THEM ENEMIES
    static GameObject Platform(int type)
    {
        var platform = new GameObject("Platform " + type);
        GameObject particle = Prefab(new GameObject("Break particle " + type));
        platform.AddComponent<PlatformCreate>().Renderers = Many(8, j =>
        {
            // The enemy count is type % 3 + 1. Type 0 makes piece 0 an enemy, type 2 makes pieces
            // 0 to 2 enemies, and type 4 makes pieces 0 and 1 enemies.
            GameObject piece = Piece(platform, j, j <= type % 3 ? "Enemy" : "Friend");
            // Me points at the prefab platform. Instantiate remaps it to the copy because the
            // platform is in the copied tree. The particle prefab is outside that tree, so every
            // copy keeps the shared prefab.
            platformdes des = piece.AddComponent<platformdes>();
            des.Me = platform;
            des.DestroyParticle = particle;
            Renderer renderer = piece.AddComponent<Renderer>();
            // All pieces share ColoredMat. PlatformCreate.SetMat goes through Renderer.material,
            // which copies the material on first read, so colouring one platform leaves the others
            // alone.
            renderer.sharedMaterial = Tower.ColoredMat;
            return renderer;
        });
        return Prefab(platform);
    }

    static GameObject Piece(GameObject platform, int index, string tag)
    {
        var piece = new GameObject(tag + " piece " + index) { tag = tag };
        piece.transform.parent = platform.transform;
        // The pieces are 45 degrees apart at radius 2. Index 0 sits at (0,0,2), index 2 at
        // (2,0,0), and index 4 at (0,0,-2). With the rocket at x 0, z -2, Host.Facing picks piece
        // 4 of an unturned platform.
        double angle = index * Math.PI / 4;
        piece.transform.position = new Vector3(2 * (float)Math.Sin(angle), 0, 2 * (float)Math.Cos(angle));
        // Host.Facing only considers children that have a Collider.
        piece.AddComponent<Collider>();
        return piece;
    }

    static void Shop()
    {
        Store = new GameObject("Store").AddComponent<Store>();
        // Index 0 is the Next button and index 1 is the Back button.
        Store.NextBackButton = Many(2, i => Blank<Button>(i == 0 ? "Next" : "Back").gameObject);
        Store.Characters = new GameObject("Characters");
        Store.Characters.AddComponent<Renderer>();
        Store.CharactersMaterials = Many(15, i => new Material { name = "Character " + i });
        Fill(Store);
    }

    static void Menu()
    {
        var menu = new GameObject("Menu");
        Settings = menu.AddComponent<settings>();
        Settings.SoundButton = Many(2, i => new GameObject(i == 0 ? "Sound on" : "Sound off"));
        Settings.VibrationButton = Many(2, i => new GameObject(i == 0 ? "Vibration on" : "Vibration off"));
        Fill(Settings);
        // ScoreBoard is added after Fill, so none of its fields get placeholders.
        ScoreBoard = menu.AddComponent<ScoreBoard>();
    }

    // EACH PUBLIC FIELD LEFT EMPTY, BUT THE LISTS, GETS A BLANK PLACEHOLDER NAMED AFTER IT
    static void Fill(MonoBehaviour behaviour)
    {
        foreach (FieldInfo f in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // Value-type fields are never null, so they are skipped. DeclaredOnly leaves inherited
            // fields alone. Any field type other than GameObject, Material or AudioClip is added
            // as a component on a new object named after the field.
            if (f.GetValue(behaviour) != null || f.FieldType.IsArray) continue;
            if (f.FieldType == typeof(GameObject)) f.SetValue(behaviour, new GameObject(f.Name));
            else if (f.FieldType == typeof(Material)) f.SetValue(behaviour, new Material { name = f.Name });
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(behaviour, new AudioClip { name = f.Name });
            else f.SetValue(behaviour, new GameObject(f.Name).AddComponent(f.FieldType));
        }
    }

    static T Blank<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Once it is out of Engine's object list, the prefab gets no Awake, Start or Update calls.
    /// Only its copies made with Instantiate run.
    /// </summary>
    static GameObject Prefab(GameObject obj)
    {
        Engine.Prefab(obj);
        return obj;
    }

    /// <summary>
    /// ToArray runs make right away, once for each index from 0 to count - 1, in order.
    /// </summary>
    static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();
}
