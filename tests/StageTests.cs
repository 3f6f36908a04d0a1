// Each test lays out the stage as the example does, plays it through the stand-in's frame step,
// and asserts what the game's scripts computed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Engine and the scripts' static fields are shared by every test, which is why tests run one at a
/// time and each instance rebuilds the stage in its constructor.
/// </summary>
public class StageTests
{
    readonly tama_teki_gen gen;

    public StageTests()
    {
        // These static fields outlive a Build, so each test sets them back; the boss test below
        // expects hp to return to 30 by itself once the boss dies.
        boss_co.hp = 30;
        tama_teki_gen.x = 0;
        tama_teki_gen.y = -1;
        Stage.Build();
        gen = GameObject.Find("gen").GetComponent<tama_teki_gen>();
    }

    static Vector3 At(string name) => GameObject.Find(name).transform.position;
    static float Fill(string name) => GameObject.Find(name).GetComponent<Image>().fillAmount;
    /// <summary>
    /// Unlike Find, this also counts inactive objects, and Instantiate's copies share their
    /// template's name, so it gathers every bullet of a kind still in the scene.
    /// </summary>
    static List<GameObject> All(string name) => Engine.scene.Where(g => g.name == name).ToList();

    static void Near(float x, float y, Vector3 p, int precision = 3)
    {
        Assert.Equal(x, p.x, precision);
        Assert.Equal(y, p.y, precision);
    }

    /// <summary>
    /// The copy joins the scene at once, but its Start and first Update wait for the next frame.
    /// </summary>
    static GameObject Place(GameObject prefab, Vector3 at, float dx = 0)
    {
        var o = Object.Instantiate(prefab);
        o.transform.position = new Vector3(at.x + dx, at.y, 0);
        return o;
    }

    static GameObject Shoot(GameObject target) =>
        Place(GameObject.Find("gun").GetComponent<tama_jiki_gen>().tama_jiki_pre, target.transform.position);

    // Frames played until done, at most 2000.
    static int Until(System.Func<bool> done, params KeyCode[] keys)
    {
        int frames = 0;
        for (; !done() && frames < 2000; frames++) Stage.Play(1, keys);
        return frames;
    }

    [Fact]
    public void ArrowsMoveTheShipAFifthAFrameUpToItsBounds()
    {
        // Way checks one 0.2 step, then holds 60 more frames to reach the bound, allowing one step
        // past it; each call starts where the last left jiki, so Down runs from near y 4 to -4.
        void Way(KeyCode key, float dx, float dy, float from, float to)
        {
            var p = At("jiki");
            Stage.Play(1, key);
            Assert.Equal(p.x + dx, At("jiki").x, 3);
            Assert.Equal(p.y + dy, At("jiki").y, 3);
            Stage.Play(60, key);
            Assert.InRange(dx != 0 ? At("jiki").x : At("jiki").y, from - 0.001f, to + 0.001f);
        }
        Way(KeyCode.UpArrow, 0, 0.2f, 4f, 4.2f);
        Way(KeyCode.DownArrow, 0, -0.2f, -4.2f, -4f);
        Way(KeyCode.LeftArrow, -0.2f, 0, -7.7f, -7.5f);
        Way(KeyCode.RightArrow, 0.2f, 0, -1f, -0.8f);
    }

    [Fact]
    public void SpaceFiresFromTheShipEveryQuarterSecondAndShotsFlyRightTillNine()
    {
        Stage.Play(20, KeyCode.UpArrow);
        Stage.Play(1, KeyCode.Space);
        var shot = All("tama_jiki_pre")[0];
        Assert.Equal(At("jiki"), shot.transform.position);
        Assert.True(GameObject.Find("gun").GetComponent<AudioSource>().isPlaying);
        // The second shot appears 16 frames after the first, by which time the first has moved 16
        // × 0.3 from x -6, to -1.2.
        Assert.Equal(16, Until(() => All("tama_jiki_pre").Count == 2, KeyCode.Space));
        Assert.Equal(-6 + 16 * 0.3f, shot.transform.position.x, 3);
        Until(() => shot == null);
        // Destroy only marks the object, so the destroyed shot's last position can still be read.
        Assert.InRange(shot.transform.position.x, 9f, 9.3f);
        GameObject.Find("jiki").SetActive(false);
        Stage.Play(60, KeyCode.Space);
        Assert.Empty(All("tama_jiki_pre"));
    }

    [Fact]
    public void EnemiesFlyTheirTypesAndDieOfPlayerShots()
    {
        gen.Stop();
        GameObject teki1 = GameObject.Find("teki1"), teki2 = GameObject.Find("teki2"), teki3 = GameObject.Find("teki3");
        Stage.Play(60);
        Assert.Equal(7f, teki1.transform.position.x, 1);
        Near(6, 1, teki2.transform.position);
        Near(6.5f, -2.5f, teki3.transform.position);
        Until(() => teki2 == null && teki3 == null);
        Assert.InRange(teki2.transform.position.y, 6f, 6.05f);
        Assert.InRange(teki3.transform.position.y, -6.05f, -6f);
        Assert.Equal(7f, teki1.transform.position.x, 1);

        var co = teki1.GetComponent<teki_co>();
        var shot = Shoot(teki1);
        Stage.Play(1);
        Assert.Equal(2, co.hp);
        Assert.True(shot == null);
        for (int i = 0; i < 2; i++, Stage.Play(1)) Shoot(teki1);
        Assert.Equal(0, co.hp);
        Assert.True(teki1.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("Untagged", teki1.tag);
        // Until counts from the frame after the killing shot, so with the 1 added, teki1
        // disappears on the 30th frame counting that one.
        Assert.Equal(30, 1 + Until(() => teki1 == null));
    }

    [Fact]
    public void EnemiesFireEachFromItselfTillDead()
    {
        var fired = new Dictionary<string, string>();
        for (int frame = 1; frame <= 125; frame++)
        {
            Stage.Play(1);
            foreach (var (bullet, teki) in new[] { ("tama_teki_pre", "teki1"), ("tama_teki_pre2", "teki2"), ("tama_teki_pre3", "teki3") })
                if (All(bullet).Any(b => b.transform.position.Equals(At(teki))))
                    fired[teki] = fired.GetValueOrDefault(teki) + frame + " ";
        }
        Assert.Equal("1 51 101 ", fired["teki1"]);
        Assert.Equal("1 61 121 ", fired["teki2"]);
        Assert.Equal("1 61 121 ", fired["teki3"]);

        GameObject straight = All("tama_teki_pre")[0], homing = All("tama_teki_pre2")[0], aimed = All("tama_teki_pre3")[0];
        Vector3 s0 = straight.transform.position, a0 = aimed.transform.position, jiki = At("jiki");
        Stage.Play(1, KeyCode.UpArrow);
        Vector3 a1 = aimed.transform.position;
        Stage.Play(2, KeyCode.UpArrow);
        Near(s0.x - 0.45f, s0.y, straight.transform.position);
        // The aimed bullet keeps the step it took first, and the zero cross product below puts
        // that step on the line from where it was fired toward jiki's position at that time.
        Near(a1.x + 2 * (a1.x - a0.x), a1.y + 2 * (a1.y - a0.y), aimed.transform.position);
        Assert.Equal(0, (a1.x - a0.x) * (jiki.y - a0.y) - (a1.y - a0.y) * (jiki.x - a0.x), 3);

        float Far(Vector3 p) => (float)System.Math.Sqrt((p.x - jiki.x) * (p.x - jiki.x) + (p.y - jiki.y) * (p.y - jiki.y));
        Vector3 h = homing.transform.position;
        jiki = At("jiki");
        Stage.Play(1);
        Assert.Equal(Far(h) - 0.1f, Far(homing.transform.position), 3);
        homing.transform.position = new Vector3(-2.5f, 1, 0);
        Stage.Play(1);
        // Moved to x -2.5, the homing bullet steps 0.3 straight left rather than closing 0.1 on
        // jiki as it did a frame before.
        Near(-2.8f, 1, homing.transform.position);

        // With teki1 gone, no straight bullet is found past x 6.9, near where teki1 stood.
        Object.Destroy(GameObject.Find("teki1"));
        for (int frame = 0; frame < 60; frame++, Stage.Play(1))
            Assert.DoesNotContain(All("tama_teki_pre"), b => b.transform.position.x > 6.9f);
    }

    [Fact]
    public void BossComesInWeavesFiresSpreadsAndDiesIntoItsScene()
    {
        var boss = GameObject.Find("boss");
        Stage.Play(20, KeyCode.UpArrow);
        Assert.Null(GameObject.Find("boss_bar"));
        Until(() => boss.transform.position.x <= 7);
        Near(7, 0, boss.transform.position);
        float y = boss.transform.position.y;
        Stage.Play(10);
        Assert.True(GameObject.Find("boss_bar") && GameObject.Find("boss_bar_base"));
        // Ten frames at x 7 move the boss 0.3 in y.
        Assert.Equal(y + 0.3f, boss.transform.position.y, 3);

        var before = All("tama_teki_pre4");
        var volley = before;
        Until(() => (volley = All("tama_teki_pre4").Except(before).ToList()).Any());
        Assert.InRange(volley.Count, 5, 6);
        Assert.All(volley, b => Near(boss.transform.position.x, boss.transform.position.y, b.transform.position, 1));
        Stage.Play(1);
        // After one frame each bullet of the volley has a y of its own, so they spread.
        Assert.Equal(volley.Count, volley.Select(b => b.transform.position.y).Distinct().Count());

        Shoot(boss);
        Stage.Play(1);
        Assert.Equal(29, boss_co.hp);
        // One hit takes hp from 30 to 29 and the bar to 29/30, about 0.967.
        Assert.Equal(1 - 0.033f, Fill("boss_bar"), 3);
        boss_co.hp = 1;
        Shoot(boss);
        Stage.Play(1);
        Assert.True(boss.GetComponent<ParticleSystem>().isPlaying);
        Assert.Null(GameObject.Find("gen"));
        // The scene is asked 300 frames after the kill, counting the killing frame, and hp is back
        // at 30 for the next stage.
        Assert.Equal(300, 1 + Until(() => Engine.sceneAsked != null));
        Assert.Equal("Clear", Engine.sceneAsked);
        Assert.Equal(30, boss_co.hp);
    }

    static void Hit(GameObject prefab, int times)
    {
        for (int i = 0; i < times; i++, Stage.Play(1)) Place(prefab, At("jiki"));
    }

    [Fact]
    public void EnemyBulletsTakeTheShipsHpTillGameOver()
    {
        var jiki = GameObject.Find("jiki").GetComponent<jiki_co>();
        var bullet = Place(gen.tama_teki_pre, At("jiki"));
        Stage.Play(1);
        Assert.Equal(4, jiki.hp);
        // One hit takes hp from 5 to 4 and the bar to 0.8.
        Assert.Equal(0.8f, Fill("bar"), 3);
        Assert.True(bullet == null);
        Assert.Null(GameObject.Find("gameover"));
        Hit(gen.tama_teki_pre, 4);
        Assert.Null(GameObject.Find("jiki"));
        Assert.True(GameObject.Find("gameover") && GameObject.Find("button_c") && GameObject.Find("button_t"));
    }

    [Fact]
    public void CRaisesTheGuardForThreeSecondsAndItStopsBullets()
    {
        gen.Stop();
        var jiki = GameObject.Find("jiki").GetComponent<jiki_co>();
        Stage.Play(1, KeyCode.C);
        Stage.Play(5, KeyCode.UpArrow);
        Assert.Equal(At("jiki"), At("guard"));
        Assert.Equal(0.8f, Fill("guardbar"), 3);
        // Placed 0.9 right of jiki, the bullet is within 1.2 of the guard's centre but not within
        // 0.6 of jiki's, so only the guard's circle overlaps it.
        var bullet = Place(gen.tama_teki_pre, At("jiki"), 0.9f);
        Stage.Play(1);
        Assert.True(bullet == null);
        Assert.Equal(5, jiki.hp);
        // The 7 counts the frames already played since C was pressed, so the guard lasts 181 or
        // 182 frames, about three seconds.
        Assert.InRange(7 + Until(() => GameObject.Find("guard") == null), 181, 182);
    }

    [Fact]
    public void TheRecoveryItemDriftsLeftAndGivesBackHp()
    {
        gen.Stop();
        var jiki = GameObject.Find("jiki").GetComponent<jiki_co>();
        Hit(gen.tama_teki_pre, 1);
        var item = GameObject.Find("recover");
        float x = item.transform.position.x;
        Stage.Play(1);
        Assert.Equal(x - 0.1f, item.transform.position.x, 3);
        item.transform.position = new Vector3(At("jiki").x + 1.5f, 0, 0);
        Until(() => item == null);
        Assert.Equal(5, jiki.hp);
        Assert.Equal(1f, Fill("bar"), 3);
    }

    [Fact]
    public void BackgroundsScrollAndWrap()
    {
        var back = GameObject.Find("back").transform;
        var back1 = GameObject.Find("back1").transform;
        Stage.Play(1);
        Near(-0.15f, 0, back.position);
        Near(12.1f, -9, back1.position);
        back.position = new Vector3(-17.7f, 0, 0);
        // From these spots one frame takes back to x 17.3 and back1 to its start at x 12.
        back1.position = new Vector3(864.95f, -9, 0);
        Stage.Play(1);
        Near(17.3f, 0, back.position);
        Near(12, -9, back1.position);
    }

    [Fact]
    public void MusicSwitchesToTheBossTheme()
    {
        var music = GameObject.Find("music").GetComponent<AudioSource>();
        Stage.Play(1);
        Assert.True(music.isPlaying);
        Assert.Equal("bgm_n", music.clip.name);
        var boss = GameObject.Find("boss").transform;
        // The boss theme is playing on the frame after the boss passes x 7.
        Until(() => boss.position.x < 7);
        Stage.Play(1);
        Assert.True(music.isPlaying);
        Assert.Equal("bgm_b", music.clip.name);
    }

    [Fact]
    public void ButtonsKeysAndSceneChangesAskForScenes()
    {
        Hit(gen.tama_teki_pre, 5);
        Stage.Play(1, KeyCode.B);
        Assert.Equal("ExStage", Engine.sceneAsked);

        Stage.Build();
        Hit(GameObject.Find("gen").GetComponent<tama_teki_gen>().tama_teki_pre, 5);
        boss_co.hp = 12;
        Stage.Click("button_c");
        Assert.Equal(Stage.Name, Engine.sceneAsked);
        // Clicking button_c also sets the boss's static hp back to 30.
        Assert.Equal(30, boss_co.hp);

        Engine.Clear();
        new GameObject("title").AddComponent<scenechange>().sceneName = "Title";
        Stage.Play(1);
        Assert.Equal("Title", Engine.sceneAsked);
    }

    [Fact]
    public void TheGuardGaugeAllowsSixRaises()
    {
        gen.Stop();
        // The frame without C between presses releases the key, so each press is a new GetKeyDown;
        // five presses empty the gauge, the next still raises the guard and the one after does
        // not.
        for (int i = 0; i < 5; i++, Stage.Play(1)) Stage.Play(1, KeyCode.C);
        Assert.Equal(0, Fill("guardbar"), 3);
        Stage.Play(200);
        Stage.Play(1, KeyCode.C);
        Assert.NotNull(GameObject.Find("guard"));
        Stage.Play(200);
        Stage.Play(1, KeyCode.C);
        Assert.Null(GameObject.Find("guard"));
    }

    [Fact]
    public void TheBossWeaveTurnsAfterItsCountOfFrames()
    {
        string Runs(KeyCode toward)
        {
            // Each call starts from a fresh stage; the two calls differ only in which way jiki is
            // held for 20 frames first.
            Stage.Build();
            Stage.Play(20, toward);
            var boss = GameObject.Find("boss").transform;
            Until(() => boss.position.x <= 7);
            string runs = "";
            for (int frame = 0; frame < 200; frame++)
            {
                float x = boss.position.x;
                Stage.Play(1);
                runs += boss.position.x < x ? "-" : "+";
            }
            // Splitting at each change of direction turns "---++" into "--- ++" and then into the
            // run lengths "3 2".
            return string.Join(" ", runs.Replace("-+", "- +").Replace("+-", "+ -").Split(' ').Select(r => r.Length));
        }
        Assert.StartsWith("50 70 ", Runs(KeyCode.UpArrow));
        Assert.StartsWith("40 ", Runs(KeyCode.DownArrow));
    }

    [Fact]
    public void BarragesSpreadInStepsAndWrap()
    {
        // One frame first lets every script's Start run before the barrages are called outside any
        // frame.
        Stage.Play(1);
        void Volley(System.Action barrage, params float[] steps)
        {
            GameObject.Find("boss").transform.position = new Vector3(5, 0, 0);
            // These statics are shared by the barrages and survive each call, so every volley
            // starts them from (0, -1).
            tama_teki_gen.x = 0;
            tama_teki_gen.y = -1;
            var before = All("tama_teki_pre4");
            barrage();
            var shots = All("tama_teki_pre4").Except(before).ToList();
            Stage.Play(1);
            Assert.Equal(steps.Length / 2, shots.Count);
            // Shots made outside a frame take their first step in the Play above, landing at 5
            // plus a tenth of each listed x and at a tenth of each listed y.
            for (int i = 0; i < shots.Count; i++) Near(5 + steps[2 * i] / 10, steps[2 * i + 1] / 10, shots[i].transform.position);
        }
        Volley(gen.typea, 0, -1, -0.2f, -0.8f, -0.4f, -0.6f, -0.6f, -0.4f, -0.8f, -0.2f, -1, 0);
        Volley(gen.typeb, 0, -1, -0.4f, -0.6f, -0.8f, -0.2f, -1, 0.2f, -1, 0.6f);
        Volley(gen.typec, 0, -1, -0.6f, -0.4f, -1, 0.2f, -1, 0.8f, -1, -1);
    }
}
