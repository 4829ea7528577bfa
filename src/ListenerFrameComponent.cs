/*
 * Gives typed calls into the listener framework: each nested class stands for one registered
 * component and passes each call on as class-name and method-name strings to
 * Instance.ExecuteEvent, which looks up the pair that AddListenerObject stored. Instance must be
 * set and the target registered first, or the call only logs an error.
 */
namespace DltFramework
{
    /// <summary>
    /// Generated part of the listener framework: one entry a component, whose methods reach that
    /// component's marked methods, private ones too, through ExecuteEvent.
    /// </summary>
    public partial class ListenerFrameComponent
    {
        /// <summary>
        /// Inside this class these field types resolve to the nested forwarding classes, not to the
        /// scene classes of the same names.
        /// </summary>
        public NormalRunSceneComponent normalRunSceneComponent = new NormalRunSceneComponent();
        public NormalRun normalRun = new NormalRun();
        public ButtonAudioSceneComponent buttonAudioSceneComponent = new ButtonAudioSceneComponent();

        public class NormalRunSceneComponent
        {
            public void OnInit() => Instance.ExecuteEvent("NormalRunSceneComponent", "OnInit");
            public void EnterLiquid1() => Instance.ExecuteEvent("NormalRunSceneComponent", "EnterLiquid1");
            public void EnterGas1() => Instance.ExecuteEvent("NormalRunSceneComponent", "EnterGas1");
            public void OnEnd() => Instance.ExecuteEvent("NormalRunSceneComponent", "OnEnd");
        }

        public class NormalRun
        {
            /// <summary>
            /// isOn travels boxed in the argument array, so the target method must take exactly one
            /// bool parameter.
            /// </summary>
            public void SetLiquidHighLightState(bool isOn) => Instance.ExecuteEvent("NormalRun", "SetLiquidHighLightState", isOn);
            public void SetGasHighLightState(bool isOn) => Instance.ExecuteEvent("NormalRun", "SetGasHighLightState", isOn);
        }

        public class ButtonAudioSceneComponent
        {
            public void PlayButtonPressAudio() => Instance.ExecuteEvent("ButtonAudioSceneComponent", "PlayButtonPressAudio");
            public void PlayButtonUnpressAudio() => Instance.ExecuteEvent("ButtonAudioSceneComponent", "PlayButtonUnpressAudio");
        }
    }
}
