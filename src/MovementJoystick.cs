using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick. The scene's EventTrigger calls the pointer handlers, and Ball and Ball_2 steer
/// with joystickVec.x.
/// </summary>
public class MovementJoystick : MonoBehaviour
{
    public Vector2 joystickVec;
    private Vector2 joystickTouchPos;

    public void PointerDown(PointerEventData eventData)
    {
        joystickTouchPos = eventData.position;
    }

    /// <summary>
    /// The direction from the touch point to the pointer, normalized. Dragging right gives (1, 0).
    /// </summary>
    public void Drag(PointerEventData eventData)
    {
        joystickVec = (eventData.position - joystickTouchPos).normalized;
    }

    public void PointerUp(PointerEventData eventData)
    {
        joystickVec = Vector2.zero;
    }
}
