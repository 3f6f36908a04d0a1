/*
 * Controls the player ship. Arrow keys move it inside a box on the left of the field, and C raises
 * a guard shield for span seconds while draining a gauge. Trigger hits from enemy bullets or
 * recover items change hp and its bar. At zero hp the ship deactivates itself and the game-over
 * text and buttons appear.
 */
using UnityEngine;
using UnityEngine.UI;//UIÅ—p

using UnityEngine.SceneManagement;//ÉÇÅ[ÉhÇégÇ€Ç∆Ç´

public class jiki_co : MonoBehaviour
{
    public int hp = 5;//hp

    /// <summary>
    /// Guard charges. With the &gt;= 0 test, a start of 5 allows six activations (5 down to 0).
    /// </summary>
    private int co = 5;//ãZÉQÅ[ÉW

    /// <summary>
    /// Seconds the guard stays up after the latest activation.
    /// </summary>
    private float span = 3f;

    public string sceneName;

    public GameObject guard;

    private int bosshp = boss_co.hp;

    private float delta;
    private bool guarding = false;

    public GameObject guardbar;

    public GameObject button_c;
    public GameObject button_t;
    public GameObject gameover;

    public GameObject bar_base;
    public GameObject bar;


    void Start()
    {
        // Movement steps are fixed per frame, so at 60 frames per second a 0.2 step gives about 12
        // units per second.
        Application.targetFrameRate = 60;

        button_c.SetActive(false);
        button_t.SetActive(false);
        gameover.SetActive(false);

        this.guard.SetActive(false);
    }


    void Update()
    {
        //äeà⁄ìÆèàóù
        if (Input.GetKey(KeyCode.UpArrow) && this.transform.position.y < 4f)
        {
            this.transform.Translate(0, 0.2f, 0);
        }
        if (Input.GetKey(KeyCode.DownArrow) && this.transform.position.y > -4f)
        {
            this.transform.Translate(0, -0.2f, 0);
        }
        if (Input.GetKey(KeyCode.LeftArrow) && this.transform.position.x > -7.5)
        {
            this.transform.Translate(-0.2f, 0, 0);
        }
        // The right limit of -1 keeps the ship in the left part of the field.
        if (Input.GetKey(KeyCode.RightArrow) && this.transform.position.x < -1f)
        {
            this.transform.Translate(0.2f, 0, 0);
        }

        //ãZÇèîÇÃà íu
        this.guard.transform.position = this.transform.position;

        //ãZÉQÅ[ÉW
        if (Input.GetKeyDown(KeyCode.C) && co >= 0|| bosshp<1)
        {
            this.guard.gameObject.SetActive(true);
            delta = 0f;
            co--;
            guarding = true;
            guardbar.GetComponent<Image>().fillAmount -= 0.2f;
        }


        // delta is reset on each activation, so the guard closes span seconds after the latest
        // one.
        if (delta >= span && guarding)
        {
            delta = 0f;
            this.guard.gameObject.SetActive(false);

            guarding = false;
        }

        delta += Time.deltaTime;
    }

    private void OnTriggerEnter2D(
    Collider2D other)
    {
        if (other.gameObject.CompareTag("bullet_en"))
        {
            hp--;

            this.guard.gameObject.SetActive(true);
            // Starting delta at 2 instead of 0 means the shield raised by a hit lasts about one
            // more second (span is 3), not three.
            delta = 2f;
            guarding = true;
            if (delta >= span && guarding)
            {
                delta = 0f;
                this.guard.gameObject.SetActive(false);

                guarding = false;
            }

            // Each hit removes a fifth of the bar, matching the five starting hp.
            bar.GetComponent<Image>().fillAmount -= 0.2f;

            if (hp <= 0)
            {
                button_c.SetActive(true);
                button_t.SetActive(true);
                gameover.SetActive(true);
                // Deactivating the ship also stops tama_jiki_gen from firing, because it checks
                // jiki.active.
                this.gameObject.SetActive(false);
            }

            

            Destroy(other.gameObject);
        }
        else if (other.gameObject.CompareTag("recover"))
        {
            hp++;
            bar.GetComponent<Image>().fillAmount += 0.2f;

            Destroy(other.gameObject);
        }

        //ãZÉQÅ[ÉWÇ™èoÇƒÇ¢ÇÈéûÇ…ìñÇΩÇÁÇ»Ç¢
        if (other.gameObject.CompareTag("bullet_en") && this.guard)
        {
            Destroy(other.gameObject);
        }
    }

}
