/*
 * The background stays hidden until a touch, then appears where the finger landed, and that point
 * becomes the center. Drags are measured from the center, and release hides the background and
 * zeroes the input.
 */
using System.Collections.Generic;using UnityEngine;
using UnityEngine.EventSystems;

public class PDFloatingJoystick : Joystick
{
    Vector2 joystickCenter = Vector2.zero;

    void Start()
    {
        background.gameObject.SetActive(false);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickCenter;
        // Past a radius of half the width the direction is normalized; with a background 200 wide,
        // a 50 px drag gives 0.5 and a drag over 100 px full input.
        inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
        ClampJoystick();
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        background.gameObject.SetActive(true);
        background.position = eventData.position;
        handle.anchoredPosition = Vector2.zero;
        joystickCenter = eventData.position;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        background.gameObject.SetActive(false);
        inputVector = Vector2.zero;
    }
}
