/*
 * Runs in LateUpdate, after normal updates have moved the member; with no member or no main camera
 * nothing changes.
 */
using Battle;
using UnityEngine;

/// <summary>
/// 界面跟随战斗成员：每帧把成员位置(加offset)从主相机投到界面相机
/// </summary>
public class UIFollowMember : MonoBehaviour
{
    public MemberInfo memberInfo;
    public Vector3 offset;

    public bool IsVisible { get; private set; }

    void LateUpdate()
    {
        if (memberInfo == null || Camera.main == null)
        {
            return;
        }
        Vector3 viewPos = Camera.main.WorldToViewportPoint(memberInfo.position + offset);
        // A z above zero means in front of the camera, so a point behind it counts as hidden even
        // with x and y inside 0 to 1.
        IsVisible = viewPos.z > 0f && viewPos.x > 0f && viewPos.x < 1f && viewPos.y > 0f && viewPos.y < 1f;
        viewPos.z = 0f;
        transform.position = GameUITools.camera.ViewportToWorldPoint(viewPos);
    }
}
