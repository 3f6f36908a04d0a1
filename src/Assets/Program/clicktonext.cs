using UnityEngine;
using UnityEngine.SceneManagement;

public class clicktonext : MonoBehaviour
{
    public string sceneName;

    private int hp = boss_co.hp;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // B jumps straight to ExStage.
        if (Input.GetKeyDown(KeyCode.B))
        {
            SceneManager.LoadScene("ExStage");
            // boss_co.hp is static and keeps its value across loads, so it is refilled here.
            boss_co.hp = 30;
        }
    }

    public void ButtonDown()
    {
        SceneManager.LoadScene(sceneName);
        boss_co.hp = 30;
    }
}
