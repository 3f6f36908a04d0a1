using UnityEngine;

public class back1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Translate(0.1f, 0, 0);

        // Moves right 0.1 per frame; at x 865 it resets to (12, -9).
        if (this.transform.position.x >= 865)
        {
            float x = 12f;
            //“®‚­ˆÊ’u
            this.gameObject.transform.position =
                 new Vector3(x, -9f, 0f);
        }
    }
}
