/*
 * Bounces objects tagged "Player". A contact reported during physics stores their Jumper, and the
 * next Update applies one upward impulse of 10 and clears it.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    private Jumper jumper;
    private void Update()
    {
        if (jumper != null)
        {
            jumper.rig.AddForce(Vector2.up * 10f, ForceMode2D.Impulse);
            // Clearing the field prevents repeat impulses until contact is reported again.
            jumper = null;
        }
    }
    private void OnCollisionStay2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            jumper = collision.gameObject.GetComponent<Jumper>();
        }
    }
}
