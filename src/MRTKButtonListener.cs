using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine.Events;

/// <summary>
/// Wires an MRTK button the way NormalRun wires its return button: the focus receiver [0] to enter and
/// exit, the press receiver [1] and the pressable button's own events to pressed and release.
/// </summary>
public static class MRTKButtonListener
{
    public static void AddListener(Interactable interactable, PressableButtonHoloLens2 pressableButton,
        UnityAction enter, UnityAction exit, UnityAction pressed, UnityAction release)
    {
        Wire(true, interactable, pressableButton, enter, exit, pressed, release);
    }

    public static void RemoveListener(Interactable interactable, PressableButtonHoloLens2 pressableButton,
        UnityAction enter, UnityAction exit, UnityAction pressed, UnityAction release)
    {
        Wire(false, interactable, pressableButton, enter, exit, pressed, release);
    }

    static void Wire(bool add, Interactable interactable, PressableButtonHoloLens2 pressableButton,
        UnityAction enter, UnityAction exit, UnityAction pressed, UnityAction release)
    {
        var focusReceiver = (InteractableOnFocusReceiver)interactable.InteractableEvents[0].Receiver;
        var pressReceiver = (InteractableOnPressReceiver)interactable.InteractableEvents[1].Receiver;
        Hook(add, focusReceiver.OnFocusOn, enter);
        Hook(add, focusReceiver.OnFocusOff, exit);
        Hook(add, pressReceiver.OnPress, pressed);
        Hook(add, pressReceiver.OnRelease, release);
        Hook(add, pressableButton.ButtonPressed, pressed);
        Hook(add, pressableButton.ButtonReleased, release);
    }

    static void Hook(bool add, UnityEvent unityEvent, UnityAction call)
    {
        if (add) unityEvent.AddListener(call);
        else unityEvent.RemoveListener(call);
    }
}
