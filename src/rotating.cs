using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Swings the object back and forth around z between minAngle and maxAngle.
/// </summary>
public class rotating : MonoBehaviour
{
    public float minAngle = -15f;  // Minimum rotation angle in degrees
    public float maxAngle = 15f;   // Maximum rotation angle in degrees
    public float rotationSpeed = 5f;  // Speed of the rotation

    private float currentAngle = 0f;  // Current angle of rotation
    private bool rotateClockwise = true;  // Direction of rotation
    private Text textComponent;
    void Start()
    {
        textComponent = GetComponent<Text>();
    }

    void Update()
    {
        // Update the current angle based on the direction and speed of rotation
        currentAngle += rotateClockwise ? rotationSpeed : -rotationSpeed;

        // Reverse the direction at the min and max values
        if (currentAngle >= maxAngle)
        {
            rotateClockwise = false;
        }
        else if (currentAngle <= minAngle)
        {
            rotateClockwise = true;
        }

        // Rotate the text object
        textComponent.transform.rotation = Quaternion.Euler(0, 0, currentAngle);
    }
}
