using UnityEngine;

public class tama_co4 : MonoBehaviour
{
    private float x;
    private float y;

    private GameObject jiki;    // jiki”z—ñ

    // Start is called before the first frame update
    void Start()
    {
        // jiki‚ðŽæ“¾
        jiki = GameObject.Find("jiki");

        // Aimed at where the player was at spawn, covering that gap in 50 frames. For example,
        // from (7,0) to (-5,2) the step is (-0.24, 0.04).
        x = -(this.transform.position.x - jiki.transform.position.x)/ 50f;
        y = -(this.transform.position.y - jiki.transform.position.y) / 50f;
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Translate(x, y, 0f);

        if (this.transform.position.x < -10f || this.transform.position.x > 7)
        {
            Destroy(this.gameObject);
        }
    }
}
