/*
 * Enemy bullet that homes toward the player at 0.1 units per frame while it is right of x = -2,
 * then flies straight left at 0.3 per frame. It is removed outside x from -10 to 7, or when it
 * touches the player.
 */
using UnityEngine;

public class tama_co2 : MonoBehaviour
{
    private GameObject jiki;    // jiki”z—ñ

    // Start is called before the first frame update
    void Start()
    {
        // jiki‚ðŽæ“¾
        jiki = GameObject.Find("jiki");
    }

    // Update is called once per frame
    void Update()
    {

        //jiki‚É’…’e
        if (this.gameObject.transform.position.x > -2f)
        {
            this.transform.position =
                 Vector3.MoveTowards(
                 this.gameObject.transform.position,
                         jiki.transform.position,
                         0.1f
                     );
        }
        else
        {
            // x only decreases from here, so once left of -2 the bullet never homes again.
            this.transform.Translate(-0.3f, 0, 0.0f);
        }

        if (this.transform.position.x < -10f || this.transform.position.x > 7)
        {
            Destroy(this.gameObject);
        }
    }

    //“–‚½‚Á‚½‚ç‚¢‚í‚ê
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("player"))
        {
            //other‚ÍƒŒ[ƒU[
            Destroy(this.gameObject);
        }
    }
}
