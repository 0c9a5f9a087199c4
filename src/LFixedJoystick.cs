/*
 * The input is the pointer's offset from the background's screen position, divided by half the
 * background width so that the edge gives magnitude 1; past the edge it is normalized. The handle
 * follows the input, and release sets both back to zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LFixedJoystick : LJoystick
{
    private Vector2 joystickPosition = Vector2.zero;
    private Camera cam = new Camera();

    void Start()
    {
        joystickPosition = RectTransformUtility.WorldToScreenPoint(cam, background.position);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickPosition;
        // With a background 200 wide, a 50 px drag gives 0.5, and a 150 px drag gives a unit
        // vector.
        inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
        ClampJoystick();
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        inputVector = Vector2.zero;
        handle.anchoredPosition = Vector2.zero;
    }
}
