// The example host: it does the engine's part for the scripts in src/ through the stand-in in
// stubs/. It builds the three levels in code, loads Title, runs frames of 1/60 s from commands
// typed one a line, and prints the screen as text after each.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Play
{
    public static void Main()
    {
        start();
        Console.Write(screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(command(line));
        }
    }

    /// <summary>
    /// Sets the frame length before any script runs, then registers the three builders and loads
    /// Title. Called outside a frame, LoadLevel builds Title at once and sends Awake. registerLevel
    /// replaces a builder under the same name, so calling this again just restarts at Title, as
    /// each GameTests constructor does.
    /// </summary>
    public static void start()
    {
        Time.deltaTime = 1f / 60f;
        Engine.registerLevel("Title", buildTitle);
        Engine.registerLevel("GameScreen", buildGameScreen);
        Engine.registerLevel("Results", buildResults);
        Application.LoadLevel("Title");
    }

    /// <summary>
    /// Runs one command and returns the screen after it, or a usage line and no frame.
    /// </summary>
    public static string command(string line)
    {
        // Splitting drops runs of spaces, so "wait   0.5" still gives two words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0f;
        // The word's index minus one is the axis: "left" gives -1, "wait" 0 and "right" 1. An
        // unknown word, another word count or an unreadable number gives -2, which the branches
        // below turn into the usage line; "fire 2" is rejected this way.
        int axis = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)
            ? Array.IndexOf(new[] { "left", "wait", "right" }, words[0]) - 1 : -2;
        // The button is held for one frame and released in the next, so the next fire command is a
        // new press; the controller counts a held button only once.
        if (words.Length == 1 && words[0] == "fire")
        {
            Input.setButton("Fire", true);
            Engine.runFrame();
            Input.setButton("Fire", false);
            Engine.runFrame();
        }
        else if (axis >= -1 && seconds >= 0f)
        {
            Input.setAxisRaw("Horizontal", axis);
            // Time becomes a whole number of frames, rounded: "right 0.5" is 0.5 × 60 = 30 frames.
            // "wait 0.001" rounds to 0 frames and only prints the screen.
            for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0; frame--)
            {
                Engine.runFrame();
            }
            // The axis is cleared so that a later fire or wait does not keep moving the ship.
            Input.setAxisRaw("Horizontal", 0f);
        }
        else
        {
            return "usage: left S | right S | wait S | fire\n";
        }
        return screen();
    }

    /// <summary>
    /// Gives the level name, then one line per active object in creation order. Hidden objects are
    /// left out. Positions use two decimals with a '.' in any culture, for example "  Player (0.00,
    /// -4.00)".
    /// </summary>
    public static string screen()
    {
        StringBuilder text = new StringBuilder(Application.loadedLevelName + "\n");
        foreach (GameObject gameObject in Engine.m_objects)
        {
            if (gameObject.activeSelf)
            {
                Vector3 position = gameObject.transform.position;
                text.AppendFormat(CultureInfo.InvariantCulture, "  {0} ({1:0.00}, {2:0.00})", gameObject.name, position.x, position.y);
                UILabel label = gameObject.GetComponent<UILabel>();
                UISprite sprite = gameObject.GetComponent<UISprite>();
                if (label != null)
                {
                    text.AppendFormat(" label \"{0}\"", label.text);
                }
                if (sprite != null)
                {
                    text.AppendFormat(CultureInfo.InvariantCulture, " alpha {0:0.00}", sprite.alpha);
                }
                text.Append('\n');
            }
        }
        return text.ToString();
    }

    /// <summary>
    /// The Fade object's sprite is wired to its FadeScript with a straight curve from 0 to 1 over
    /// one unit of time.
    /// </summary>
    private static void buildTitle()
    {
        new GameObject("GameController").AddComponent<GameControllerScript>();
        new GameObject("TitleFlow").AddComponent<TitleFlowScript>();
        GameObject fade = new GameObject("Fade");
        UISprite sprite = fade.AddComponent<UISprite>();
        FadeScript fadeScript = fade.AddComponent<FadeScript>();
        fadeScript.m_fadeSprite = sprite;
        fadeScript.m_fadeCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    }

    /// <summary>
    /// Objects are made in this order, which is also the order of Awake, Start and Update and of
    /// the printed screen. The m_OOBx of 4 matches where the ship stops in the tests.
    /// </summary>
    private static void buildGameScreen()
    {
        LevelScript level = new GameObject("Level").AddComponent<LevelScript>();
        level.m_OOBx = 4f;
        level.m_OOBy = 5f;
        new GameObject("GameController").AddComponent<GameControllerScript>();
        new GameObject("ScoreMonitor").AddComponent<ScoreMonitorScript>();
        GameObject score = new GameObject("Score");
        score.AddComponent<UILabel>();
        score.AddComponent<ScoreLabelScript>();
        GameObject bullets = new GameObject("InvaderBullets");
        InvadenerBulletManagerScript bulletManager = bullets.AddComponent<InvadenerBulletManagerScript>();
        // Three bullets are pooled under InvaderBullets, all starting at the origin.
        for (int i = 0; i < 3; i++)
        {
            collider("InvaderBullet", bullets, 0f, 0f, 0.1f).AddComponent<InvadenerBulletScript>().m_speed = 4f;
        }
        GameObject wave = new GameObject("Wave");
        WaveScript waveScript = wave.AddComponent<WaveScript>();
        waveScript.m_speed = 1f;
        waveScript.m_bulletManager = bulletManager;
        // This makes five invaders at x from -2 to 2 and y 3, in index order. Their parent is
        // Wave, but positions are world positions, so moving Wave would not move them.
        for (int x = -2; x <= 2; x++)
        {
            collider("Invader", wave, x, 3f, 0.4f).AddComponent<InvadenerScript>();
        }
        PlayerBulletScript playerBullet = collider("PlayerBullet", null, 0f, 0f, 0.1f).AddComponent<PlayerBulletScript>();
        playerBullet.m_speed = 10f;
        // The ship starts at (0, -4), below the middle invader, and is handed the single player
        // bullet.
        PlayerScript player = collider("Player", null, 0f, -4f, 0.4f).AddComponent<PlayerScript>();
        player.m_speed = 5f;
        player.m_bullet = playerBullet;
        GameFlowScript gameFlow = new GameObject("GameFlow").AddComponent<GameFlowScript>();
        gameFlow.m_wave = waveScript;
        gameFlow.m_player = player;
    }

    private static void buildResults()
    {
        new GameObject("GameController").AddComponent<GameControllerScript>();
        new GameObject("ResultFlow").AddComponent<ResultFlowScript>();
    }

    /// <summary>
    /// Makes a named object at (x, y) with an optional parent; a null parent leaves it at the top
    /// level. It gets a circle of the given radius. Two circles meet when their centres are closer
    /// than the sum of the radii: bullet 0.1 plus invader 0.4 meet inside 0.5.
    /// </summary>
    private static GameObject collider(string name, GameObject parent, float x, float y, float radius)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0f);
        gameObject.transform.parent = parent?.transform;
        gameObject.AddComponent<CircleCollider2D>().radius = radius;
        return gameObject;
    }
}
