/*
 * A clickable difficulty option. A click passes its number to AppBrain.ChangeDifficult, which
 * shows the selected image only on the matching button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectDifficultButton : MonoBehaviour, IPointerClickHandler
{
    public int number;
    [HideInInspector]
    public AppBrain brain;
    public Image selected;

    private void Awake()
    {
        brain = FindObjectOfType<AppBrain>();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        brain.ChangeDifficult(number);
    }
}
