// The start, in the host's place: builds the level, feeds input from standard input, runs frames.
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        // Engine.Frame calls this builder by name after emptying the scene whenever LoadScene has
        // asked for "Level". A death or a restart therefore builds a fresh copy of the same level.
        Engine.Levels["Level"] = BuildLevel;
        bool quit = false;
        // Application.Quit raises quitting; the flag ends both loops below, so the frames left on
        // a line are not run.
        Application.quitting += () => quit = true;
        SceneManager.LoadScene("Level");
        // This frame only builds the level: the scene is still empty while Start and Update run,
        // and the builder is called at the frame's end.
        Engine.Frame();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A line holds a frame count, then key names or MouseX=/MouseY= values; e.g. "10 W
            // LeftShift" holds W and left Shift for ten frames. A count alone releases every key,
            // and a line with an unknown key runs no frames.
            if (words.Length == 0 || words[0].StartsWith("#") || !Hold(words[1..]))
                continue;
            string status = "";
            for (int i = int.Parse(words[0]); i > 0 && !quit; i--)
                status = Frame();
            Console.WriteLine(status);
        }
    }

    // Holds the keys named on the line and sets the mouse movement; false for an unknown key.
    static bool Hold(string[] words)
    {
        // Nothing carries over from the previous line, and the mouse values apply again on every
        // frame of the line.
        Input.held.Clear();
        Input.mouseX = Input.mouseY = 0;
        foreach (string word in words)
        {
            // The prefix is seven characters long, so Substring(7) is the number. The invariant
            // culture reads "0.5" the same whatever the local culture.
            if (word.StartsWith("MouseX="))
                Input.mouseX = float.Parse(word.Substring(7), CultureInfo.InvariantCulture);
            else if (word.StartsWith("MouseY="))
                Input.mouseY = float.Parse(word.Substring(7), CultureInfo.InvariantCulture);
            else if (Enum.TryParse(word, out KeyCode key))
                Input.held.Add(key);
            else
            {
                // Keys added before the bad word stay in Input.held, but no frame runs before the
                // next line clears them.
                Console.Error.WriteLine($"unknown key '{word}': line skipped");
                return false;
            }
        }
        return true;
    }

    // Runs a frame; tells the player and score as the frame left them.
    static string Frame()
    {
        // Looked up before the frame: a reload during it replaces these objects, and the status
        // still reports the old ones.
        Transform player = GameObject.Find("Player").transform;
        UI_Score ui = GameObject.Find("Canvas").GetComponent<UI_Score>();
        Engine.Frame();
        // frameCount rises at the end of each frame and counts the building frame, so the first
        // line's first frame prints frame 2.
        return $"frame {Time.frameCount}: player at {player.position}, " +
            $"score '{ui.score_text.text}', game over '{ui.scoreGameover_text.text}'";
    }

    public static void BuildLevel()
    {
        UI_Score ui = new GameObject("Canvas").AddComponent<UI_Score>();
        ui.score_text = new GameObject("ScoreText").AddComponent<TMP_Text>();
        ui.scoreGameover_text = new GameObject("GameoverText").AddComponent<TMP_Text>();

        AudioController audio = new GameObject("Audio").AddComponent<AudioController>();
        audio.pop_sound = audio.gameObject.AddComponent<AudioSource>();

        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<CharacterController>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.playerCamera = new GameObject("Camera").AddComponent<Camera>();
        movement.playerAnim = player.AddComponent<Animator>();
        movement.jump_sound = player.AddComponent<AudioSource>();
        player.AddComponent<DeathOnTouch>().levelName = "Level";

        new GameObject("GameManager").AddComponent<Gamemanager>().levelName = "Level";

        Trigger("Point", new Vector3(0, 0, 3)).AddComponent<Point>();
        Trigger("Point", new Vector3(0, 0, 5)).AddComponent<Point>();
        Bubble("Bubble", new Vector3(0, -3, 10), new Vector3(0, 0, 10));
        Trigger("Spike", new Vector3(-5, 0, 0)).tag = "Spike";

        // This prefab leaves the scene through Engine.Remove together with its BubbleModel child.
        // Its two waypoints have no parent and stay. Instantiate clones components with
        // MemberwiseClone, so every copy shares the prefab's points array and waypoints.
        GameObject spawned = Bubble("SpawnedBubble", new Vector3(20, 0, 0), new Vector3(20, 0, 5));
        spawned.AddComponent<DeleteZone>().debugmessage = "Bubble deleted in the death zone";
        Engine.Remove(spawned);
        Trigger("Deathzone", new Vector3(20, 0, 5)).tag = "Deathzone";
        Spawn_Platforms spawner = new GameObject("Spawner").AddComponent<Spawn_Platforms>();
        spawner.platformPrefab = new[] { spawned };
        spawner.spawnTime = 1;
        spawner.spawnDelay = 4;
    }

    static GameObject Place(string name, Vector3 position, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = position;
        if (parent != null)
            obj.transform.parent = parent.transform;
        return obj;
    }

    static GameObject Trigger(string name, Vector3 position)
    {
        GameObject trigger = Place(name, position);
        trigger.AddComponent<Collider>().isTrigger = true;
        return trigger;
    }

    static GameObject Bubble(string name, Vector3 start, Vector3 end)
    {
        // Placed at end with a trigger of radius 1; points[0] is start, and points[1], which is
        // also point_B, is end.
        GameObject bubble = Trigger(name, end);
        bubble.GetComponent<Collider>().radius = 1;
        Moving_Platform platform = bubble.AddComponent<Moving_Platform>();
        platform.points = new[] { Place("Waypoint", start).transform, Place("Waypoint", end).transform };
        platform.point_B = platform.points[1];
        platform.start_speed = 1.5f;
        platform.end_speed = 0.5f;
        platform.timer = 1;
        bubble.AddComponent<ParentPlatform>();
        bubble.AddComponent<BubblePop>();
        GameObject model = Place("BubbleModel", end, bubble);
        model.AddComponent<Animator>();
        model.AddComponent<Bubble_Animation>();
        return bubble;
    }
}
