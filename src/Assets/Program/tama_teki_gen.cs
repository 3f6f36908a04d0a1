/*
 * Schedules all enemy fire from one frame counter. Regular enemies, found by tag at start, shoot
 * on fixed frame intervals. Every 130 frames the boss gets a window of four volleys, each using
 * one of three fan patterns chosen at random. The static x and y carry the fan direction between
 * bullets, and tama_co5 copies them when each boss bullet is created.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class tama_teki_gen : MonoBehaviour
{
    //ƒvƒŒƒnƒu‚ğŠi”[‚·‚é•Ï”
    public GameObject tama_teki_pre;
    public GameObject tama_teki_pre2;
    public GameObject tama_teki_pre3;
    public GameObject tama_teki_pre4;
    /// <summary>
    /// Frames since start; every schedule is a modulus of it or an offset from it.
    /// </summary>
    private int co;
    private int basetime;
    /// <summary>
    /// Copied from boss_co.hp once, when this component is created, and not read again.
    /// </summary>
    private int hp = boss_co.hp;
    private bool boss = false;

    //“G‚Ì”z—ñ
    GameObject[] teki;
    GameObject[] teki2;
    GameObject[] teki3;
    GameObject[] teki4;

    GameObject jiki;//jiki”z—ñ

    GameObject go1,go2,go3,go4;

    float random;

    public static float x = 0;
    public static float y = -1;
    // Start is called before the first frame update
    void Start()
    {

        //“G‚ğæ“¾
        teki = GameObject.FindGameObjectsWithTag("enemy");
        teki2 = GameObject.FindGameObjectsWithTag("enemy2");
        teki3 = GameObject.FindGameObjectsWithTag("enemy3");
        teki4 = GameObject.FindGameObjectsWithTag("enemy4");
        //jiki‚ğæ“¾
        jiki = GameObject.Find("jiki");

    }

    //Å—244
    // Update is called once per frame
    void Update()
    {

        // co starts at 0, so every group fires on the first frame. enemy then shoots every 50
        // frames, enemy2 and enemy3 every 60.
        if (co % 50 == 0 && teki != null && jiki != null)
        {
            for (int i = 0; i < teki.Length; i++)
            {
                if (teki[i] != null)
                {
                    GameObject tama_teki = Instantiate(tama_teki_pre);
                    float x = teki[i].transform.position.x;
                    float y = teki[i].transform.position.y;
                    tama_teki.transform.position = new Vector3(x, y, 0);
                }

            }
        }


        if (co % 60 == 0 && teki2 != null && jiki != null)
        {
            for (int i = 0; i < teki2.Length; i++)
            {
                if (teki2[i] != null)
                {
                    GameObject tama_teki = Instantiate(tama_teki_pre2);
                    float x = teki2[i].transform.position.x;
                    float y = teki2[i].transform.position.y;
                    tama_teki.transform.position = new Vector3(x, y, 0);
                }
            }
        }

        if (co % 60 == 0 && teki3 != null && jiki != null)
        {
            for (int i = 0; i < teki3.Length; i++)
            {
                if (teki3[i] != null)
                {
                    GameObject tama_teki = Instantiate(tama_teki_pre3);

                    float x = teki3[i].transform.position.x;
                    float y = teki3[i].transform.position.y;
                    tama_teki.transform.position = new Vector3(x, y, 0);
                }
            }
        }

        // Example: at co 130, basetime becomes 130 and volleys fall at 160, 190, 220 and 250, the
        // last one clearing boss; the next window opens at 260.
        if (co % 130  == 0)
        {

            boss = true;
            basetime = co;
            random = Random.value;

        }

        if (hp > 0 && boss)
        {
            if (co == basetime + 30 || co == basetime + 60 || co == basetime + 90 || co == basetime + 120)
            {
                if (co == basetime + 120)
                {
                    boss = false;
                }

                // The bounds are exclusive, so a roll of exactly 0, 0.3, 0.7 or 1 fires nothing in
                // this window.
                if (random > 0.7 && random < 1.0 && teki4[0] != null)
                {
                    typea();
                }
                if (random > 0.3 && random < 0.7 && teki4[0] != null)
                {
                    typeb();
                }
                if (random > 0.0 && random < 0.3 && teki4[0] != null)
                {
                    typec();
                }


                
            }
        }

        co ++;
    }

    public void Stop()
    {
        // Deactivating the object halts Update, so no more bullets of any kind spawn.
        this.gameObject.SetActive(false);
    }

    public void typea()
    {
        for (int i = 0; i < 6; i++)
        {
            GameObject tama_boss = Instantiate(tama_teki_pre4);

            float bx = teki4[0].transform.position.x;
            float by = teki4[0].transform.position.y;
            tama_boss.transform.position = new Vector3(bx, by, 0);

            // Each bullet copies x and y when it is instantiated, so stepping them after each one
            // fans the volley. From x 0, y -1, the first two bullets get (0, -1) and (-0.2, -0.8).
            // The values carry over between volleys.
            x -= 0.2f; y += 0.2f;
            // y wraps back to -1 on reaching 1, and x resets to -1 on falling to -1.2, so the
            // direction keeps cycling.
            if (y >= 1)
            {
                y = -1;
            }
            if (x <= -1.2)
            {
                x = -1;
            }
        }
    }
    public void typeb()
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject tama_boss = Instantiate(tama_teki_pre4);

            float bx = teki4[0].transform.position.x;
            float by = teki4[0].transform.position.y;
            tama_boss.transform.position = new Vector3(bx, by, 0);

            // Same as typea, but with five bullets and steps of 0.4.
            x -= 0.4f; y += 0.4f;
            if (y >= 1)
            {
                y = -1;
            }
            if (x <= -1.2)
            {
                x = -1;
            }
        }
    }
    public void typec()
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject tama_boss = Instantiate(tama_teki_pre4);

            float bx = teki4[0].transform.position.x;
            float by = teki4[0].transform.position.y;
            tama_boss.transform.position = new Vector3(bx, by, 0);

            // Steps of 0.6 give the widest spread between bullets.
            x -= 0.6f; y += 0.6f;
            if (y >= 1)
            {
                y = -1;
            }
            if (x <= -1.2)
            {
                x = -1;
            }
        }
    }
}
