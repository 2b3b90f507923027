/*
 * Copies the main camera's rotation late in each frame, so the object faces the view after the
 * camera has moved.
 */
using UnityEngine;

public class BillBoardActor : MonoBehaviour
{
    void LateUpdate()
    {
        if (Camera.main != null)
        {
            transform.rotation = Camera.main.transform.rotation;
        }
    }
}
