/*
 * While Space is held and the player ship is active, spawns a player bullet at the ship's position
 * at most every 0.25 seconds and plays the firing sound.
 */
using UnityEngine;

public class tama_jiki_gen : MonoBehaviour
{

   //è„à⁄ìÆÇÃÇΩÇﬂÇÃÇvêßå‰
    public GameObject tama_jiki_pre;
    private float span = 0.25f;    //ê∂ê¨ä‘äu 
    private float delta;    //âﬂãéÇ…ç∑ÇµèoÇµÇΩéûä‘
    public GameObject jiki;
    void Start()
    {
        //jiki‚ğæ“¾
        jiki = GameObject.Find("jiki");
    }
    //°‰‹‡2
    // Update is called once per frame
    [System.Obsolete]
    void Update()
    {
        delta += Time.deltaTime;
        if (Input.GetKey(KeyCode.Space) && jiki.active && delta > span)
        {
            // The timer keeps adding up while no shot is fired, so the first press after a pause
            // fires at once.
            delta = 0;
            GameObject tama_jiki = Instantiate(tama_jiki_pre);
            float x = jiki.transform.position.x;
            float y = jiki.transform.position.y;
            tama_jiki.transform.position = new Vector3(x, y, 0);

            GetComponent<AudioSource>().Play();
        }
    }

}
