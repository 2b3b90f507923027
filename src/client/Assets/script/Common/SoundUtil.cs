/*
 * Static sound loading: assign resourceManager first, then LoadSound forwards the int id and
 * callback to that manager's GetSound.
 */
using Utils;
using UnityEngine;

public class SoundUtil
{
    private static ResourceManager _resourceManager;
    public static ResourceManager resourceManager
    {
        set 
        {
            _resourceManager = value;
        }
    }
    public static void LoadSound(int soundName, GameObjectLoadHandler CallBack)
    {
        _resourceManager.GetSound(soundName, CallBack);
    }
   
}
