// The start: builds one scene from the game's classes, as the engine's scene loader would, and
// hands standard input to the engine stand-in's loop. Usage: level [INDEX] | final | online
using System;
using System.Collections.Generic;
using UnityEngine;

// With no argument the switch gets the empty string, so it falls to the usage message and the
// program exits with code 2 without running the engine.
switch (args.Length > 0 ? args[0] : "")
{
    // The level index defaults to 1, and a second argument that is not a whole number makes
    // int.Parse throw before any scene is built.
    case "level": Scenes.Level(args.Length > 1 ? int.Parse(args[1]) : 1); break;
    case "final": Scenes.Final(); break;
    case "online": Scenes.Online(); break;
    default: Console.Error.WriteLine("usage: level [INDEX] | final | online"); return 2;
}
// Runs only what was just built, since each GameObject constructor adds itself to the engine's
// scene, and reads commands from standard input until a scene loads or input ends.
Engine.Run(Console.In);
return 0;

/// <summary>The scenes, with their public fields set as the Inspector would; each returns its objects by name.</summary>
public static class Scenes
{
    /// <summary>
    /// Each scene method replaces this and returns it, and Add fills it; a repeated name would
    /// replace the earlier entry here, though both objects stay in the scene.
    /// </summary>
    static Dictionary<string, GameObject> built;

    /// <summary>
    /// A level: the player on a track with bonus dots, a cannon before a gap that only its throw
    /// clears, a deadly obstacle in the gap, and the finish on the ground after it.
    /// </summary>
    public static Dictionary<string, GameObject> Level(int index)
    {
        built = new Dictionary<string, GameObject>();
        // This is set while building, before Engine.Run starts any component, so every Start
        // already sees the index.
        Application.loadedLevel = index;
        GameObject camera = Add("Main Camera", 0, 5, -10);
        camera.AddComponent<Camera>();
        Vignetting vignetting = camera.AddComponent<Vignetting>();

        GameObject player = Add("Player", 0, 1, 0);
        CharacterController controller = player.AddComponent<CharacterController>();
        player.AddComponent<CharacterMotor>();
        NewCon newCon = player.AddComponent<NewCon>();
        Boost boost = player.AddComponent<Boost>();
        boost.player1 = controller;
        boost.NewCon = newCon;
        boost.Vignetting = vignetting;
        GravityJump gravityJump = player.AddComponent<GravityJump>();
        gravityJump.check = controller;
        gravityJump.NewCon = newCon;
        gravityJump.effect = player.AddComponent<ParticleEmitter>();
        player.AddComponent<Animation>();
        AnimazioneSalto animazioneSalto = player.AddComponent<AnimazioneSalto>();
        animazioneSalto.giocatore = controller;
        animazioneSalto.salto = new AnimationClip { name = "salto" };
        player.AddComponent<Valori>();
        // This lowers soglia from 50 to 25; on CharacterMotor's acceleration of 10 per second
        // alone, forward speed passes 25 about 2.5 s in, near the 125th fixed step.
        player.AddComponent<SonicBoom>().soglia = 25;

        Add("HUD", 0, 0, 1, 1, 2).AddComponent<GUIratio>();
        GameObject floating = Add("Float", 5, 2, 10);
        floating.AddComponent<Rigidbody>();
        floating.AddComponent<ForceUp>();
        Add("Pause").AddComponent<PauseTime>();

        // Ground spans z -5 to 55 with its top at y 0, so the player, whose feet start at y 1,
        // falls onto it within the first frames.
        Box("Ground", false, 0, -0.5f, 25, 10, 1, 60);
        for (int i = 1; i <= 3; i++)
        {
            // Dots sit at z 10, 20 and 30 and reach from y -0.5 to 1.5, so a player running with
            // feet at y 0 passes through each trigger.
            GameObject dot = Box("Dot " + i, true, 0, 0.5f, 10 * i, 2, 2, 2);
            dot.AddComponent<Renderer>();
            dot.AddComponent<NewScore>();
        }
        // This trigger covers z 45 to 50 and y -1 to 3, just before Ground ends at z 55.
        GameObject cannon = Box("Cannon", true, 0, 1, 47.5f, 10, 4, 5);
        cannon.transform.rotation = Quaternion.AngleAxis(30, new Vector3(-1, 0, 0));
        cannon.AddComponent<AudioSource>();
        cannon.AddComponent<Cannon>().potenza = 2;
        // The gap runs from z 55, where Ground ends, to z 95, where Landing begins; this trigger
        // fills it from y -10 to -2, so a fall into the gap meets it.
        Box("Obstacle", true, 0, -6, 75, 10, 8, 40).AddComponent<Death>();
        Box("Landing", false, 0, -0.5f, 545, 10, 1, 900);

        // Finish covers z 129 to 131 and y -1 to 41, so crossing z 130 at any of those heights
        // enters it.
        FadeAndLoad finish = Box("Finish", true, 0, 20, 130, 10, 42, 2).AddComponent<FadeAndLoad>();
        finish.pianofade = Add("Fade").AddComponent<Renderer>();
        finish.fondopunti = Add("Points backdrop");
        finish.fondopunti.AddComponent<Renderer>().enabled = false;
        finish.colore = Color.black;
        finish.colore3 = Color.white;

        LoadAndScore_legacy score = Add("Score").AddComponent<LoadAndScore_legacy>();
        score.livello = index;
        score.altezzamorte = -20;
        score.giocatore = player.transform;
        score.scorecamera = Add("Score Camera").AddComponent<Camera>();
        score.testovelocita = Text("Speed text");
        score.testodistanza = Text("Distance text");
        score.testobonus = Text("Bonus text");
        score.testogold = Text("Gold text");
        score.testopunti = Text("Points text");
        score.colorgold = new Color(1, 0.8f, 0);
        score.colorbonus = new Color(0, 0.6f, 1);
        return built;
    }

    /// <summary>The final score screen.</summary>
    public static Dictionary<string, GameObject> Final()
    {
        built = new Dictionary<string, GameObject>();
        GameObject text = Add("Final score");
        FinalScoreText finalScore = text.AddComponent<FinalScoreText>();
        finalScore.finalscore = text.AddComponent<TextMesh>();
        // Here pianofade is the GameObject itself, while in Level it is a Renderer.
        finalScore.pianofade = Add("Fade");
        finalScore.pianofade.AddComponent<Renderer>();
        finalScore.colore = Color.black;
        return built;
    }

    /// <summary>The online screen: high scores, session, session push and tweet on one object.</summary>
    public static Dictionary<string, GameObject> Online()
    {
        built = new Dictionary<string, GameObject>();
        // Every component goes on this one object, so a GetComponent call from any of them finds
        // the others.
        GameObject online = Add("Online");
        online.AddComponent<login_script>();
        online.AddComponent<GUIText>();
        online.AddComponent<HSController>();
        online.AddComponent<Startsession>();
        online.AddComponent<Twitter>();
        online.AddComponent<SessionPusher>();
        return built;
    }

    static GameObject Add(string name, float x = 0, float y = 0, float z = 0, float width = 1, float height = 1, float length = 1)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        g.transform.localScale = new Vector3(width, height, length);
        built[name] = g;
        return g;
    }

    static GameObject Box(string name, bool trigger, float x, float y, float z, float width, float height, float length)
    {
        GameObject g = Add(name, x, y, z, width, height, length);
        g.AddComponent<BoxCollider>().isTrigger = trigger;
        return g;
    }

    static TextMesh Text(string name)
    {
        GameObject g = Add(name);
        g.AddComponent<Renderer>();
        return g.AddComponent<TextMesh>();
    }
}
