using UnityEngine;

public class tama_co1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Translate(0.3f, 0, 0);

        // The player bullet moves 0.3 per frame and is removed past x 9.
        if (this.transform.position.x > 9f)
        {                // Æ€2
            Destroy(this.gameObject);
        }
    }
}
