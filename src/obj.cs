using UnityEngine;

/// <summary>
/// After any collision, damps velocity each physics step until the object nearly stops.
/// </summary>
public class obj : MonoBehaviour
{
    private Rigidbody2D rb;
    private bool isCollided = false;
    private int lastFrame = -1;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
    
            isCollided = true;
       
    }

    void FixedUpdate()
    {
        // Prevent multiple slowdowns in one frame
        if (Time.frameCount == lastFrame) return;

        if (!isCollided) return; // Skip if not affected by collision
        lastFrame = Time.frameCount;

        // Slow down movement gradually
        rb.velocity = new Vector2(rb.velocity.x / 1.1f, rb.velocity.y / 1.1f);

        // Stop movement if speed is extremely low
        if (Mathf.Abs(rb.velocity.x) + Mathf.Abs(rb.velocity.y) < 0.25f)
        {
            rb.velocity = Vector2.zero;
            isCollided = false; // Stop continuous slowing down
        }
    }
}
