/*
 * Drives the boss. It slides in from the right, then weaves toward the player's height while its
 * health bar is shown, and counts player bullets down through the shared static hp. At zero it
 * plays its particles, switches off the bullet generator through tama_teki_gen.Stop, and five
 * seconds later loads sceneName and restores hp to 30.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class boss_co : MonoBehaviour
{
    private float speed;//ˆÚ“®—Ê
    private GameObject jiki;//jiki”z—ñ

    /// <summary>
    /// Static, so the generator and the player script read this same value, and it keeps its count
    /// across scene loads until something sets it back to 30.
    /// </summary>
    public static int hp = 30;

    public string sceneName;

    //ƒtƒ‰ƒO
    private int flag = 0;
    /// <summary>
    /// Frames spent in the current weave phase. flag picks the phase, and both reset together when
    /// the phase limit is reached.
    /// </summary>
    private int co = 0;

    public GameObject bar_base;
    public GameObject bar;

    public GameObject gen;

    // Start is called before the first frame update
    void Start()
    {
        //jiki‚ðŽæ“¾
        jiki = GameObject.Find("jiki");
        //ƒo[”ñŽg—p‰»
        bar_base.SetActive(false);
        bar.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (this.transform.position.x > 7)
        {
            this.transform.Translate(-0.1f, 0, 0);
        }
        else
        {

            bar.SetActive(true);
            bar_base.SetActive(true);
            // When the boss is above the player in phase 0, it drifts left and up for 50 frames,
            // then phase 1 drifts right and up for 70. When it is below, the counts are 40 and 90.
            // Equal heights fall through to the last branch.
            if (jiki.transform.position.y > this.transform.position.y && flag == 0)
            {
                this.transform.Translate(-0.04f, 0.03f, 0);
                co++;
                if (co >= 50)
                {
                    flag = 1;
                    co = 0;
                }
            }
            else if (jiki.transform.position.y > this.transform.position.y && flag == 1)
            {
                this.transform.Translate(0.02f, 0.03f, 0);
                co++;
                if (co >= 70)
                {
                    flag = 0;
                    co = 0;
                }
            }
            else if (jiki.transform.position.y < this.transform.position.y && flag == 0)
            {
                this.transform.Translate(-0.04f, -0.03f, 0);
                co++;
                if (co >= 40)
                {
                    flag = 1;
                    co = 0;
                }
            }
            else
            {
                this.transform.Translate(0.02f, -0.03f, 0);
                co++;
                if (co >= 90)
                {
                    flag = 0;
                    co = 0;
                }
            }
        }
        this.transform.Translate(speed, 0, 0);

    }

    private void OnTriggerEnter2D(
    Collider2D other)
    {
        if (other.gameObject.CompareTag("bullet_pl"))
        {
            hp--;
            // 30 hits at 0.033 each take 0.99 off, so the bar is nearly empty when hp reaches
            // zero.
            bar.GetComponent<Image>().fillAmount -= 0.033f;
            // Only an exact zero triggers this, so later hits just push hp negative.
            if (hp == 0)
            {
                this.GetComponent<ParticleSystem>().Play();
                gen.GetComponent<tama_teki_gen>().Stop();
                Invoke("SceneChange", 5.0f);
                
            }

            Destroy(other.gameObject);
        }
    }

    void SceneChange()
    {
        this.gameObject.SetActive(false);
        SceneManager.LoadScene(sceneName);
        // LoadScene only switches scenes at the end of the frame, so this reset still runs.
        hp = 30;
    }
}
