using UnityEngine;

/// <summary>
/// Healing pickup. It drifts left, and jiki_co applies the heal.
/// </summary>
public class recover : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Translate(-0.1f, 0, 0);
    }

    private void OnTriggerEnter2D(
    Collider2D other)
    {
        // Removes itself on touching the player; jiki_co handles the hp gain.
        if (other.gameObject.CompareTag("player"))
        {

            Destroy(this.gameObject);
        }
    }
}
