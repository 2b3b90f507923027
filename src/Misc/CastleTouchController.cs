/*
 * Registers itself as a render tick when the manager is injected, so Update runs every rendered
 * frame. InjectModel must supply the CastleModel that receives the click events.
 */
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

/// <summary>
/// 场景点击：松开时（NGUI未接住这次触摸）从主相机射线检测NPC、玩家、箭头、地面，派发城堡的点击事件
/// </summary>
public class CastleTouchController : IController, IRenderTick
{
    CastleModel model;
    Manager manager;

    public int ModelId
    {
        get { return (int)EnumModel.Id.castle; }
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as CastleModel;
    }

    public int[] OtherModelId
    {
        get { return new int[] { }; }
    }

    public void InjectOtherModels(List<IModel> modelsI)
    {
    }

    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        manager.tickManager.AddRenderTick(this);
    }

    public void Update(int count, float deltaTime)
    {
        Camera camera = Camera.main;
        // Acts only on the frame the left mouse button is released, and only when NGUI has no
        // hovered object.
        if (!Input.GetMouseButtonUp(0) || camera == null || UICamera.hoveredObject != null)
        {
            return;
        }

        RaycastHit hit;
        // Sets one bit per layer constant; colliders on any other layer are invisible to the ray.
        int layerMask = (1 << LayerConst.NPC) | (1 << LayerConst.FLOOR) | (1 << LayerConst.PLAYER) | (1 << LayerConst.SCENE_ARROW);
        // Physics.Raycast reports the nearest hit within the camera's far clip distance.
        if (!Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, camera.farClipPlane, layerMask))
        {
            return;
        }

        switch (hit.collider.gameObject.layer)
        {
            case LayerConst.NPC:
                model.DispatchEvent(new CustomEvent(CastleModel.EVENT_CLICK_NPC, hit));
                break;
            case LayerConst.PLAYER:
                model.DispatchEvent(new CustomEvent(CastleModel.EVENT_CLICK_PLAYER, hit));
                break;
            case LayerConst.SCENE_ARROW:
                model.DispatchEvent(new CustomEvent(CastleModel.EVENT_CLICK_ARROW, hit));
                break;
            case LayerConst.FLOOR:
                // Floor clicks carry the hit plus a true flag in an object array; the other events
                // carry the hit alone.
                model.DispatchEvent(new CustomEvent(CastleModel.EVENT_CLICK_FLOOR, new object[] { hit, true }));
                break;
        }
    }

    public void Dispose()
    {
    }
}
