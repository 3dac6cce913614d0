/*
 * Keeps the chosen object alive across scene loads and reads two keys: M pauses or resumes a
 * looping track, and F11 switches full screen.
 */
using UnityEngine;

public class mute : MonoBehaviour
{
    public GameObject dontdestroy;
    private AudioSource music;
    // Start is called before the first frame update
    void Start()
    {

        music = GetComponent<AudioSource>();
        music.loop = true;
        // Play followed by Pause leaves the track started but silent, so the first M press resumes
        // it with UnPause.
        music.Play();
        music.Pause();
       

    }
    private void Awake()
    {
        DontDestroyOnLoad(dontdestroy);

    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
            if (!music.isPlaying)
            {
                music.UnPause();
            }
            else
            {
                music.Pause();
            }
        }else
        if (Input.GetKeyDown(KeyCode.F11))
        {
            Screen.fullScreen = !Screen.fullScreen;
        }
    }
}
