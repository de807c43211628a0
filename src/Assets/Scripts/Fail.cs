/*
 * A trigger below the play area; when the ball enters it, AppBrain.Failing ends the round by
 * recording the best score and reloading the scene.
 */
using UnityEngine;

public class Fail : MonoBehaviour
{
    private AppBrain brain;
    private void Start()
    {
        brain = FindObjectOfType<AppBrain>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Ball ball;
        if (collision.gameObject.TryGetComponent<Ball>(out ball))
        {
            brain.Failing();
        }
    }
}
