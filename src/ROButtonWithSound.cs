/*
 * Logs a button-sound message on pointer press, skipping Buttons that are not interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ROButtonWithSound : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        // An object with no Button component always logs.
        if (GetComponent<Button>() && !GetComponent<Button>().interactable)
        {
            return; //make sure button is interactable.
        }
        Debug.Log("playing button sound");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
