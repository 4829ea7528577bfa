using DltFramework;
using UnityEngine;

/// <summary>
/// Window for the device-run screen, the one the normal-run screen's return button goes back to.
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class DeviceRun:BaseWindow
{
    public override void Init()
    {
    }

    protected override void InitView()
    {
    }

    protected override void InitListener()
    {
    }
}
