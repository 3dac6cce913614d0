using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ingameui : MonoBehaviour
{

    public Button tryagain;
    public Button backtomenu;
    public Text count;
    // Start is called before the first frame update
    void Start()
    {
        tryagain.onClick.AddListener(tryagainclicked);
        backtomenu.onClick.AddListener(backtomenuclicked);
     
        // The high score is only ever raised. It is also written on quit, so a close from the
        // game-over screen still keeps it.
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
