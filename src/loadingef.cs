/*
 * Animates a loading text with zero to three dots, changing every 0.5 s, and loads scene 1 after
 * three full cycles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class loadingef : MonoBehaviour
{
    public Text txt;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(cycledots());
        
        

    }


    // Update is called once per frame
    void Update()
    {
            
    }
    IEnumerator cycledots()
    {
        int i = 0;
        while (true)
        {
            // Each cycle shows four texts over 2 s, so the load starts after about 6 s.
            for (int j = 0; j < 4; j++)
            {
                txt.text = "loading" + new string('.', j);
                
                yield return new WaitForSeconds(0.5f);
            }
            i++;
            if (i == 3)
            {
                SceneManager.LoadScene(1);
            }
        }
    }

 

}
