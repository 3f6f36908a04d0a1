using UnityEngine;

public class tama_co3 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Flies straight left at 0.15 per frame.
        this.transform.Translate(-0.15f, 0, 0);

        // Removed outside x -10 to 7.
        if (this.transform.position.x < -10f || this.transform.position.x > 7)
        {
            Destroy(this.gameObject);
        }
    }
}
