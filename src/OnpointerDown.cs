using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen control button. Raises buttonDown and buttonUp with the button's name as sender, which
/// InputController reads with obj.ToString().
/// </summary>
public class OnpointerDown : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static event EventHandler buttonDown;
    public static event EventHandler buttonUp;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (buttonDown != null) { buttonDown(name, EventArgs.Empty); }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (buttonUp != null) { buttonUp(name, EventArgs.Empty); }
    }
}
