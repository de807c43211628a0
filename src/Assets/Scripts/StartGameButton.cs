/*
 * Freezes time when the scene starts and, on a click, starts the game through AppBrain, which sets
 * the time scale back to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StartGameButton : MonoBehaviour, IPointerClickHandler
{
    public AppBrain brain;
    private void Awake()
    {
        brain = FindObjectOfType<AppBrain>();
    }
    private void Start()
    {
        // A zero time scale also stops physics, so the ball waits until the game starts.
        Time.timeScale = 0;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        brain.StartTheGame();
    }
}
