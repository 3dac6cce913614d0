using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Slides the object down to y = -812 over moveTime, then loads the scene with build index
/// sceneName.
/// </summary>
public class scenemover : MonoBehaviour
{
    public int sceneName = 1;
    Vector3 startPosition;
    Vector3 endPosition;
    float timer;
    public float moveTime = 5f;
    bool isMoving = true;

    void Start()
    {
        // The load is timed on its own. At 5.5 s it fires half a second after the 5 s slide ends
        // with default values, but it does not wait for the slide.
        StartCoroutine(LoadNextScene());
        // Set the start position as the spawn location of the GameObject
        startPosition = transform.position;

        // Set the end position based on the start position's x and z, and y to -812
        endPosition = new Vector3(startPosition.x, -812f, startPosition.z);
    }

    void Update()
    {
        if (isMoving)
        {
            // Increment the timer
            timer += Time.deltaTime;

            // Calculate the interpolation value as a percentage of the moveTime
            float t = Mathf.Clamp01(timer / moveTime);

            // Move the GameObject from start to end position using linear interpolation
            transform.position = Vector3.Lerp(startPosition, endPosition, t);

            // Stop moving when it reaches the end position
            if (transform.position.y <= endPosition.y && timer >= moveTime)
            {
                isMoving = false;
            }
        }
    }

    IEnumerator LoadNextScene()
    {
        yield return new WaitForSeconds(5.5f);
        SceneManager.LoadScene(sceneName);
    }
}
