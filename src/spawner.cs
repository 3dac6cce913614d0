/*
 * Spawns zombie waves at listed points every ten seconds and shows the shared GameData kill count
 * on one UI text, deleting every other Text in the scene on start. Once kills reach 100, spawning
 * stops, the same text types out an unlock message, and a player touching this object can press E
 * to load scene 3. FixedUpdate writes the count only below 100 and Update acts only at 100 or
 * more, so the two never both write the text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class spawner : MonoBehaviour
{
    public GameObject zombiePrefab; // Reference to the zombie prefab
    public List<Transform> spawnLocations; // List of locations where zombies can spawn
    public Text killCountText; // Reference to the UIText component for displaying kill count

    private int killCount; // Variable to track the number of zombies killed
    /// <summary>
    /// istyping keeps end from being started more than once; isinside tracks whether the player is
    /// touching this object's collider.
    /// </summary>
    private bool istyping = false, isinside = false;
    private string endString = string.Empty;
    public  Text msg = null;
    private Coroutine spawnCoroutine;

    private void Start()
    {
        spawnCoroutine = StartCoroutine(SpawnRoutine()); // Start the zombie spawning coroutine
        // Every Text whose content lacks "kills" is destroyed here, so the counter text must
        // already contain that word when Start runs.
        killCountText=filtergarbage();
        killCountText.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(450, killCountText.gameObject.GetComponent<RectTransform>().sizeDelta.y);
    }

    private void Update()
    {

        if(GameData.kills >= 100)
        {
            // The null check means StopCoroutine runs only on the first frame past 100 kills.
            if (spawnCoroutine != null)
            {
                StopCoroutine(spawnCoroutine);
                spawnCoroutine = null;
            }
            if (!istyping)
            {
                StartCoroutine(end());
            }
            if (isinside)
            {
                killCountText.text = "Press e to exit";
                if (Input.GetKeyDown(KeyCode.E))
                {
                    SceneManager.LoadScene(3);
                }
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.tag == "Player")
        {
            isinside = true;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.collider.tag == "Player")
        {
            isinside = false;
        }
    }
    private void FixedUpdate()
    {
        if (GameData.kills >= 100)
        {
            return;
        }
        killCountText.text = "kills: " + GameData.kills;
        
    }

    public static void IncreaseKillCount()
    {
    }
    /// <summary>
    /// If several texts contain "kills", the last one found is returned; if none do, null is
    /// returned.
    /// </summary>
    Text filtergarbage()
    {
        Text killC = null;
        Text[] everyText = FindObjectsOfType<Text>();

        foreach(Text tx in everyText)
        {
            if (tx.text.Contains("kills"))
            {
                killC = tx;
            }
            else
            {
                Destroy(tx.gameObject);
            }
        }
        return killC;
    }
    private IEnumerator end()
    {
        istyping = true;

        string message = "The door is unlocked now";
        foreach (char letter in message)
        {
            endString += letter;
            killCountText.text = endString;

            yield return new WaitForSeconds(0.1f);
        }

        // Clears the message two seconds after the last letter is typed.
        yield return new WaitForSeconds(2f);

        killCountText.text = string.Empty;
        

    }
    private IEnumerator SpawnRoutine()
    {
        while (true)
        {
            // Wave size is three times the saved "fastrel" value, which defaults to 1; with
            // fastrel 2, six zombies spawn per wave.
            for(int i = 0; i < 3*PlayerPrefs.GetInt("fastrel",1); i++) 
            {
                int randomIndex = UnityEngine.Random.Range(1, spawnLocations.Count);

                Instantiate(zombiePrefab, spawnLocations[randomIndex].position, Quaternion.identity);
                
            }

            yield return new WaitForSeconds(10f); // Wait for 10 seconds
        }
        
    }
}
