// The scenes that Unity would load, built in code: objects named, tagged and nested as the
// scripts look them up, public fields wired as the Inspector would, plain boxes and no art.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    /// <summary>
    /// Every Body gets this drag. The engine multiplies velocity by 1 - 2 × 0.02 = 0.96 each
    /// physics frame.
    /// </summary>
    const float Drag = 2f;

    /// <summary>The build list: start_scene, the three levels, the end scene, infinity, versus.</summary>
    public static void Boot()
    {
        // The list order sets the build indexes: start_scene 0, level1 to level3 are 1 to 3, end
        // 4, infinity 5 and versus 6. Loading by index depends on this order. Each Action builds
        // its scene afresh whenever that scene is loaded.
        Engine.Boot(new List<(string, Action)>
        {
            ("start_scene", StartScene), ("level1", () => Level(1)), ("level2", () => Level(2)),
            ("level3", () => Level(3)), ("end", End), ("infinity", Infinity), ("versus", Versus),
        });
    }

    /// <summary>
    /// The parent is set before the active flag. An object under an inactive parent is not live
    /// even when its own flag is true.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each component gets its own new object, named after it, so every script and label can be
    /// found by name.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static Text Label(string name, Transform parent, string text)
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>A panel is an object with a caption; hidden ones start inactive.</summary>
    static GameObject Panel(string name, string caption, bool active = true)
    {
        // Panels are always root objects. The caption is the panel's own Text, so Show lists it as
        // "name: caption" while the panel is active.
        var g = Label(name, null, caption).gameObject;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The click may be null here and assigned later, as Key does once the button exists.
    /// </summary>
    static Button Btn(string name, Transform parent, Action click, bool interactable = true)
    {
        var b = Add<Button>(name, parent);
        b.onClick = click;
        b.interactable = interactable;
        return b;
    }

    /// <summary>
    /// The position is the box's centre and size its full extent on each axis. For example, size 2
    /// on x covers one unit either side.
    /// </summary>
    static Collider Box(string name, Vector3 position, Vector3 size, string tag = "Untagged", bool trigger = false)
    {
        var c = Add<Collider>(name);
        c.transform.position = position;
        c.size = size;
        c.isTrigger = trigger;
        c.gameObject.tag = tag;
        return c;
    }

    /// <summary>
    /// A unit cube with a Rigidbody. Placed at y 0.5, it rests on the ground, whose top is at y 0.
    /// </summary>
    static GameObject Body(string name, Vector3 position)
    {
        var g = Box(name, position, new Vector3(1, 1, 1)).gameObject;
        g.AddComponent<Rigidbody>().drag = Drag;
        return g;
    }

    /// <summary>
    /// The ground is 16 wide (x from -8 to 8) and 1 thick with its top at y 0, and it starts 10
    /// behind the origin. For example, length 180 gives a centre at z 80 and covers z from -10 to
    /// 170.
    /// </summary>
    static void Ground(float length) => Box("ground", new Vector3(0, -0.5f, length / 2 - 10), new Vector3(16, 1, length));

    /// <summary>
    /// The camera script is given the player's transform and an offset of 3 up and 6 behind.
    /// </summary>
    static void Camera(string name, Transform player)
    {
        var f = Add<follow_player>(name);
        f.player = player;
        f.offset = new Vector3(0, 3, -6);
    }

    /// <summary>
    /// The buttons are children of the pause panel, so they are live, and clickable through
    /// Program.Click, only while that panel is active.
    /// </summary>
    static void PausePanel(GameObject pauseUI, Action resume, Action restart, Action menu)
    {
        Btn("Resume", pauseUI.transform, resume);
        Btn("Restart", pauseUI.transform, restart);
        Btn("Menu", pauseUI.transform, menu);
    }

    static void StartScene()
    {
        Add<exit>("exit").startUI = Panel("intro", "Runner");
        Add<AudioManager>("AudioManager");
        var gameUI = Panel("title", "Press Return");
        var levelsUI = Panel("levels", "Choose a level", false);
        var panel = Panel("settings_panel", "Settings");
        // The settings panel carries one 0.5 s clip named "settings". Show prints its progress as
        // "settings animation settings: t of 0.50".
        panel.AddComponent<Animation>().states["settings"] = new AnimationState { length = 0.5f };

        var title = Add<start_game>("start_game");
        title.gameUI = gameUI;
        title.levelsUI = levelsUI;
        title.settings = panel;
        // The script is given the panel's caption Text itself, not a separate label.
        title.settings_text = panel.GetComponent<Text>();
        Btn("settings", gameUI.transform, title.open_settings);
        Btn("quit", gameUI.transform, title.quit);
        Btn("close", panel.transform, title.close_settings);

        var keys = Add<settings>("settings");
        keys.quality = Add<Dropdown>("quality", panel.transform);
        keys.quality.options.AddRange(new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" });
        keys.quality.captionText = Label("Label", keys.quality.transform, "");
        keys.quality.onValueChanged = keys.changeQuality;
        // Builds a key button with a hidden clicked_panel image and an empty Text child. The Text
        // is returned so it can be stored on the settings script. The click is set after creation
        // because the lambda needs b to hand the button's object to ChangeKey.
        Text Key(string name)
        {
            var b = Btn(name, panel.transform, null);
            b.onClick = () => keys.ChangeKey(b.gameObject);
            Add<Image>("clicked_panel", b.transform).enabled = false;
            return Label("Text", b.transform, "");
        }
        keys.left1 = Key("left1");
        keys.right1 = Key("right1");
        keys.left2 = Key("left2");
        keys.right2 = Key("right2");
        keys.restart = Key("restart");
        keys.pause = Key("pause");

        var levels = Add<choose_level>("choose_level");
        levels.levelsUI = levelsUI;
        levels.startAnimUI = Panel("start_animation", "Get ready", false);
        // Level and mode buttons start not interactable and carry a "kilit" label reading
        // "locked".
        Button Locked(string name, Action click)
        {
            var b = Btn(name, levelsUI.transform, click, false);
            Label("kilit", b.transform, "locked");
            return b;
        }
        // Select gives each lambda its own i, so the buttons pass 1, 2 and 3 to TaskOnClick rather
        // than a shared final value.
        levels.buttons = new[] { 1, 2, 3 }.Select(i => Locked("level" + i, () => levels.TaskOnClick(i))).ToArray();
        levels.button_infinity = Locked("infinity", levels.taskinfinity);
        levels.button_versus = Locked("versus", levels.taskversus);
        // Each of these buttons gets an empty label named "h" as a child.
        Label("h", levels.button_infinity.transform, "");
        Label("h", levels.button_versus.transform, "");
    }

    /// <summary>Level n is 50 + 50n long, with n moving obstacles in the middle of the track.</summary>
    static void Level(int n)
    {
        // For example, n = 1 gives length 100 with one obstacle at z 50, and n = 3 gives length
        // 200 with obstacles at z 50, 100 and 150. The ground runs 70 units past the finish.
        float length = 50 + 50 * n;
        Ground(length + 80);
        var player = Body("player", new Vector3(0, 0.5f, 0));
        var movement = player.AddComponent<player_movement>();
        movement.rb = player.GetComponent<Rigidbody>();
        player.AddComponent<player_Collision>().movement = movement;
        Camera("Main Camera", player.transform);
        for (int k = 1; k <= n; k++)
            Box("obstacle" + k, new Vector3(0, 0.5f, length * k / (n + 1)), new Vector3(2, 1, 1), "enemy").gameObject.AddComponent<enemy_move>();
        // The fan trigger covers x from 7.5 to 11.5, partly beyond the ground edge at 8, and z 22
        // to 28 in level 1.
        Box("fan", new Vector3(9.5f, 0, length / 4), new Vector3(4, 2, 6), trigger: true).gameObject.AddComponent<fan>();

        var manager = Add<GameManager>("GameManager");
        manager.startUI = Panel("start", "Level " + n);
        manager.LevelCompliteUI = Panel("level_complete", "Level complete", false);
        var progress = Add<score>("score");
        progress.player = player.transform;
        // The finish is an empty object at z = length with no collider.
        progress.finish = Obj("finish").transform;
        progress.finish.position = new Vector3(0, 0, length);
        // The score script and the manager write to the same label.
        progress.scoreText = manager.scoreText = Label("progress", null, "");
        var pause = Add<Pause>("Pause");
        pause.pauseUI = Panel("pause", "Paused", false);
        PausePanel(pause.pauseUI, pause.resume, pause.Restartgame, pause.menu);
    }

    static void End()
    {
        var end = Add<game>("game");
        end.ui = Panel("intro", "Every level cleared");
        Btn("Menu", null, end.menu);
        Btn("Quit", null, end.quit);
    }

    /// <summary>Pools "1" to "3" of obstacle boxes and a "fan" pool, each prefab with its weight_size.</summary>
    static void Pools()
    {
        // The list is created before any Prefab call adds to it.
        var pooler = Add<Objectpooler>("Objectpooler");
        pooler.pools = new List<Objectpooler.Pool>();
        void Prefab(string tag, Collider box, int weight)
        {
            // Templates are made inactive so they are never live. Show and the tests then count
            // only the copies the pooler makes.
            box.gameObject.SetActive(false);
            box.gameObject.AddComponent<objects>().weight_size = weight;
            pooler.pools.Add(new Objectpooler.Pool { tag = tag, prefab = box.gameObject });
        }
        var sizes = new[] { new Vector3(4, 2, 1), new Vector3(8, 2, 2), new Vector3(2, 2, 8) };
        for (int i = 1; i <= sizes.Length; i++)
            Prefab(i.ToString(), Box("block" + i, default, sizes[i - 1], "enemy"), i * 2);
        var fanBox = Box("fan", default, new Vector3(4, 2, 6), trigger: true);
        fanBox.gameObject.AddComponent<fan>();
        Prefab("fan", fanBox, 6);
    }

    static void Infinity()
    {
        // The ground covers z from -10 to 99 990.
        Ground(100000);
        var hud = Panel("hud", "");
        var distance = Label("distance", hud.transform, "");
        var player = Body("infinity_player", new Vector3(0, 0.5f, 0));
        var movement = player.AddComponent<infinity_moment>();
        movement.rb = player.GetComponent<Rigidbody>();
        // The distance label is both the movement script's scoreText and the manager's s2.
        movement.scoreText = distance;
        player.AddComponent<infinity_collision>();
        Camera("Main Camera", player.transform);
        Pools();

        var manager = Add<infinity_manager>("infinity_manager");
        manager.start = Panel("start", "Endless run");
        manager.ui1 = hud;
        manager.ui2 = Panel("game_over", "Game over", false);
        // s1 and s3 are children of the game over panel, so they are shown only once that panel is
        // active.
        manager.s1 = Label("s1", manager.ui2.transform, "Score : ");
        manager.s2 = distance;
        manager.s3 = Label("s3", manager.ui2.transform, "High score : ");
        Btn("Restart", manager.ui2.transform, manager.Restartgame);
        Btn("Menu", manager.ui2.transform, manager.menu);
        Btn("Quit", manager.ui2.transform, manager.quit);
        var pause = Add<infinity_Pause>("Pause");
        pause.pauseUI = Panel("pause", "Paused", false);
        PausePanel(pause.pauseUI, pause.resume, pause.Restartgame, pause.menu);
    }

    /// <summary>
    /// Two racers sit 8 apart on x, both tagged "versus", each with its own camera and its own
    /// score label in the HUD.
    /// </summary>
    static void Versus()
    {
        Ground(100000);
        var manager = Add<versus_manager>("versus_manager");
        manager.gameUI = Panel("hud", "");
        GameObject Racer(string index, float x)
        {
            var racer = Body("player" + index, new Vector3(x, 0.5f, 0));
            racer.tag = "versus";
            var movement = racer.AddComponent<versus_movement>();
            movement.rb = racer.GetComponent<Rigidbody>();
            movement.player_index = index;
            movement.scoreText = Label("score" + index, manager.gameUI.transform, "");
            racer.AddComponent<versus_collision>();
            Camera("camera" + index, racer.transform);
            return racer;
        }
        manager.player1 = Racer("1", -4);
        manager.player2 = Racer("2", 4);
        Pools();

        manager.gameOverUI = Panel("game_over", "Game over", false);
        // Each side holds hidden "win" and "lose" labels.
        GameObject Side(string name)
        {
            var side = Obj(name, manager.gameOverUI.transform);
            Label("win", side.transform, "win").gameObject.SetActive(false);
            Label("lose", side.transform, "lose").gameObject.SetActive(false);
            return side;
        }
        manager.player1_panel = Side("player1_panel");
        manager.player2_panel = Side("player2_panel");
        Btn("Restart", manager.gameOverUI.transform, manager.restart);
        Btn("Menu", manager.gameOverUI.transform, manager.menu);
        Btn("Quit", manager.gameOverUI.transform, manager.quit);
    }
}
