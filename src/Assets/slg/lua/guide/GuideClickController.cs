/*
 * On each frame that the left mouse button goes down, casts a ray from Camera.main through the
 * cursor. The ray reaches up to 100 units and tests layer 27 only. callBack is invoked when
 * anything on that layer is hit.
 */
using UnityEngine;

public class GuideClickController : MonoBehaviour
{
    public EventDelegate.Callback callBack;
    int guideLayerMask = 1 << 27;
    int castDis = 100;
    void Update()
    {
        CheckGuideClick();
    }

    private void CheckGuideClick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            bool ret = IsHitNpc();
            if (ret)
            {
                return;
            }
        }
    }

    private bool IsHitNpc()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, castDis, guideLayerMask))
        {
            HandleClickNpc(hit);
        }
        return false;
    }

    /// <summary>
    /// The hit data is not used. Only a non-null callBack is invoked.
    /// </summary>
    private void HandleClickNpc(RaycastHit hit)
    {
        if (callBack != null)
        {
            callBack.Invoke();
        }
    }
}
