/*
 * Runs the game's scripts without a window. Each test's constructor registers Program.BuildLevel,
 * asks for the level and plays one frame to build it; the test then holds keys through Play and
 * checks positions, texts, flags and object counts in Engine.Scene. Engine, Input and
 * Time.frameCount are static and are not reset between tests, so the scene an earlier test left is
 * swept away only at the end of that first frame. At 0.05 s a frame, 20 frames make one second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Builds the level with the start's builder; 20 frames a second.
public class GameTests
{
    public GameTests()
    {
        Engine.Levels["Level"] = Program.BuildLevel;
        SceneManager.LoadScene("Level");
        // After this frame the level exists, but no Start has run yet; scripts start on the first
        // frame a test plays.
        Play(1);
    }

    /// <summary>
    /// The keys are held for every frame of this call and released otherwise; mouse values are left
    /// as they are.
    /// </summary>
    static void Play(int frames, params KeyCode[] keys)
    {
        Input.held.Clear();
        Input.held.UnionWith(keys);
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    static int Count(string name) => Engine.Scene.Count(o => o.name == name);

    [Fact]
    public void PlayerWalksRunsJumpsAndLooks()
    {
        PlayerMovement player = Find<PlayerMovement>("Player");
        Play(10, KeyCode.W);
        Assert.Equal(10 * Time.deltaTime * player.walkSpeed, player.transform.position.z, 3);
        Play(10, KeyCode.W, KeyCode.LeftShift);
        Assert.Equal(10 * Time.deltaTime * (player.walkSpeed + player.runSpeed), player.transform.position.z, 3);
        Assert.True(player.IsRunning && player.playerAnim.GetBool("IsRunning"));
        Play(1, KeyCode.Space);
        Assert.True(player.transform.position.y > 0 && player.IsJumping && player.jump_sound.isPlaying);
        Play(9, KeyCode.Space); // no second jump in the air: still below one jump's peak
        // A jump launched at speed jumpPower under gravity peaks at jumpPower² / (2 · gravity), so
        // a height below that shows that holding Space in the air added no second jump.
        Assert.True(player.transform.position.y < player.jumpPower * player.jumpPower / (2 * player.gravity));
        Play(40);
        Assert.Equal(0f, player.transform.position.y);
        // Chosen so that one frame turns the player 45°, which puts the x of its rotated forward
        // vector at sin 45° = √0.5 ≈ 0.707. The large mouse Y drives the camera pitch past its
        // limit, so it is expected to rest exactly at lookXLimit.
        Input.mouseX = 45 / player.lookSpeed;
        Input.mouseY = -100;
        Play(1);
        // Play does not clear the mouse and Input is static, so it is zeroed here by hand.
        Input.mouseX = Input.mouseY = 0;
        Assert.Equal(MathF.Sqrt(0.5f), player.transform.TransformDirection(Vector3.forward).x, 3);
        Assert.Equal(Quaternion.Euler(player.lookXLimit, 0, 0), player.playerCamera.transform.localRotation);
    }

    [Fact]
    public void BubbleMovesFromStartPointToPointBAndBack()
    {
        Moving_Platform bubble = Find<Moving_Platform>("Bubble");
        Play(1);
        // The bubble's path runs from (0, -3, 10) up to (0, 0, 10). After one frame it is
        // start_speed · 0.05 above its start, e.g. -3 + 1.5 · 0.05 = -2.925.
        Assert.Equal(bubble.points[bubble.startPoint].position.y + bubble.start_speed * Time.deltaTime, bubble.transform.position.y, 3);
        // The path is 3 units long; at 1.5 units a second that takes 2 s, which is 40 frames.
        Play(40);
        Assert.Equal(bubble.point_B.position, bubble.transform.position);
        Play(40);
        Assert.Equal(bubble.points[bubble.startPoint].position, bubble.transform.position);
    }

    [Fact]
    public void BubbleSlowsAndPopsAfterThePlayerStepsIn()
    {
        Moving_Platform bubble = Find<Moving_Platform>("Bubble");
        Transform player = GameObject.Find("Player").transform;
        // The player touches the bubble once their centres are closer than 1.5, the bubble's
        // radius of 1 plus the CharacterController's 0.5.
        Play(30);
        player.position = new Vector3(0, 0, 10);
        Play(2);
        Assert.True(bubble.Player_On && bubble.BA.GetComponent<Animator>().GetBool("PlayerOnBubble"));
        Assert.Equal(bubble.end_speed, bubble.start_speed);
        player.position = Vector3.zero; // stepping out does not stop the pop, timer (1 s) later
        // 19 frames (0.95 s) are just short of the one-second timer; the 2 frames after them pass
        // it.
        Play(19);
        Assert.False(bubble.Player_On || bubble.popbubble);
        Play(2);
        AudioSource pop = Find<AudioSource>("Audio");
        Assert.True(bubble.popbubble && pop.isPlaying);
        // The audio source never clears isPlaying on its own, so it is reset here to catch a
        // second pop.
        pop.isPlaying = false;
        Play(38);
        Assert.False(pop.isPlaying); // one pop, not one a frame
        Assert.Equal(1, Count("Bubble"));
        Play(1);
        Assert.Equal(0, Count("Bubble"));
    }

    [Fact]
    public void PickupsAddAPointEachAndLeave()
    {
        UI_Score ui = Find<UI_Score>("Canvas");
        ui.scoreGameover_text.text = "Score: 7";
        Play(10, KeyCode.W);
        Assert.Equal(("Score: 1", "", 1), (ui.score_text.text, ui.scoreGameover_text.text, Count("Point")));
        Play(10, KeyCode.W);
        Assert.Equal(("Score: 2", 0), (ui.score_text.text, Count("Point")));
    }

    [Fact]
    public void SpikeShowsTheScoreAsGameOverAndReloads()
    {
        UI_Score ui = Find<UI_Score>("Canvas");
        Play(10, KeyCode.W);
        GameObject.Find("Player").transform.position = GameObject.Find("Spike").transform.position;
        Play(1);
        Assert.Equal(("", "Score: 1"), (ui.score_text.text, ui.scoreGameover_text.text));
        Play(1);
        // Found again, because the reload built a new Canvas; ui still refers to the removed one.
        Assert.Equal("Score: 0", Find<UI_Score>("Canvas").score_text.text);
    }

    [Fact]
    public void RRestartsAndEscapeQuits()
    {
        Play(10, KeyCode.W);
        Play(1, KeyCode.R);
        Play(1);
        Assert.Equal(("Score: 0", 2), (Find<UI_Score>("Canvas").score_text.text, Count("Point")));
        bool quit = false;
        // quitting is a static event, so this handler stays attached after the test ends.
        Application.quitting += () => quit = true;
        Play(1, KeyCode.Escape);
        Assert.True(quit);
    }

    [Fact]
    public void SpawnerSpawnsAfterSpawnTimeThenEverySpawnDelayUntilStopped()
    {
        var frames = new List<int>();
        for (int frame = 1; frame <= 280; frame++)
        {
            Find<Spawn_Platforms>("Spawner").stopSpawning = frame > 120;
            Play(1);
            // A copy stands at height 5 until its Start moves it to its path.
            foreach (Vector3 p in Engine.Scene.Select(o => o.transform.position).Where(p => p.y == 5))
            {
                frames.Add(frame);
                Assert.True(p.x >= -10 && p.x <= 9 && p.z >= -10 && p.z <= 9);
            }
        }
        // The spawner's Start runs on loop frame 1. One second (20 frames) later comes frame 21,
        // then every 80 frames (4 s) come 101 and 181. No spawn appears at 261, after stopSpawning
        // became true from frame 121 on.
        Assert.Equal(new[] { 21, 101, 181 }, frames); // spawnTime 1 s, spawnDelay 4 s
    }

    [Fact]
    public void SpawnedBubbleLeavesInTheDeathzone()
    {
        // 21 frames reach the first spawn, as traced in the spawner test.
        Play(21);
        Assert.Equal(1, Count("SpawnedBubble"));
        Play(60);
        Assert.Equal(0, Count("SpawnedBubble"));
    }

    [Fact]
    public void TouchByAnUntaggedObjectChangesNothing()
    {
        GameObject player = GameObject.Find("Player");
        Collider stranger = new GameObject("Stranger").AddComponent<Collider>();
        stranger.isTrigger = true;
        Play(21);
        foreach (string name in new[] { "Point", "Bubble", "Player", "SpawnedBubble" })
        {
            stranger.transform.position = GameObject.Find(name).transform.position;
            Play(1);
        }
        Assert.Equal((2, false, player, 1), (Count("Point"), Find<Moving_Platform>("Bubble").Player_On, GameObject.Find("Player"), Count("SpawnedBubble")));
    }
}
