/*
 * Drives the player body from the axis inputs; Shift raises the speed and slightly widens the
 * camera view, and the camera follows in LateUpdate. Escape toggles pause through timeScale and
 * the pause menu. Touching an enemy ends the run: it banks coins from GameData.kills, stops time,
 * hides the gun, shows the game-over screen and resets GameData.
 */
using UnityEngine;
using UnityEngine.UI;
public class movement : MonoBehaviour
{
    public Text count;
    float deceleration = 20f;
    float originalSize;
    public float zoomFactor = 2f;
    public float zoomSpeed = 5f;
    bool zoomedOut = false;
    /// <summary>
    /// Shift doubles the speed from 5 to 10, and both the impulse size and the speed cap follow it.
    /// </summary>
    private float speed()
    {
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            return 10f;
        }
        return 5f;

    }
    Rigidbody2D player;
    public GameObject pausemenu;
    bool paused;
    Vector2 velocity;
    Camera mainCamera;
    public GameObject gameovrscreen;
    public GameObject gun;
    Transform playerTransform;
    // Start is called before the first frame update
    void Start()
    {


      

        originalSize = Camera.main.orthographicSize;
        player = GetComponent<Rigidbody2D>();
        mainCamera = Camera.main;
        playerTransform = GetComponent<Transform>();
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.tag == "enemy")
        {
            // Checking the active screen pays coins only once, even if more enemies touch the
            // player.
            if (!gameovrscreen.activeSelf)
            {
                // Coins are a third of the kills rounded up, e.g. 7 kills give 2.33, so 3 coins.
                int earnedCoins = Mathf.CeilToInt(GameData.kills * 0.33333333f);
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) + earnedCoins);
                Time.timeScale = 0;
                gun.SetActive(false);
                gameovrscreen.SetActive(true);
                GameData.reset();
            }
        }

    }

    /// <summary>
    /// LateUpdate runs after this frame's movement. The camera covers 12.5% of the remaining gap to
    /// the player each frame, so it trails and eases in, holding z at -100.
    /// </summary>
    void LateUpdate()
    {



         Vector3 targetPosition = new Vector3(playerTransform.position.x, playerTransform.position.y, -100);

        // Smoothly move the camera towards the new position.
        mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, targetPosition, 0.125f);
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            // zoomedOut makes the size change once per press and once per release, always from
            // originalSize, so the zoom never compounds.
            if (!zoomedOut)
            {
                Camera.main.orthographicSize = originalSize * 1.02f;
                zoomedOut = true;
                
            }
        }
        else
        {
            if (zoomedOut)
            {
                Camera.main.orthographicSize = originalSize;
                zoomedOut = false;
                
            }
        }

        // Escape does not pause once the game-over screen shows, so time stays stopped behind it.
        if (Input.GetKeyDown(KeyCode.Escape) && !gameovrscreen.activeSelf)
        {
            if (paused == true)
            {
                paused = false;

                Time.timeScale = 1f;
                pausemenu.SetActive(false);
            }
            else
            {
                paused = true;

                Time.timeScale = 0f;
                pausemenu.SetActive(true);
            }

        }


        float h = Input.GetAxisRaw("Horizontal");
        float v = Input.GetAxisRaw("Vertical");
        Vector2 inputs = new Vector2(h, v);
        // Normalizing keeps diagonal input as strong as straight input.
        Vector2 movement = inputs.normalized;
        if (movement != Vector2.zero)
        {
            // Each frame adds an impulse, then caps the velocity at 1.5 times the speed, e.g. 7.5
            // walking or 15 with Shift.
            player.AddForce(movement * speed(), ForceMode2D.Impulse);
        
            player.velocity = Vector2.ClampMagnitude(player.velocity, speed() * 1.5f);
        }
        else
        {
      
            // With no input, SmoothDamp eases the velocity toward zero, with a smooth time of 20
            // frame deltas and a rate capped at 20.
            player.velocity = Vector2.SmoothDamp(player.velocity, Vector2.zero, ref velocity, deceleration * Time.deltaTime, 20f, Time.deltaTime);
            
        }



    }
}
