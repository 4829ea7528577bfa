/*
 * Plays the timed effect sequences behind the NormalRun panel. OnInit swaps TypeOfModelB for
 * TypeOfModelA with its effect and sets the panel's buttons. EnterLiquid1 shows tx1 to tx13 step
 * by step and then enables the Gas button. EnterGas1 shows tx16, tx14 and tx15. OnEnd cancels the
 * named steps and restores the starting model. Steps are scheduled with AddTask under string names
 * that OnEnd passes to DeleteTask, so both lists must use the same names.
 */
using System.Threading.Tasks;
using DltFramework;
using UnityEngine;
using UnityEngine.Events;

public class NormalRunSceneComponent : SceneComponent
{
    private Transform hrq_fm_pj_1;
    private Transform hrq_fm_pj_4;
    
    public override void StartComponent()
    {   
        
    }

    [AddListenerEvent]
    public async void OnInit()
    {
        DisplayEntity(false,"TypeOfModelB");
        DisplayEntity(true,"TypeOfModelA","eyht_MR_effect");
        // Order matters. SetGasHighLightState(false) also turns the liquid blink off, so the
        // liquid call comes second to leave Liquid blinking and its button shown.
        ListenerFrameComponent.Instance.normalRun.SetGasHighLightState(false);
        ListenerFrameComponent.Instance.normalRun.SetLiquidHighLightState(true);
    }

    [AddListenerEvent]
    async void EnterLiquid1()
    {
        // tx1 appears at once. Each later step is awaited before the next one is added, so tx2 to
        // tx13 appear one after another in this order.
        DisplayEntity(true, "tx1");
        await AddTask("EnterLiquid2", 1.7f, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx2");
        });
        await AddTask("EnterLiquid3", 10.6f, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx3");
        });
        await AddTask("EnterLiquid4", 1.7f, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx4");
        });
        await AddTask("EnterLiquid5", 1.7f, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx5");
        });
        await AddTask("EnterLiquid6", 10.2f, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx6");
        });
        await AddTask("EnterLiquid7", 1.7f, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx7");
        });
        await AddTask("EnterLiquid8", 1.7f, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx8");
        });
        await AddTask("EnterLiquid9", 10.2f, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx9");
        });
        await AddTask("EnterLiquid10", 1.7f, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx10");
        });
        await AddTask("EnterLiquid11", 1.7f, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx11");
        });
        await AddTask("EnterLiquid12", 10.2f, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx12");
        });
        await AddTask("EnterLiquid13", 7, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx13");
        });
        // The last step hands over to the panel: Liquid goes idle, and Gas starts blinking and its
        // button is shown.
        await AddTask("EnterLiquid14", 1, 1,null,null, ()=>
        {
            ListenerFrameComponent.Instance.normalRun.SetGasHighLightState(true);
        });
    }

    [AddListenerEvent]
    void EnterGas1()
    {
        // Unlike EnterLiquid1, neither AddTask call is awaited, so both gas steps are added in the
        // same call.
        DisplayEntity(true, "tx16");
        AddTask("EnterGas2", 1, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx14");
            
        });
        AddTask("EnterGas3", 3, 1,null,null, ()=>
        {
            DisplayEntity(true, "tx15");
        });
        

    }

    
    
    public override void EndComponent()
    {
        
    }

    /// <summary>
    /// Cancels the pending liquid and gas steps before hiding their effects, so a step cannot show an
    /// effect again after the reset.
    /// </summary>
    [AddListenerEvent]
    void OnEnd()
    {
        // Each name here must match a name given to AddTask, or that step stays pending after the
        // reset.
        DeleteTask("EnterLiquid2");
        DeleteTask("EnterLiquid3");
        DeleteTask("EnterLiquid4");
        DeleteTask("EnterLiquid5");
        DeleteTask("EnterLiquid6");
        DeleteTask("EnterLiquid7");
        DeleteTask("EnterLiquid8");
        DeleteTask("EnterLiquid9");
        DeleteTask("EnterLiquid10");
        DeleteTask("EnterLiquid11");
        DeleteTask("EnterLiquid12");
        DeleteTask("EnterLiquid13");
        DeleteTask("EnterLiquid14");
        DeleteTask("EnterGas2");
        DeleteTask("EnterGas3");
        // Restores TypeOfModelB and hides the model and effect shown in OnInit, every tx effect,
        // and tx14_1, tx15_1 and tx16_1.
        DisplayEntity(true,"TypeOfModelB");
        DisplayEntity(false,"TypeOfModelA","eyht_MR_effect", "tx1", "tx2","tx3",
            "tx4","tx5","tx6",
            "tx7","tx8","tx9",
            "tx10","tx11","tx12",
            "tx13","tx14","tx15", "tx16", 
            "tx14_1","tx15_1","tx16_1");
    }
  

}
