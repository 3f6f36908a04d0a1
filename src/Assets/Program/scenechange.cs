using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads sceneName on the first frame it runs.
/// </summary>
public class scenechange : MonoBehaviour
{
    public string sceneName;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame until the load takes effect.
        SceneManager.LoadScene(sceneName);
    }
}
