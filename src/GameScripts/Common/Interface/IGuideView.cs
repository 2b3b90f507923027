/*
 * What a view exposes to the guide: named elements, showing state, guide checks, and panel
 * registration.
 */
using UnityEngine;
using Utils;

public interface IGuideView
{
    GameObject GetElement(string key);
    bool Showing();
    void CheckGuideOnClose();
    void CheckGuideState();
    void RegisterGuidePanel();
}
