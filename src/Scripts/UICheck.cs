/*
 * Tells whether a screen point hits any UI graphic on this object's canvas, using that canvas's
 * GraphicRaycaster.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UICheck : MonoBehaviour
{
    GraphicRaycaster gr;

    EventSystem eventSystem;

    void Start()
    {
        gr = GetComponent<GraphicRaycaster>();
        eventSystem = FindObjectOfType<EventSystem>();
    }


    public bool CheckPosition(Vector2 pos)
    {
        PointerEventData pointerEventData = new PointerEventData(eventSystem);
        pointerEventData.position = pos;
        List<RaycastResult> results = new List<RaycastResult>();

        // Only graphics under this raycaster are tested, and Start must have run first so that gr
        // and eventSystem are set.
        gr.Raycast(pointerEventData, results);
        if (results.Count > 0)
        {
            return true;
        }

        return false;
    }
}
