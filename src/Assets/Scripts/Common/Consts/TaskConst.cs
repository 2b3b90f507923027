/// <summary>
/// Task states 0 for accepted and 1 for completed, and task types 1–3 for main, side and soldier
/// tasks.
/// </summary>
public class TaskConst
{
    #region 任务状态

    public const int TASK_STATE_0 = 0;//接受
    public const int TASK_STATE_1 = 1;//完成

    #endregion

    #region 任务类型

    public const int TASK_TYPE_1 = 1;//主线
    public const int TASK_TYPE_2 = 2;//支线
    public const int TASK_TYPE_3 = 3;//士兵

    #endregion
}
