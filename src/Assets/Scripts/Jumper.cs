/*
 * Caches the Rigidbody2D for Platform, and launches objects tagged "Finish" upward at 10 units per
 * second when they start.
 */
using UnityEngine;

public class Jumper : MonoBehaviour
{
    [HideInInspector]
    public Rigidbody2D rig;
    private void Awake()
    {
        rig = GetComponent<Rigidbody2D>();
    }
    private void Start()
    {
        if(gameObject.tag == "Finish")
            rig.velocity = Vector2.up * 10f;
    }
}
