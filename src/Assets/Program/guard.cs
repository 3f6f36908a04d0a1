using UnityEngine;

public class guard : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        this.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter2D(
    Collider2D other)
    {
        // Only enemy bullets are removed. Every other tag passes through the guard.
        if (other.gameObject.CompareTag("bullet_en"))
        {
            Destroy(other.gameObject);
        }
    }
}
