using UnityEngine;

/// <summary>
/// Background strip that scrolls left and wraps around to loop.
/// </summary>
public class back : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Translate(-0.15f, 0, 0);

        if (this.transform.position.x <= -17.8)
        {
            // Past -17.8 it jumps to 17.3 (17.8 minus 0.5), so the scroll loops.
            float x = 17.8f - 0.5f;
            //“®‚­ˆÊ’u
            this.gameObject.transform.position =
                 new Vector3(x, 0f, 0f);
        }
    }
}
