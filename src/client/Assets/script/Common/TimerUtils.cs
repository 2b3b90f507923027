/*
 * A single shared timer list is driven by ticks. Reading ins creates the instance on first use,
 * and on any read it registers the instance with manager.tickManager if both are set and the
 * instance is not yet there. Because of this, assigning manager later still hooks the timer up on
 * the next read. AddTask returns an id for DelTask.
 */
using System.Collections.Generic;
using Interface.Base;

/// <summary>
/// 定时任务：delay秒后回调，times次（小于1为一直重复），由manager.tickManager驱动
/// </summary>
public class TimerUtils : ITick
{
    public delegate void TimerUtilsDelegate();

    private class TimerTask
    {
        public int id;
        public float delay;
        public float time;
        public int times;
        public TimerUtilsDelegate callBack;
    }

    public static Manager manager;

    private static TimerUtils _ins;
    public static TimerUtils ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = new TimerUtils();
            }
            if (manager != null && manager.tickManager != null && !manager.tickManager.Contains(_ins))
            {
                manager.tickManager.AddTick(_ins);
            }
            return _ins;
        }
    }

    private int lastId;
    private List<TimerTask> tasks = new List<TimerTask>();

    public int AddTask(float delay, TimerUtilsDelegate callBack, int times = 1)
    {
        TimerTask task = new TimerTask();
        task.id = ++lastId;
        task.delay = delay;
        task.times = times;
        task.callBack = callBack;
        tasks.Add(task);
        return task.id;
    }

    public void DelTask(int id)
    {
        tasks.RemoveAll(t => t.id == id);
    }

    public void Update(int count, float deltaTime)
    {
        foreach (TimerTask task in tasks.ToArray())
        {
            UnityEngine.Object view = task.callBack.Target as UnityEngine.Object;
            // A destroyed UnityEngine.Object equals null under Unity's == while the is test still
            // matches it, so this pair catches destroyed owners and ignores static or plain C#
            // targets.
            if (task.callBack.Target is UnityEngine.Object && view == null)
            {
                // 回调所属的界面已销毁：任务随之作废
                tasks.Remove(task);
                continue;
            }
            task.time += deltaTime;
            // The Contains test skips a task that an earlier callback deleted during this same
            // pass.
            if (task.time < task.delay || !tasks.Contains(task))
            {
                continue;
            }
            // Subtracting keeps the overshoot: with a delay of 1 and a frame of 1.3 s, 0.3
            // remains, so the next run comes 0.7 s later. At most one run happens per Update.
            task.time -= task.delay;
            if (task.times > 0 && --task.times == 0)
            {
                // The final run is removed before its callback, so with times 2 the callback fires
                // twice and then stops.
                tasks.Remove(task);
            }
            task.callBack();
        }
    }
}
