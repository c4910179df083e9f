// One test a job through the example's scenes and input, then the rules the jobs rest on.
// The engine stand-in is static, so the tests run one at a time, each from cleared PlayerPrefs.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test drives Program.Run with command lines and asserts on the text Show returns or on live
/// objects, so a renamed object or label breaks it.
/// </summary>
public class GameTests
{
    /// <summary>Starts the program from cleared PlayerPrefs (with a stored level if given) and runs a first frame.</summary>
    static string Start(int level = 0)
    {
        // The file is deleted before Boot so Load finds nothing stored. SetInt afterwards stays in
        // memory until something calls Save, and the following frame lets Awake and Start see it.
        File.Delete(PlayerPrefs.File);
        Program.Boot();
        if (level > 0) PlayerPrefs.SetInt("level", level);
        return Program.Run("1");
    }

    /// <summary>
    /// ToList runs every line in order before the last reply is taken.
    /// </summary>
    static string Run(params string[] lines) => lines.Select(Program.Run).ToList().Last();

    /// <summary>Loads a scene straight from the build list, after the settings screen saved the keys.</summary>
    static string Open(string scene, int level = 0)
    {
        // LoadScene only marks the scene as pending. The first frame ends by building it, and the
        // second runs its Awake and Start.
        Start(level);
        SceneManager.LoadScene(scene);
        return Run("1", "1");
    }

    /// <summary>
    /// Throws if no live object has that name.
    /// </summary>
    static Vector3 At(string name) => Engine.Live().First(g => g.name == name).transform.position;

    /// <summary>
    /// Pool templates are inactive, so this counts only spawned copies.
    /// </summary>
    static int Spawned() => Engine.Live().Count(g => g.GetComponent<objects>() != null);

    [Fact]
    public void Title_screen_opens_the_level_list_and_settings()
    {
        Start();
        // Thirty frames are 0.6 s, more than the 0.5 s clip, so the clip's time is clamped at its
        // length.
        Assert.Contains("settings: 0.50 of 0.50", Run("click settings", "30"));
        Assert.Contains("settings: 0.00 of 0.50", Run("click close", "30"));
        Run("click settings", "10");
        // The test expects Return, pressed while settings is open, to leave the settings clip at 0
        // and to show only the level list.
        var shown = Run("1 Return", "30");
        Assert.Contains("levels: Choose a level", shown);
        Assert.DoesNotContain("title:", shown);
        Assert.DoesNotContain("intro:", shown);
        Assert.Contains("settings: 0.00 of 0.50", shown);
        Start();
        Run("click quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void A_rebound_key_is_shown_saved_and_steers()
    {
        Assert.Contains("restart/Text: R", Start());
        Assert.Contains("left1/clicked_panel: shown", Run("click left1"));
        // The rebind takes the key pressed in the next frame and hides the highlight again.
        var shown = Run("1 J");
        Assert.Contains("left1/Text: J", shown);
        Assert.DoesNotContain("clicked_panel", shown);
        // Booting again without deleting the file reads the stored binding back, which proves it
        // was saved.
        Program.Boot();
        Assert.Contains("left1/Text: J", Run("1"));
        Assert.Contains("left1/Text: K", Run("click left1", "1 K"));
        Assert.Contains("quality/Label: Very High", Run("click quality 4"));
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        SceneManager.LoadScene(1);
        // With K now bound to left1, holding K for ten frames must carry the player past x -1.
        Run("1", "10 K");
        Assert.True(At("player").x < -1);
    }

    [Fact]
    public void Level_buttons_unlock_from_the_stored_level()
    {
        Start();
        var shown = Run("1 Return");
        Assert.DoesNotContain("level1/kilit", shown);
        Assert.Contains("level2/kilit: locked", shown);
        Assert.Contains("infinity/h: 0", shown);
        // A locked button cannot be clicked, so no start animation appears.
        Assert.DoesNotContain("start_animation", Run("click level2"));
        Assert.Contains("start_animation: Get ready", Run("click level1"));
        // The test expects the load to happen between 245 and 255 frames after the click, that is
        // between 4.9 and 5.1 s.
        Assert.Contains("scene start_scene", Run("245"));
        Assert.Contains("scene level1 (1)", Run("10"));
        // A stored level of 4 unlocks both modes and shows the high score label.
        Start(4);
        shown = Run("1 Return");
        Assert.Contains("infinity/h: High score : 0", shown);
        Assert.DoesNotContain("versus/kilit", shown);
    }

    [Fact]
    public void Infinity_and_versus_unlock_only_on_exact_equality()
    {
        // A stored level of 5 keeps both modes locked even though it is above 4.
        Start(5);
        var shown = Run("1 Return");
        Assert.DoesNotContain("level3/kilit", shown);
        Assert.Contains("infinity/kilit: locked", shown);
        Assert.Contains("versus/kilit: locked", shown);
    }

    [Fact]
    public void Steering_round_the_obstacles_wins_each_level_up_to_the_end_scene()
    {
        Start();
        // 251 frames passes the delay before the load and leaves one more frame for the new scene
        // to start.
        Assert.Contains("start: Level 1", Run("1 Return", "click level1", "251"));
        // Eight frames of D move the player off the centre line so it passes the obstacle.
        var shown = Run("15", "8 D", "540");
        Assert.DoesNotContain("start:", shown);
        Assert.Contains("progress: % 100", shown);
        Assert.Contains("level_complete: Level complete", shown);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.Contains("scene level2 (2)", Run("50"));
        // Winning level 3 leads to the end scene at index 4 and stores level 4.
        SceneManager.LoadScene(3);
        Assert.Contains("scene end (4)", Run("1", "8 D", "1150"));
        Assert.Equal(4, PlayerPrefs.GetInt("level"));
        Assert.DoesNotContain("intro:", Run("51"));
        Assert.Contains("infinity/h: High score : 0", Run("click Menu", "1", "1 Return"));
    }

    [Fact]
    public void The_obstacle_swings_until_hit_and_a_fan_lifts()
    {
        Open("level1");
        // Sixty single frames cover 1.2 s, and the swing is expected to reach about 2 to either
        // side.
        var xs = Enumerable.Range(0, 60).Select(_ => { Run("1"); return At("obstacle1").x; }).ToList();
        Assert.InRange(xs.Min(), -2.3f, -1.7f);
        Assert.InRange(xs.Max(), 1.7f, 2.3f);
        // Steering right carries the player into the fan's box beside the ground edge.
        Run("10 D", "120");
        Assert.True(Enumerable.Range(0, 60).Any(_ => { Run("1"); return At("player").y > 1; }));
    }

    [Fact]
    public void Hitting_an_obstacle_or_falling_restarts_and_R_restarts_at_once()
    {
        Open("level1");
        // With no steering, the player runs into the obstacle at z 50 and its movement script is
        // disabled.
        Run("300");
        var movement = UnityEngine.Object.FindObjectOfType<player_movement>();
        Assert.False(movement.enabled);
        Assert.True(At("obstacle1").z > 0 && At("player").z > 40);
        Run("50");
        Assert.True(At("player").z < 5);
        // Twenty frames of D take the player past the ground edge at x 8, so it falls.
        Run("20 D");
        Assert.True(Enumerable.Range(0, 100).Any(_ => { Run("1"); return At("player").y < -1; }));
        Run("55");
        // After the restart the unit body rests with its centre 0.5 above the ground's top.
        Assert.Equal(0.5f, At("player").y, 2);
        Run("100");
        Run("1 R");
        Assert.True(At("player").z < 1);
    }

    [Fact]
    public void The_pause_key_freezes_and_the_pause_buttons_work()
    {
        Open("level1");
        // The paused state must hold position: with timeScale 0 the engine skips FixedUpdate and
        // physics, and R is expected to do nothing.
        var shown = Run("100", "1 Escape");
        Assert.Contains("pause: Paused", shown);
        var z = At("player").z;
        Run("50", "1 R");
        Assert.Equal(z, At("player").z);
        Assert.DoesNotContain("pause:", Run("1 Escape", "1"));
        Assert.True(At("player").z > z);
        Run("1 Escape", "click Resume", "10");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("scene level1", Run("1 Escape", "click Restart", "1"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("scene start_scene", Run("1 Escape", "click Menu", "1"));
    }

    [Fact]
    public void No_pause_after_a_loss_or_a_win_and_the_stored_level_only_rises()
    {
        // Stored level 3 is above what level 1 awards, so the win must not lower it.
        Open("level1", 3);
        Assert.DoesNotContain("pause:", Run("300", "1 Escape"));
        Open("level1", 3);
        Assert.DoesNotContain("pause:", Run("8 D", "550", "1 Escape"));
        Assert.Contains("level_complete", Run("1"));
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void Endless_run_spawns_ahead_and_ramps_the_speed()
    {
        // The engine prints script exceptions to stderr, so empty captured output means no script
        // threw.
        var errors = new StringWriter();
        Console.SetError(errors);
        Start(4);
        Assert.Contains("scene infinity", Run("1 Return", "click infinity", "251"));
        Assert.Contains("start: Endless run", Run("10"));
        Assert.DoesNotContain("start:", Run("10"));
        Run("31");
        // The test expects three spawns after these frames, all ahead of z 30.
        Assert.Equal(3, Spawned());
        Assert.True(Engine.Live().Where(g => g.GetComponent<objects>() != null).All(g => g.transform.position.z > 30));
        var shown = Run("8 A", "600");
        Assert.Equal(0, errors.ToString().Length);
        Assert.True(Spawned() > 3);
        // The HUD distance is expected to equal the player's z rounded half up.
        Assert.Contains("hud/distance: " + Mathf.FloorToInt(At("infinity_player").z + 0.5f), shown);
        Assert.True(At("infinity_player").z > 100);
        Assert.Equal(1050, UnityEngine.Object.FindObjectOfType<infinity_moment>().hiz_ileri);
    }

    [Fact]
    public void The_end_of_a_run_shows_the_score_and_saves_a_better_high_score()
    {
        Open("infinity", 4);
        // Forty frames of D drive off the edge, which ends the run within the following 150
        // frames.
        var shown = Run("40 D", "150");
        int high = PlayerPrefs.GetInt("high_score");
        Assert.True(high > 0);
        Assert.Contains("game_over/s1: Score : ", shown);
        Assert.Contains("game_over/s3: High score : " + high, shown);
        Assert.Contains("scene infinity", Run("click Restart", "1"));
        Assert.Contains("infinity/h: High score : " + high, Run("40 D", "150", "click Menu", "1", "1 Return"));
    }

    [Fact]
    public void A_worse_endless_run_keeps_the_high_score()
    {
        Open("infinity");
        // The scene is reloaded so the manager reads 5000 at start, a score a short run cannot
        // beat.
        PlayerPrefs.SetInt("high_score", 5000);
        SceneManager.LoadScene("infinity");
        var shown = Run("1", "40 D", "150");
        Assert.Contains("game_over/s3: High score : 5000", shown);
        Assert.Equal(5000, PlayerPrefs.GetInt("high_score"));
    }

    [Fact]
    public void Endless_pause_is_refused_after_game_over_and_R_is_ignored_while_paused()
    {
        Open("infinity");
        Assert.Contains("pause: Paused", Run("50", "1 Escape"));
        var z = At("infinity_player").z;
        // R while paused must leave the player where it is.
        Run("1 R");
        Assert.Equal(z, At("infinity_player").z);
        Assert.DoesNotContain("pause:", Run("1 Escape", "10"));
        Run("1 R");
        Assert.True(At("infinity_player").z < 1);
        // After a fall ends the run, Escape must not open the pause panel.
        Assert.DoesNotContain("pause:", Run("40 D", "60", "1 Escape"));
        Run("60", "click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void A_missing_pool_tag_logs_an_error_and_spawns_nothing()
    {
        Open("infinity");
        var errors = new StringWriter();
        Console.SetError(errors);
        // Tag "9" names no pool, so the call returns null and logs the error.
        Assert.Null(Objectpooler.Instance.spawnfrompool("9", new Vector3(), Quaternion.identity));
        Assert.Contains("Pool with tag 9", errors.ToString());
    }

    [Fact]
    public void Versus_racers_steer_score_and_the_crash_decides_the_panels()
    {
        Start(4);
        Assert.Contains("scene versus", Run("1 Return", "click versus", "251"));
        // Player 1 steers with A and player 2 with RightArrow, pulling the racers apart.
        var shown = Run("3 A RightArrow", "50");
        Assert.True(At("player1").x < -5 && At("player2").x > 5);
        Assert.Contains("hud/score1: ", shown);
        Assert.Contains("hud/score2: ", shown);
        Assert.True(Spawned() >= 4);
        // Player 2 is driven off the edge, so it loses and player 1 wins.
        shown = Run("40 RightArrow", "150");
        Assert.Contains("player1_panel/win: win", shown);
        Assert.Contains("player2_panel/lose: lose", shown);
        Assert.Contains("scene versus", Run("click Restart", "1"));
        Assert.Contains("scene start_scene", Run("40 A", "150", "click Menu", "1"));
        // Player 2 falls off while player 1 runs on towards a block; the crash within the delay must not count.
        GameObject first;
        // The pooler picks prefabs at random, so the versus scene is reopened until the first
        // spawn is an enemy block rather than a fan.
        do { Open("versus", 4); first = Engine.Live().First(g => g.GetComponent<objects>() != null); } while (first.tag != "enemy");
        Run("4 D");
        while (first.transform.position.z - first.GetComponent<Collider>().size.z / 2 - At("player1").z > 14) Run("1");
        shown = Run("40 RightArrow", "100");
        Assert.Contains("player1_panel/win: win", shown);
        Assert.Contains("player2_panel/lose: lose", shown);
    }

    [Fact]
    public void Player_one_flag_decides_the_versus_panels_when_both_crash()
    {
        Open("versus", 4);
        // Both racers crash here; the test expects player 1 to lose and player 2 to win.
        var shown = Run("40 A RightArrow", "150");
        Assert.Contains("player1_panel/lose: lose", shown);
        Assert.Contains("player2_panel/win: win", shown);
    }
}
