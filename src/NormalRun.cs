/*
 * Drives a HoloLens 2 panel with a Return button and two step buttons, the Liquid and Gas objects,
 * turning focus, press and release into image swaps, click sounds and calls on
 * NormalRunSceneComponent. Init resets the scene, which makes Liquid blink and hides Gas.
 * Releasing Liquid starts the liquid sequence and hides that button, and the sequence's last step
 * calls SetGasHighLightState(true) to show Gas and make it blink. Each blink is an endless
 * coroutine whose handle is kept in liquidCoroutine or gasCoroutine. OnViewHide removes the
 * listeners, resets the scene and stops all coroutines.
 */
using System;
using System.Collections;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using DltFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class NormalRun:BaseWindow
{
    private GameObject _return;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;
    private Image _returnSelect;
    private Image _returnNoSelect;

    private Image _yetiNoSelect;
    private Image _yetiSelect;
    private Image _yetiHighLight;
    
    private GameObject _liquid;
    private Interactable _liquidInteractable;
    private PressableButtonHoloLens2 _liquidPressableButtonHoloLens2;
    
    private Image _qitiNoSelect;
    private Image _qitiSelect;
    private Image _qitiHighLight;
    
    private GameObject _gas;
    private Interactable _gasInteractable;
    private PressableButtonHoloLens2 _gasPressableButtonHoloLens2;

    private bool feedSelected;
    private bool steamSelected;
    private bool refluxSelected;
    
    public override void Init()
    {
        ((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOn.AddListener(OnReturnEnter);
        ((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOff.AddListener(OnReturnExit);

        ((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnPress.AddListener(OnReturnPressed);
        ((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnRelease.AddListener(OnReturnRelease);
        // The pressable button raises press and release too, so both input paths call the same
        // handlers, and OnReturnRelease decides whether a release counts.
        _returnPressableButtonHoloLens2.ButtonPressed.AddListener(OnReturnPressed);
        _returnPressableButtonHoloLens2.ButtonReleased.AddListener(OnReturnRelease);
        
        MRTKButtonListener.AddListener(_liquidInteractable,_liquidPressableButtonHoloLens2,OnLiquidEnter,OnLiquidExit,OnLiquidPressed,OnLiquidRelease);
        MRTKButtonListener.AddListener(_gasInteractable,_gasPressableButtonHoloLens2,OnGasEnter,OnGasExit,OnGasPressed,OnGasRelease);
        
        // The scene component calls SetGasHighLightState and SetLiquidHighLightState back on this
        // window, so the fields bound in InitView must already be set.
        ListenerFrameComponent.Instance.normalRunSceneComponent.OnInit();
    }

    protected override void InitView()
    {
        // Return is bound three times by the same name, once for each component type read from
        // that object.
        base.BindUi(ref this._return, "Return");
        base.BindUi(ref this._returnInteractable, "Return");
        base.BindUi(ref this._returnPressableButtonHoloLens2, "Return");
        base.BindUi(ref this._returnSelect, "ReturnSelect");
        base.BindUi(ref this._returnNoSelect, "ReturnNoSelect");
        
        base.BindUi(ref this._yetiNoSelect, "YetiNoSelect");
        base.BindUi(ref this._yetiSelect, "YetiSelect");
        base.BindUi(ref this._yetiHighLight, "YetiHighLight");
        
        base.BindUi(ref this._liquid, "Liquid");
        base.BindUi(ref this._liquidInteractable, "Liquid");
        base.BindUi(ref this._liquidPressableButtonHoloLens2, "Liquid");
        
        base.BindUi(ref this._qitiNoSelect, "QitiNoSelect");
        base.BindUi(ref this._qitiSelect, "QitiSelect");
        base.BindUi(ref this._qitiHighLight, "QitiHighLight");
        
        base.BindUi(ref this._gas, "Gas");
        base.BindUi(ref this._gasInteractable, "Gas");
        base.BindUi(ref this._gasPressableButtonHoloLens2, "Gas");
    }

    protected override void InitListener()
    {
        
    }

    #region 返回
    private void OnReturnEnter()
    {
        DisPlayObj(true,_returnSelect);
        DisPlayObj(false,_returnNoSelect);
    }

    private void OnReturnExit()
    {
        DisPlayObj(false,_returnSelect);
        DisPlayObj(true,_returnNoSelect);
    }


    /// <summary>
    /// Only plays the press sound; the action waits for release.
    /// </summary>
    private void OnReturnPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnReturnRelease()
    {
        // A release counts only while the button still has focus or is being touched, so pressing
        // and then moving off Return does nothing.
        if (!_returnInteractable.HasFocus)
        {
            if (!_returnPressableButtonHoloLens2.IsTouching)
            {
                return;
            }
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // Leaves 245 ms after the unpress sound before the view changes.
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        HideThisView();
        ShowView(typeof(DeviceRun));
    }



    #endregion

    #region 液体



    /// <summary>
    /// Holds the running liquid blink so the next SetLiquidHighLightTask can stop it.
    /// </summary>
    private Coroutine liquidCoroutine;
    private void OnLiquidEnter()
    {
        DisPlayObj(true,_yetiSelect);
        DisPlayObj(false,_yetiNoSelect);
        DisPlayObj(false,_yetiHighLight);
        // The false branch runs at once inside StartCoroutine and stops the blink, because the
        // coroutine body runs up to its first yield before StartCoroutine returns.
        liquidCoroutine = StartCoroutine(SetLiquidHighLightTask(false));
    }

    private void OnLiquidExit()
    {
        DisPlayObj(true,_yetiNoSelect);
        DisPlayObj(false,_yetiSelect);
        // Restarts the endless blink once focus leaves the button.
        liquidCoroutine = StartCoroutine(SetLiquidHighLightTask(true));
    }

 
    
    private void OnLiquidPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnLiquidRelease()
    {
        if (!_liquidInteractable.HasFocus)
        {
            if (!_liquidPressableButtonHoloLens2.IsTouching)
            {
                return;
            }
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        Debug.LogError("液体按钮点击了！！！");
        // Stops the blink before the scene takes over.
        StartCoroutine(SetLiquidHighLightTask(false));
        //进行液体的逻辑调用
        ListenerFrameComponent.Instance.normalRunSceneComponent.EnterLiquid1();
        // Hides the Liquid button so it can't be pressed again until SetLiquidHighLightState(true)
        // shows it.
        DisPlayObj(false,_liquidPressableButtonHoloLens2.gameObject);
        DisPlayObj(false,_yetiSelect);

    }

    /// <summary>
    /// Called from NormalRunSceneComponent. With true it makes Liquid blink, shows the Liquid
    /// button and hides Gas. With false it only stops the blink and leaves button visibility alone.
    /// </summary>
    [AddListenerEvent]
    void SetLiquidHighLightState(bool isOn)
    {
        liquidCoroutine = StartCoroutine(SetLiquidHighLightTask(isOn));

        if (isOn)
        {
            DisPlayObj(true,_liquidPressableButtonHoloLens2.gameObject);
            DisPlayObj(false,_gasPressableButtonHoloLens2.gameObject);
        }
    }

    #endregion
    

    #region 气体

    /// <summary>
    /// Holds the running gas blink so the next SetGasHighLightTask can stop it.
    /// </summary>
    private Coroutine gasCoroutine;
    private void OnGasEnter()
    {
        DisPlayObj(true,_qitiSelect);
        DisPlayObj(false,_qitiNoSelect);
        DisPlayObj(false,_qitiHighLight);
        // Like OnLiquidEnter, this stops the Gas blink at once while the button has focus.
        gasCoroutine = StartCoroutine(SetGasHighLightTask(false));
    }

    private void OnGasExit()
    {
        DisPlayObj(false,_qitiSelect);
        DisPlayObj(true,_qitiNoSelect);
        gasCoroutine = StartCoroutine(SetGasHighLightTask(true));
    }

    /// <summary>
    /// Stops the previous liquid blink before anything else. liquidCoroutine still refers to the
    /// old coroutine here, because the new one is assigned only after this body yields. With true
    /// it loops forever: 0.5 s with _yetiHighLight hidden and _yetiNoSelect shown, then 0.5 s the
    /// other way round, a 1 s cycle that ends only when it is stopped. With false it just sets the
    /// idle images.
    /// </summary>
    IEnumerator SetLiquidHighLightTask(bool isOn)
    {
        if (liquidCoroutine!=null)
        {
            StopCoroutine(liquidCoroutine);
        }
        if (isOn)
        {
            while (true)
            {
                DisPlayObj(false,_yetiHighLight);
                DisPlayObj(true, _yetiNoSelect);
                yield return new WaitForSeconds(0.5f);
                DisPlayObj(true,_yetiHighLight);
                DisPlayObj(false, _yetiNoSelect);
                yield return new WaitForSeconds(0.5f);
            }
        }
        else
        {
            DisPlayObj(false,_yetiHighLight);
            DisPlayObj(true, _yetiNoSelect);
        }
    }
    private void OnGasPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnGasRelease()
    {
        // The same focus-or-touch rule as Return: a release away from the button is ignored.
        if (!_gasInteractable.HasFocus)
        {
            if (!_gasPressableButtonHoloLens2.IsTouching)
            {
                return;
            }
        }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        //进行气体的逻辑调用
        ListenerFrameComponent.Instance.normalRunSceneComponent.EnterGas1();
        // Hides the Gas button after starting the gas sequence, so it can't be pressed again until
        // SetGasHighLightState(true) runs.
        DisPlayObj(false,_gasPressableButtonHoloLens2.gameObject);
        DisPlayObj(false,_qitiSelect.gameObject);
        
    }
    
    /// <summary>
    /// Calling SetLiquidHighLightState(false) first stops the liquid blink whenever Gas changes
    /// state. Then the Gas blink is started or stopped and the Gas button is shown or hidden to
    /// match isOn. For example, with true Liquid goes idle, Gas blinks and the Gas button appears.
    /// </summary>
    [AddListenerEvent]
    void SetGasHighLightState(bool isOn)
    {
        SetLiquidHighLightState(false);
        gasCoroutine = StartCoroutine(SetGasHighLightTask(isOn));
        DisPlayObj(isOn,_gasPressableButtonHoloLens2.gameObject);
    
    }

    /// <summary>
    /// Works like SetLiquidHighLightTask, using the _qiti images and gasCoroutine.
    /// </summary>
    IEnumerator SetGasHighLightTask(bool isOn)
    {
        if (gasCoroutine!=null)
        {
            StopCoroutine(gasCoroutine);
        }
        if (isOn)
        {
            while (true)
            {
                DisPlayObj(false,_qitiHighLight);
                DisPlayObj(true, _qitiNoSelect);
                yield return new WaitForSeconds(0.5f);
                DisPlayObj(true,_qitiHighLight);
                DisPlayObj(false, _qitiNoSelect);
                yield return new WaitForSeconds(0.5f);
            }
        }
        else
        {
            DisPlayObj(false,_qitiHighLight);
            DisPlayObj(true, _qitiNoSelect);
        }
       
    }
    #endregion

    /// <summary>
    /// Removes exactly the handlers added in Init. MRTKButtonListener.RemoveListener gets the same
    /// arguments as AddListener.
    /// </summary>
    public override void OnViewHide()
    {
        base.OnViewHide();
        ((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOn.RemoveListener(OnReturnEnter);
        ((InteractableOnFocusReceiver)_returnInteractable.InteractableEvents[0].Receiver).OnFocusOff.RemoveListener(OnReturnExit);

        ((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnPress.RemoveListener(OnReturnPressed);
        ((InteractableOnPressReceiver)_returnInteractable.InteractableEvents[1].Receiver).OnRelease.RemoveListener(OnReturnRelease);
        _returnPressableButtonHoloLens2.ButtonPressed.RemoveListener(OnReturnPressed);
        _returnPressableButtonHoloLens2.ButtonReleased.RemoveListener(OnReturnRelease);
        MRTKButtonListener.RemoveListener(_liquidInteractable,_liquidPressableButtonHoloLens2,OnLiquidEnter,OnLiquidExit,OnLiquidPressed,OnLiquidRelease);
        MRTKButtonListener.RemoveListener(_gasInteractable,_gasPressableButtonHoloLens2,OnGasEnter,OnGasExit,OnGasPressed,OnGasRelease);
    
        // Cancels pending scene steps and restores the starting model before the coroutines stop.
        ListenerFrameComponent.Instance.normalRunSceneComponent.OnEnd();
        // The blink loops never end on their own, so they stop only here or when a new blink task
        // replaces them.
        StopAllCoroutines();
    }
}
