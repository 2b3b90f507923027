/*
 * Checks for the Escape key on every tick and quits the application after the player confirms.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;
  
public class ExitController : IDisposable, IController, IModelInjection, IManagerInjection, ITick
{
    private Manager manager;
    public int ModelId
    {
        get { return (int)EnumModel.Id.exit; }
    }

    public void InjectModel(IModel modelI)
    {
       
    }
    public int[] OtherModelId
    {
        get { return new int[] { }; }
    }

    public void InjectOtherModels(List<IModel> modelsI)
    {

    }
    /// <summary>
    /// Registers with the tick manager, which then calls Update on each tick.
    /// </summary>
    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        AddInstanceListeners();
    }
    public void Dispose()
    {

    }
    private void AddInstanceListeners()
    {
        manager.tickManager.AddTick(this);
    }

    private void RemoveInstanceListeners()
    {
        manager.tickManager.RemoveTick(this);
    }
    /// <summary>
    /// GetKeyUp is true only on the frame the key is released, so each press of Escape opens one
    /// confirm alert. In Unity, Escape also covers the Android back button.
    /// </summary>
    public void Update(int count, float deltaTime)
    {
        
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            //离开游戏，请按确认退出
            AlertContainer.ShowAlert(LanguageManager.inst.GetStr("EXIT_GAME_CONFIRM"), OnConfirm);
        }
    }


    /// <summary>
    /// After Application.Quit, the platform SDK is also asked to exit, but only when its instance
    /// exists.
    /// </summary>
    void OnConfirm()
    {
        Application.Quit();
        if (PlatformSdkManager.ins != null)
        {
            PlatformSdkManager.ins.ExitApp();
        }
      
    }
}
