/*
 * Invokes the callback at once and synchronously; a null callback throws.
 */
using System;

/// <summary>
/// 第一次进游戏的开场动画：这里没有动画可放，直接回调
/// </summary>
public class OpenMoviePanel
{
    public static void ShowOpenMovie(Action callBack)
    {
        callBack();
    }
}
