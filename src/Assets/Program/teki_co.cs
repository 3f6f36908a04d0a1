/*
 * Moves one regular enemy according to its type number and handles its death from player bullets.
 * Every type enters from the right at 0.1 per frame until x reaches 7. After that, type 1 halts,
 * type 2 drifts up-left and type 3 down-left at 0.05 per axis, and any other type never moves.
 * Going past y of 6 or -6 removes it.
 */
using UnityEngine;

public class teki_co : MonoBehaviour
{
    private float speed;//ˆÚ“®—Ê
    private float speed2;//ˆÚ“®—Ê

    public int hp;//—Í

    public int type;//‚Í‚É‚Ü‚é‚±‚Æ‚ª‚Å‚«‚Ü‚¹‚ñ‚Å‚µ‚½o—ˆ‚È‚¢ ´Ì¤·³ƒ¡ƒG“®‚«‚Ì“®‚«•û‚ğƒ^ƒCƒv‚Ì”Žš‚Å•ÏX

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (type == 1)//“G“®‚«•ûƒpƒ^[ƒ“‚P
        {
            if (this.transform.position.x > 7)//š——ñ1-2
            {
                speed = -0.1f;

            } else//š——ñ2
            {//ˆÚ“®’â~
                speed = 0;
            }

            this.transform.Translate(speed, 0.0f, 0.0f);
        }
        else if(type == 2)//“G“®‚«•ûƒpƒ^[ƒ“‚Q("/")
        {

            if (this.transform.position.x > 7)//š——ñ1-2ã‚Ö
            {
                speed = -0.1f; speed2 = 0f;

            }
            else//š——ñ2
            {
                speed = -0.05f; speed2 = 0.05f;
            }

            this.transform.Translate(speed, speed2, 0.0f);
        }
        else if (type == 3)//“G“®‚«•ûƒpƒ^[ƒ“‚R("\")
        {

            if (this.transform.position.x > 7)//š——ñ1-2ã‚Ö
            {
                speed = -0.1f; speed2 = 0f;

            }
            else//š——ñ2
            {
                speed = -0.05f; speed2 = -0.05f;
            }

            this.transform.Translate(speed, speed2, 0.0f);
        }

        //if â‰∫íB‰é
        if (this.transform.position.y > 6 || this.transform.position.y < -6)
        {
            Destroy(this.gameObject);
        }
    }

    private void OnTriggerEnter2D(
    Collider2D other)
    {
        if (other.gameObject.CompareTag("bullet_pl"))
        {
            hp--;
            // Only an exact zero triggers this, so bullets that land during the death delay push
            // hp below zero without scheduling Des again.
            if (hp == 0)
            {

                this.GetComponent<ParticleSystem>().Play();

                this.tag = "Untagged";
                // Destruction waits half a second, because the particle system is on this object
                // and would be removed with it.
                Invoke("Des", 0.5f);
            }

            Destroy(other.gameObject);
        }
    }

    void Des()
    {
        Destroy(this.gameObject);
    }
}
