// The host's part, in place of Unity and the stage's scene: lays out the stage with the real
// script classes and their public fields wired, plays it frame by frame, and shows what a player sees.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps no state of its own: what Build makes lives in Engine.scene, which Play, Click and Show
/// then work on, and each Build replaces the whole stage.
/// </summary>
public static class Stage
{
    public const string Name = "Stage";

    public static void Build()
    {
        // Clearing first marks each earlier object and its components destroyed, so a reference
        // kept from the last stage compares equal to null afterwards.
        Engine.Clear();
        // A radius above zero gives the object a trigger circle; an object made with none never
        // takes part in contacts.
        var jiki = Put("jiki", -6, 0, "player", 0.4f);
        var ship = jiki.AddComponent<jiki_co>();
        ship.guard = Put("guard", -6, 0, radius: 1f);
        ship.guard.AddComponent<guard>();
        ship.bar = Bar("bar");
        ship.bar_base = Bar("bar_base");
        ship.guardbar = Bar("guardbar");
        ship.gameover = Put("gameover", 0, 0);
        ship.button_c = Button("button_c", Name);
        ship.button_t = Button("button_t", "Title");

        string[] tags = { "enemy", "enemy2", "enemy3" };
        for (int type = 1; type <= 3; type++)
        {
            // Type 1 starts at (10, 2), type 2 at (11, 0) and type 3 at (12, -2), each tagged by
            // its type.
            var teki = Put("teki" + type, 9 + type, 4 - 2 * type, tags[type - 1], 0.5f);
            var co = teki.AddComponent<teki_co>();
            co.type = type;
            co.hp = 3;
            teki.AddComponent<ParticleSystem>();
        }

        var gen = Put("gen", 0, 0);
        var boss = Put("boss", 20, 0, "enemy4", 1f);
        var bc = boss.AddComponent<boss_co>();
        bc.bar = Bar("boss_bar");
        bc.bar_base = Bar("boss_bar_base");
        bc.gen = gen;
        // The tests expect this scene to be asked for once the boss dies.
        bc.sceneName = "Clear";
        boss.AddComponent<ParticleSystem>();
        var tg = gen.AddComponent<tama_teki_gen>();
        tg.tama_teki_pre = Prefab<tama_co3>("tama_teki_pre", "bullet_en");
        tg.tama_teki_pre2 = Prefab<tama_co2>("tama_teki_pre2", "bullet_en");
        tg.tama_teki_pre3 = Prefab<tama_co4>("tama_teki_pre3", "bullet_en");
        tg.tama_teki_pre4 = Prefab<tama_co5>("tama_teki_pre4", "bullet_en");

        var gun = Put("gun", 0, 0);
        var tj = gun.AddComponent<tama_jiki_gen>();
        tj.tama_jiki_pre = Prefab<tama_co1>("tama_jiki_pre", "bullet_pl");
        tj.jiki = jiki;
        gun.AddComponent<AudioSource>();

        Put("back", 0, 0).AddComponent<back>();
        Put("back1", 12, -9).AddComponent<back1>();
        var music = Put("music", 0, 0).AddComponent<sound>();
        music.boss = boss;
        music.bgm_n = new AudioClip { name = "bgm_n" };
        music.bgm_b = new AudioClip { name = "bgm_b" };
        music.gameObject.AddComponent<AudioSource>().clip = music.bgm_n;
        Put("recover", 15, 0, "recover", 0.3f).AddComponent<recover>();
    }

    /// <summary>
    /// The GameObject constructor adds the object to Engine.scene, so build order is the order in
    /// which Start, Update and Find meet the objects.
    /// </summary>
    static GameObject Put(string name, float x, float y, string tag = "Untagged", float radius = 0)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        if (radius > 0) go.AddComponent<Collider2D>().radius = radius;
        return go;
    }

    static GameObject Bar(string name)
    {
        var bar = Put(name, 0, 0);
        bar.AddComponent<Image>();
        return bar;
    }

    static GameObject Button(string name, string sceneName)
    {
        var button = Put(name, 0, 0);
        button.AddComponent<clicktonext>().sceneName = sceneName;
        return button;
    }

    // A template handed to a script for Instantiate: not in the scene.
    static GameObject Prefab<T>(string name, string tag) where T : Component, new()
    {
        var pre = Put(name, 0, 0, tag, 0.2f);
        pre.AddComponent<T>();
        // The constructor has already put the template in the scene; left there, it would update
        // and collide as a live object, and Find would reach it before any copy.
        Engine.scene.Remove(pre);
        return pre;
    }

    // Holds the keys for that many frames, or until a scene is asked for.
    public static void Play(int frames, params KeyCode[] keys)
    {
        // The condition is checked before each frame, so Play(60) stops right after the frame in
        // which LoadScene took effect; by then Step has cleared the scene.
        for (int i = 0; i < frames && Engine.sceneAsked == null; i++) Engine.Step(keys);
    }

    // As the UI's onClick would, in a frame of its own.
    public static void Click(string name)
    {
        // Find sees only active objects, so a hidden or missing button is passed over and the
        // frame still runs; that step holds no keys, releasing any held before.
        GameObject.Find(name)?.GetComponent<clicktonext>().ButtonDown();
        Engine.Step();
    }

    public static string Show()
    {
        var shown = Engine.scene.Where(g => g.active).ToList();
        // Objects print in scene order, each coordinate to at most two decimals, so -5.8 prints as
        // -5.8 and 1/3 as 0.33.
        var line = string.Join(" ", shown.Select(g => $"{g.name}({g.transform.position.x:0.##},{g.transform.position.y:0.##})"));
        foreach (var g in shown)
        {
            var bar = g.GetComponent<Image>();
            var audio = g.GetComponent<AudioSource>();
            if (bar != null) line += $" | {g.name} {bar.fillAmount:0.###}";
            if (audio != null && audio.isPlaying && audio.clip != null) line += $" | music {audio.clip.name}";
            // A particle system has no stop here, so a burst stays reported for as long as its
            // object is shown.
            if (g.GetComponent<ParticleSystem>()?.isPlaying == true) line += $" | burst {g.name}";
        }
        // After a load, Step has already emptied the scene, so the line is then empty and only the
        // scene part is printed.
        return Engine.sceneAsked == null ? line : line + $" | scene {Engine.sceneAsked}";
    }
}
