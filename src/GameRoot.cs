using DltFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start of the app: builds the scene's placeholders, the scene components and the windows, registers
/// their listener events, starts and binds them, and shows the normal-run screen.
/// </summary>
public class GameRoot : MonoBehaviour
{
    public void Start()
    {
        ListenerFrameComponent.Instance = gameObject.AddComponent<ListenerFrameComponent>();

        // Blank placeholders for the models and effects; only model set B is shown until a screen asks.
        new GameObject("TypeOfModelB");
        foreach (var entity in new[] { "TypeOfModelA", "eyht_MR_effect", "tx14_1", "tx15_1", "tx16_1" })
            new GameObject(entity).SetActive(false);
        for (var i = 1; i <= 16; i++)
            new GameObject("tx" + i).SetActive(false);

        var normalRunSceneComponent = gameObject.AddComponent<NormalRunSceneComponent>();
        var buttonAudioSceneComponent = gameObject.AddComponent<ButtonAudioSceneComponent>();
        buttonAudioSceneComponent.audioSource = gameObject.AddComponent<AudioSource>();
        buttonAudioSceneComponent.pressClip = new AudioClip { name = "ButtonPress" };
        buttonAudioSceneComponent.unpressClip = new AudioClip { name = "ButtonUnpress" };

        var normalRun = Window<NormalRun>();
        AddButton(normalRun, "Return", "ReturnSelect", "ReturnNoSelect");
        AddButton(normalRun, "Liquid", "YetiNoSelect", "YetiSelect", "YetiHighLight");
        AddButton(normalRun, "Gas", "QitiNoSelect", "QitiSelect", "QitiHighLight");
        var deviceRun = Window<DeviceRun>();

        foreach (var listener in new MonoBehaviour[] { normalRun, deviceRun, normalRunSceneComponent, buttonAudioSceneComponent })
            ListenerFrameComponent.Instance.AddListenerObject(listener);
        normalRunSceneComponent.StartComponent();
        buttonAudioSceneComponent.StartComponent();
        normalRun.StartWindow();
        deviceRun.StartWindow();
        BaseWindow.ShowView(typeof(NormalRun));
    }

    static T Window<T>() where T : BaseWindow, new()
    {
        var window = new GameObject(typeof(T).Name);
        window.SetActive(false);
        return window.AddComponent<T>();
    }

    /// <summary>A button with its focus receiver at [0], its press receiver at [1], and its images.</summary>
    static void AddButton(BaseWindow window, string buttonName, params string[] imageNames)
    {
        var button = new GameObject(buttonName, window.gameObject);
        button.AddComponent<Interactable>().InteractableEvents.AddRange(new[]
        {
            new InteractableEvent { Receiver = new InteractableOnFocusReceiver() },
            new InteractableEvent { Receiver = new InteractableOnPressReceiver() }
        });
        button.AddComponent<PressableButtonHoloLens2>();
        foreach (var imageName in imageNames)
        {
            var image = new GameObject(imageName, button);
            image.AddComponent<Image>();
            image.SetActive(imageName.EndsWith("NoSelect"));
        }
    }
}
