/*
 * Fires a bullet toward the mouse while the left button is held, at most one per cooldown. Update
 * calls Shoot and starts ResetShoot together; canShoot blocks further shots until that wait ends
 * and clears the animator flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gun : MonoBehaviour
{
    public GameObject bulletPrefab;
    public Transform bulletSpawnPoint;
    public float shootDelay = 0.5f;
    public float bulletSpeed = 10f;
    public float bulletLifetime = 2f;

    public AudioSource audioSource;
    private bool ispaused;
    private bool canShoot = true;

    public Animator anim;

    void Start()
    {

        // A stored fastrel of 2 halves the delay, e.g. 0.5 s becomes 0.25 s; with no key the
        // divisor is 1.
        shootDelay /= PlayerPrefs.GetInt("fastrel", 1);
        this.audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape flips a pause flag local to this component; while it is set, no shot starts.
            if (ispaused)
            {
                ispaused = false;
            }
            else { ispaused = true; }
        }


        if (!ispaused)
        {
            if (Input.GetMouseButton(0) && canShoot)
            {
                Shoot();

                canShoot = false;
                StartCoroutine(ResetShoot());
            }
        }
    }

    void Shoot()
    {
        
        anim.SetInteger("shouldshot", 1);

        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        GameObject bullet = Instantiate(bulletPrefab, bulletSpawnPoint.position, Quaternion.identity);

 
        // The direction runs from the spawn point to the cursor and is normalized, so only
        // bulletSpeed sets the speed.
        Vector2 direction = (mousePosition - (Vector2)bulletSpawnPoint.position).normalized;

        audioSource.Play();


        bullet.transform.right = direction;


        // Apply the velocity
        Rigidbody2D rb = bullet.GetComponent<Rigidbody2D>();
        rb.velocity = direction * bulletSpeed;
        // Destroy the bullet after its lifetime has elapsed
        Destroy(bullet, bulletLifetime);
 






    }

    IEnumerator ResetShoot()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 holds the cooldown until time
        // resumes.
        yield return new WaitForSeconds(shootDelay);
        // The shooting state lasts until the gun can fire again, so the animator sees it.
        anim.SetInteger("shouldshot", 0);
        canShoot = true;
    }
}
