/*
 * Chases the player by setting velocity toward it each frame until a bullet hits. Then it stops,
 * counts one kill in GameData and fades out before removing itself. hitted stops the movement, and
 * isfading keeps later bullet hits from counting again or restarting the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemy : MonoBehaviour
{
    private bool hitted = false;

    public Transform player;
    public float speed = 5f;
    SpriteRenderer sr;
    bool isfading;
    Rigidbody2D rb;

    BoxCollider2D boxCollider;
    // Start is called before the first frame update
    void Start()
    {
        boxCollider = GetComponent<BoxCollider2D>();
        sr = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.tag == "bullet")
        {
            hitted = true;
            if (!isfading)
            {
                isfading = true;
              
                    GameData.kills++;
              
                StartCoroutine(FadeOut());
            }
        }
    }
    // Update is called once per frame
    void Update()
    {   
        if (!hitted && player != null)
        {
                Vector2 direction = (player.position - transform.position).normalized;

                // Move the enemy in the calculated direction
                rb.velocity = direction * speed;
        }
        else
        {
            rb.velocity = Vector2.zero;
        }
    }
    IEnumerator FadeOut()
    {
        // Removing the collider first stops the fading body from colliding with anything during
        // the fade.
        Destroy(this.boxCollider);
        // The loop runs 256 alpha steps with a wait of at least 0.01 s each, so the fade lasts
        // about 2.56 s or more.
        for (int i = 255; i >= 0; i--)
        {
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, i / 255.0f);
            yield return new WaitForSeconds(0.01f);
        }
        Destroy(this.gameObject);
    }
}
