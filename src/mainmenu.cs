/*
 * Runs the main menu. It resets GameData, shows the saved totalkills and coins, and wires the
 * buttons to start the game, quit, and open or close an upgrades panel. The panel shows the best
 * score and offers a one-time reload upgrade bought with coins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class mainmenu : MonoBehaviour
{
    public Button playbtn;
    public Button quitbtn;
    public Button upgradesbtn;
    public GameObject upgradeui;
    public Button quitupgradesui;
    public Text bestscore;
    public Button upgraderel;
    public Text isowned;
    public Text coins;
    public Text totalkills;
    // Start is called before the first frame update
    void Start()
    {
        GameData.reset();
        totalkills.text = PlayerPrefs.GetInt("totalkills", 0).ToString();
        coins.text = PlayerPrefs.GetInt("coins", 0).ToString();
        quitupgradesui.onClick.AddListener(closeupgradesui);
        upgradesbtn.onClick.AddListener(upgradesbtnclicked);

        quitbtn.onClick.AddListener(quitbtnclicked);
        upgraderel.onClick.AddListener(upgraderelclicked);
        playbtn.onClick.AddListener(playbtnclicked);
        // Any saved fastrel key marks the upgrade as owned, whatever its value.
        if(PlayerPrefs.HasKey("fastrel")) isowned.text = "(out of stock)";
    }
    void upgraderelclicked()
    {
        // A purchase needs at least 100 coins and no fastrel key. It takes 100 coins and stores 2,
        // which Gun uses as the divisor of its shot delay.
        if(!PlayerPrefs.HasKey("fastrel") && PlayerPrefs.GetInt("coins", 0) >= 100)
        {
    
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0)-100);
        PlayerPrefs.SetInt("fastrel", 2);
        }
    }

    void upgradesbtnclicked()
    {
        if (upgradeui.activeSelf == false)
        {
            upgradeui.SetActive(true);
            bestscore.text = PlayerPrefs.GetInt("highscore", 0).ToString();
        }
    }
    void closeupgradesui()
    {
        upgradeui.SetActive(false);
    }
   

        void quitbtnclicked()
    {
        Application.Quit();
    }
    void playbtnclicked()
    {
        SceneManager.LoadScene(2);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
