// Each test lays out the stage as the example does, plays it through the stand-in's frame step,
// and asserts what the game's scripts computed.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StageTests
{
    readonly tama_teki_gen gen;

    public StageTests()
    {
        boss_co.hp = 30;
        tama_teki_gen.x = 0;
        tama_teki_gen.y = -1;
        Stage.Build();
        gen = GameObject.Find("gen").GetComponent<tama_teki_gen>();
    }

    static Vector3 At(string name) => GameObject.Find(name).transform.position;
    static float Fill(string name) => GameObject.Find(name).GetComponent<Image>().fillAmount;
    static System.Collections.Generic.List<GameObject> All(string name) => Engine.scene.Where(g => g.name == name).ToList();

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
}
