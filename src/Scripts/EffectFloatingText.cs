/*
 * Three states for a shader effect: acting, paused or stopped.
 */
using UnityEngine;

public enum ShaderEffectState
{
    Acting,
    Pause,
    Stop
}
