// Stand-in for the Mixed Reality Toolkit's buttons: the host (the headset console or a test) sets
// focus, press and touch, and the button raises the events the project listens to.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Microsoft.MixedReality.Toolkit.UI
{
    public class ReceiverBase { }

    public class InteractableOnFocusReceiver : ReceiverBase
    {
        public UnityEvent OnFocusOn = new UnityEvent();
        public UnityEvent OnFocusOff = new UnityEvent();
    }

    public class InteractableOnPressReceiver : ReceiverBase
    {
        public UnityEvent OnPress = new UnityEvent();
        public UnityEvent OnRelease = new UnityEvent();
    }

    public class InteractableEvent
    {
        public ReceiverBase Receiver;
    }

    /// <summary>Gaze or hand ray (focus) and air tap (press).</summary>
    public class Interactable : MonoBehaviour
    {
        public List<InteractableEvent> InteractableEvents = new List<InteractableEvent>();
        public bool HasFocus { get; private set; }

        public void SetFocus(bool focus)
        {
            HasFocus = focus;
            foreach (var e in InteractableEvents)
                if (e.Receiver is InteractableOnFocusReceiver receiver) (focus ? receiver.OnFocusOn : receiver.OnFocusOff).Invoke();
        }

        public void SetPress(bool press)
        {
            foreach (var e in InteractableEvents)
                if (e.Receiver is InteractableOnPressReceiver receiver) (press ? receiver.OnPress : receiver.OnRelease).Invoke();
        }
    }

    /// <summary>A finger pushing the button.</summary>
    public class PressableButtonHoloLens2 : MonoBehaviour
    {
        public UnityEvent ButtonPressed = new UnityEvent();
        public UnityEvent ButtonReleased = new UnityEvent();
        public bool IsTouching { get; private set; }

        public void BeginTouch()
        {
            IsTouching = true;
            ButtonPressed.Invoke();
        }

        public void EndTouch()
        {
            ButtonReleased.Invoke();
            IsTouching = false;
        }
    }
}
