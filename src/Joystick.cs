/*
 * The on-screen joystick: subclasses set inputVector from the pointer and call ClampJoystick, which
 * keeps only the axes of joystickMode; Horizontal and Vertical read the input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : Joystick<JoystickMode>
{
}

/// <summary>
/// The body shared by Joystick and LJoystick, which differ only in their mode type.
/// </summary>
public class Joystick<TMode> : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler where TMode : System.Enum
{
    public float handleLimit = 1f;
    public TMode joystickMode;
    public RectTransform background;
    public RectTransform handle;
    protected Vector2 inputVector = Vector2.zero;

    public float Horizontal { get { return inputVector.x; } }
    public float Vertical { get { return inputVector.y; } }

    protected void ClampJoystick()
    {
        // The mode types share their order: AllAxis, Horizontal, Vertical.
        int mode = System.Convert.ToInt32(joystickMode);
        if (mode == 1)
        {
            inputVector = new Vector2(inputVector.x, 0f);
        }
        if (mode == 2)
        {
            inputVector = new Vector2(0f, inputVector.y);
        }
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
    }
}
