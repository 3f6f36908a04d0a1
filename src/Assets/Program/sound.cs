/*
 * Restarts the level music on the first frame, then swaps the AudioSource to the boss clip once
 * the boss has moved left of x = 7. flag goes 0, 1, 2, so each step runs only once.
 */
using UnityEngine;

public class sound : MonoBehaviour
{
    private int flag = 0;

    public GameObject boss;

    public AudioClip bgm_n;
    public AudioClip bgm_b;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        AudioSource audioSource = GetComponent<AudioSource>();

        if (audioSource != null && flag == 0)
        {

            audioSource.Stop();
            audioSource.Play();
            flag = 1;
        }
        // This is checked only in state 1, so the swap can never come before the first restart.
        if(this.boss.transform.position.x < 7 && flag == 1)
        {
            changBGM();
            flag = 2;
        }
    }

    void changBGM()
    {
        AudioSource audioSource = GetComponent<AudioSource>();

        if (audioSource != null)
        {

            audioSource.Stop();
            audioSource.clip = bgm_b;
            audioSource.Play();
        }
    }
}
