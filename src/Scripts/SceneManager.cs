/*
 * Declares SceneWalkCallBack, a delegate that takes no arguments and returns nothing.
 */
using Interface;
using Battle;
using UnityEngine;

public delegate void SceneWalkCallBack();
