/*
 * Camera config kinds; count comes after BattleWin and equals 5, the number of kinds.
 */
using System;

[Serializable]
public enum CameraConfigType
{
    Custom = 0,
    Castle,
    Instance,
    Battle,
    BattleWin,
    count,
}
