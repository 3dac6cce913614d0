/*
 * Removes the bullet when it touches a wall or an enemy; an enemy hit also adds one to the saved
 * totalkills count.
 */
using UnityEngine;
using UnityEngine.UI;
 

public class bullet : MonoBehaviour
{

    public Text count;
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.tag == "wall")
        {
            Destroy(this.gameObject);
        }
        if (col.collider.tag == "enemy")
        {
            PlayerPrefs.SetInt("totalkills", PlayerPrefs.GetInt("totalkills", 0) + 1);
            Destroy(this.gameObject);
        }

    }

}
