/*
 * Aims the gun sprite at the mouse every frame, measuring from the parent's position, and moves it
 * to the parent's left or right side. Escape toggles a local pause flag that freezes the aiming.
 */
using UnityEngine;

public class gunrot : MonoBehaviour
{
    private bool ispaused;
    

    private Transform gunTransform;

    void Start()
    {

        gunTransform = GetComponent<Transform>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ispaused)
            {
                ispaused = false;
            }
            else { ispaused = true; }
        }
        if (!ispaused)
        {
            // Get the mouse position in world space
            Vector3 playerPosition = gunTransform.parent.position;
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);


           
                // Zeroing z keeps the direction in the 2D plane, because the screen-to-world point
                // carries the camera's depth.
                mousePosition.z = 0;
           

            // Calculate the direction from the player to the mouse
            Vector3 direction = mousePosition - playerPosition;


            // Rotate the gun to face the mouse direction
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            // Atan2 gives the angle from +x in degrees, e.g. a cursor straight above the parent
            // gives 90.
            gunTransform.rotation = Quaternion.Euler(0f, 0f, angle);
            // When the cursor is left of the parent, the angle is past 90 degrees and the sprite
            // would show upside down, so flipY rights it and the gun moves to the parent's other
            // side.
            if (mousePosition.x < playerPosition.x)
            {
                gunTransform.GetComponent<SpriteRenderer>().flipY = true;
                gunTransform.localPosition = new Vector3(-0.0195f,-0.0107f, 0f);
            }
            else
            {
                gunTransform.GetComponent<SpriteRenderer>().flipY = false;
                gunTransform.localPosition = new Vector3(0.0132f, -0.0107f, 0f);

            }
        }
    }
}
