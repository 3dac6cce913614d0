using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ingameui : MonoBehaviour
{

    public Button tryagain;
    public Button backtomenu;
    public Text count;
    // Awake runs inside the SetActive(true) that first shows this screen, before movement
    // resets the kills.
    void Awake()
    {
        tryagain.onClick.AddListener(tryagainclicked);
        backtomenu.onClick.AddListener(backtomenuclicked);
     
        // The high score is only ever raised, with the run's kills as the screen appears.
        if (PlayerPrefs.HasKey("highscore"))
        {
            if (PlayerPrefs.GetInt("highscore") < GameData.kills)
            {
               
                    PlayerPrefs.SetInt("highscore", GameData.kills);
               
            }

        }
        else PlayerPrefs.SetInt("highscore", GameData.kills);
    }
    void OnApplicationQuit()
    {
        if (PlayerPrefs.HasKey("highscore"))
        {
            if (PlayerPrefs.GetInt("highscore") < GameData.kills)
            {
             
                
                    PlayerPrefs.SetInt("highscore", GameData.kills);
             
            }

        }
        else {  PlayerPrefs.SetInt("highscore", GameData.kills);  }
    }
    void tryagainclicked()
    {
        // A timeScale of 0 from pause or game over carries across scene loads, so it must be reset
        // before loading.
        Time.timeScale = 1;
        // Build index 2 is the game scene and 1 is the main menu, the same indices used by the
        // menu and loading scripts.
        SceneManager.LoadScene(2);
    }
    void backtomenuclicked()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
