using UnityEngine;

public class tama_co5 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Base step is a tenth of the direction read at creation.
        this.transform.Translate(x / 10, y / 10, 0);

        // Left of x 3 it also adds an eighth, so at x = -1 the step grows from -0.1 to -0.225.
        if(this.transform.position.x < 3)
        {
            this.transform.Translate(x / 8, y / 8, 0);
        }

        if (this.transform.position.x > 10)
        {
            Destroy(this.gameObject);
        }
        if(this.transform.position.y > 6 || this.transform.position.y < -6)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Copied from tama_teki_gen's statics when this bullet is created, so each bullet keeps the
    /// direction current at its spawn.
    /// </summary>
    private float x = tama_teki_gen.x;
    private float y = tama_teki_gen.y;
}
