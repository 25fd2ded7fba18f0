/*
 * Builds the game's scene in code and drives it from the console. Build creates the knife, three
 * ducks, the game-state, score and storage objects and the UI screens, plus a World whose systems
 * act on them each frame. Main turns each typed command into a button or key press or a direct
 * pause-menu call, runs the frames through World.Update and prints the scene with Print. A press
 * reaches only the first frame of a run, because World.Update clears input after each frame. A
 * screen counts as shown when OnCanvas finds it exactly at the canvas's position.
 */
using System.Collections.Generic;
using TMPro;
using Unity.Entities;
using UnityEngine;

/// <summary>
/// The game's scene, built in code with the values a scene file would hold, and the World that
/// runs its frames. There is no art: nothing is drawn.
/// </summary>
public class Scene
{
    public World World;
    public Canvas Canvas;
    public InputComponent Knife;
    public DuckComponent[] Ducks;
    public GameStateComponent GameState;
    public ScoreComponent Score;
    public TextMeshProUGUI Text;
    public StorageComponent Storage;
    public GameStateUIComponent[] UIs;
    public PauseMenuScript PauseMenu;

    /// <summary>
    /// Builds a fresh scene in place of any earlier one, at normal time, in the menu.
    /// </summary>
    public static Scene Build()
    {
        // FindObjectsOfType hands back an array, so removing objects from the scene inside this
        // loop is fine. Without this step, a second Build (each test makes one) would leave the
        // old knife and ducks in the scene. The systems gather every scene object that carries
        // their components, so they would go on moving the old ones too.
        foreach (GameObject old in Object.FindObjectsOfType<GameObject>()) Object.Destroy(old);
        // timeScale is static and a pause leaves it at 0, so a scene that was paused earlier would
        // otherwise start this one frozen.
        Time.timeScale = 1f;
        Scene s = new Scene();
        // The World takes its systems from the assembly that holds InputSystem. A new World means
        // new system instances, so no system state carries over from an earlier scene.
        s.World = new World(typeof(InputSystem).Assembly);
        s.Canvas = new GameObject("Canvas", typeof(Canvas)).GetComponent<Canvas>();

        GameObject knife = new GameObject("Knife", typeof(AudioSource));
        knife.transform.position = new Vector3(0f, -4f, 0f);
        s.Knife = knife.AddComponent<InputComponent>();

        // Duck i gets layer i and JoinValue 3 * i, so the JoinValues are 0, 3 and 6. In the tests,
        // Duck 1 leaves its spot at score 0 and settles at y 0, and Duck 2 joins at score 3 and
        // settles at y 1.
        Vector3[] idleSpots = { new Vector3(-5f, 3f, 0f), new Vector3(5f, 3f, 0f), new Vector3(-5f, 1f, 0f) };
        s.Ducks = new DuckComponent[idleSpots.Length];
        for (int i = 0; i < idleSpots.Length; i ++)
        {
            GameObject duck = new GameObject("Duck " + (i + 1), typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource));
            duck.transform.position = idleSpots[i];
            DuckComponent d = s.Ducks[i] = duck.AddComponent<DuckComponent>();
            d.JoinValue = 3 * i;
            d.Layer = i;
            d.IdleSpot = new GameObject("Idle spot " + (i + 1)).transform;
            d.IdleSpot.position = idleSpots[i];
            d.Target = idleSpots[i];
            d.SpeedMultiplier = 1f;
        }

        s.GameState = new GameObject("Game state").AddComponent<GameStateComponent>();
        s.GameState.GameState = 2;

        GameObject score = new GameObject("Score", typeof(TextMeshProUGUI));
        s.Text = score.GetComponent<TextMeshProUGUI>();
        s.Score = score.AddComponent<ScoreComponent>();
        // A placeholder: three rows, no text.
        s.Score.TextSeq = new int[3];

        s.Storage = new GameObject("Storage").AddComponent<StorageComponent>();
        s.Storage.Canvas = s.Canvas;
        s.Storage.PrefabGreenFeather = Particle("Green feathers", 1f);
        s.Storage.PrefabBrownFeather = Particle("Brown feathers", 1f);
        s.Storage.PrefabSmoke = Particle("Smoke", 1f);
        s.Storage.PrefabExclamationPoint = Particle("Exclamation point", 0.5f);
        // Lifetimes are seconds of scaled time: at 1/60 s a frame, the 0.5 s orange bits last
        // about 30 frames.
        s.Storage.PrefabOrangeBits = Particle("Orange bits", 0.5f);

        string[] uiNames = { "Game over", "Menu", "Click to play" };
        int[] uiStates = { 0, 2, 4 };
        s.UIs = new GameStateUIComponent[uiNames.Length];
        for (int i = 0; i < uiNames.Length; i ++)
        {
            // A new UI object sits at the origin, as the canvas does, so before the first frame
            // every screen counts as on the canvas; a "wait 0" right after start lists all three.
            s.UIs[i] = new GameObject(uiNames[i], typeof(RectTransform)).AddComponent<GameStateUIComponent>();
            s.UIs[i].IdealGameState = uiStates[i];
        }

        GameObject pauseMenu = new GameObject("Pause menu", typeof(RectTransform));
        // Off screen, where PauseMenuSystem keeps it while hidden.
        pauseMenu.transform.position = new Vector3(-10000f, 0f, 0f);
        s.PauseMenu = pauseMenu.AddComponent<PauseMenuScript>();
        s.PauseMenu.pauseMenu = pauseMenu.AddComponent<PauseMenuUIComponent>();
        return s;
    }

    public bool OnCanvas(Component ui)
    {
        // Vector3.Equals compares each coordinate exactly, so a screen that is merely close to the
        // canvas does not count as shown.
        return ui.transform.position.Equals(Canvas.transform.position);
    }

    static GameObject Particle(string name, float lifetime)
    {
        // CreatePrefab keeps the object out of the scene, so no system acts on it;
        // Object.Instantiate later copies it into the scene under its name plus "(Clone)", which
        // the tests search for.
        GameObject prefab = GameObject.CreatePrefab(name, typeof(ParticleComponent));
        prefab.GetComponent<ParticleComponent>().Lifetime = lifetime;
        return prefab;
    }
}

/// <summary>
/// The start: plays the game from typed commands, one a line, and prints the screen after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene scene = Scene.Build();
        bool quit = false;
        Application.quitting += () => quit = true;
        string line;
        while (!quit && (line = System.Console.ReadLine()) != null)
        {
            string command = line.Trim();
            int frames = 1;
            if (command == "click")
            {
                Input.Press("Fire1");
            }
            else if (command == "esc")
            {
                Input.Press(KeyCode.Escape);
            }
            else if (command == "resume" || command == "quit")
            {
                // Like any button, these can be pressed only while they are on the screen.
                if (!scene.OnCanvas(scene.PauseMenu))
                {
                    System.Console.WriteLine("The pause menu is not on the screen, so \"" + command + "\" can't be pressed.");
                    continue;
                }
                if (command == "resume") scene.PauseMenu.Resume();
                else scene.PauseMenu.Quit();
                // Once quitting has fired, leave before running a frame or printing.
                if (quit) break;
            }
            else if (!command.StartsWith("wait ") || !int.TryParse(command.Substring(5), out frames) || frames < 0)
            {
                System.Console.WriteLine("Unknown command \"" + command + "\"; the commands are: click, esc, wait N, resume, quit.");
                continue;
            }
            for (int i = 0; i < frames; i ++) scene.World.Update();
            Print(scene);
        }
    }

    static void Print(Scene s)
    {
        System.Console.WriteLine("state " + s.GameState.GameState + ", score text \"" + s.Text.text + "\", " + (s.PauseMenu.pauseMenu.Paused ? "paused" : "running"));
        System.Console.WriteLine("  knife at " + At(s.Knife.transform) + ", " + (s.Knife.Sent ? "flying" : "at rest"));
        foreach (DuckComponent d in s.Ducks)
        {
            // A duck that the knife meets has its SpriteRenderer disabled, which shows here as
            // hidden.
            System.Console.WriteLine("  " + d.gameObject.name + " at " + At(d.transform) + ", " + (d.gameObject.GetComponent<SpriteRenderer>().enabled ? "shown" : "hidden"));
        }
        List<string> shown = new List<string>();
        foreach (Component ui in new List<Component>(s.UIs) { s.PauseMenu })
        {
            if (s.OnCanvas(ui)) shown.Add(ui.gameObject.name);
        }
        System.Console.WriteLine("  on the canvas: " + (shown.Count > 0 ? string.Join(", ", shown) : "nothing"));
    }

    static string At(Transform t)
    {
        return "(" + t.position.x.ToString("0.00") + ", " + t.position.y.ToString("0.00") + ")";
    }
}
