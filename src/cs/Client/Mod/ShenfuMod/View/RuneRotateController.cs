/*
 * Turns the ring's root about its local Z axis while the pointer drags, then settles it on one of
 * three rest angles: 0, 134 or -126 degrees. Drag input comes through HandleDrag, either from this
 * object or forwarded by slots, and stores the latest mouse deltas. Update applies those deltas
 * each frame while dragging. On release, AdjustAngle picks the next rest angle in the drag
 * direction, or keeps the current one if the drag was shorter than dragDistance. CheckResume then
 * steps toward that angle, refreshes the panel and plays a small settle tween that can carry
 * rotateCallBack. RecordCurrIndex must run at mouse-down so AdjustAngle starts from the right
 * angle.
 */
using Interface;
using UnityEngine;

/// <summary>
/// 镶嵌界面根节点的控制器，控制环状布局处理滚轮滚动效果
/// </summary>
public class RuneRotateController : MonoBehaviour
{
    /// <summary>
    /// Tween on the same object, only configured and restarted by CheckResume once a snap finishes.
    /// </summary>
    private TweenRotation tweenRotation;

    public float speed = 2f;                //控制模拟偏转的速度
    public float dragDistance = 0.15f;      //设置拖动的阀值
    public float resumeSpeed = 2f;          //恢复原状过程中的恢复速度（单位：度）
    /// <summary>
    /// Degrees the settle tween moves past the reached angle, in the direction of resumeDir.
    /// </summary>
    private float resumeAmount = 5f;        //补间动画的时间系数

    /// <summary>
    /// Cleared at every mouse-down. RotateToGroup calls it at once when no turn is needed;
    /// otherwise CheckResume attaches it to the settle tween's finish.
    /// </summary>
    public EventDelegate.Callback rotateCallBack;    //补间动画外部结束回调

    public RunePanel panel;

    //功能：处理拖动效果
    private float axisX;
    private float axisY;
    private bool dragging = false;
    private float cXY;                  //鼠标移动向量到屏幕原点的距离
    private float tempSpeed;            //临时速度，记录当前受到阻力影响的速度

    //功能：处理复位置
    private float resumeTargetAngle;    //仍原后的目标角度
    private float resumeDir;            //重置过程中的旋转方向
    private bool resuming = false;

    private int[] angles = new int[] { 0, 134, -126 };
    /// <summary>
    /// Holds a rest angle value (0, 134 or -126), not a 0–2 index. It is refreshed at mouse-down,
    /// in GetSlotGroupIndex and in RotateToGroup.
    /// </summary>
    private int currAngle;

    void Awake()
    {
        tweenRotation = this.GetComponent<TweenRotation>();
        // Kept off so the tween does not run until CheckResume sets its from and to values.
        tweenRotation.enabled = false;
    }

    void OnClick()
    {
        this.HandleClick();
    }

    public void HandleClick()
    {
        // Clears leftover deltas so a plain click carries no direction from an earlier drag.
        axisX = 0;
        axisY = 0;
    }

    void OnDrag(Vector2 delta)
    {
        this.HandleDrag();
    }

    public void HandleDrag()
    {
        dragging = true;

        // Latest per-frame mouse deltas. cXY is their length and serves both as the rotation step
        // in Update and as the distance tested against dragDistance on release.
        axisX = -Input.GetAxis("Mouse X");
        axisY = Input.GetAxis("Mouse Y");
        cXY = Mathf.Sqrt(axisX * axisX + axisY * axisY);
        // A zero length becomes 1, so a motionless drag event still turns the ring by dir*1*speed
        // (2 degrees at the default) and counts as longer than the default 0.15 threshold.
        if (cXY == 0)
            cXY = 1;
    }

    void OnMouseUp()
    {
        this.HandleMouseUp();
    }

    public void HandleMouseUp()
    {
        if (dragging)
        {
            // The axis that moved more decides the direction, the same rule Update uses each
            // frame.
            AdjustAngle(Mathf.Abs(axisX) > Mathf.Abs(axisY) ? -GetDir(axisX) : GetDir(axisY));
        }
        dragging = false;
    }

    /// <summary>
    /// Returns speed while dragging and 0 otherwise; this scales the rotation step in Update.
    /// </summary>
    float Rigid()
    {
        if (dragging == true)
        {
            tempSpeed = speed;
        }
        else
        {
            tempSpeed = 0f;
        }

        return tempSpeed;
    }

    /// <summary>
    /// A positive dir cycles 0 → 134 → -126 → 0, and a negative dir goes the other way. If
    /// currAngle matches none of the three angles, the target stays 0.
    /// </summary>
    void AdjustAngle(int dir)
    {
        float targetAngle = 0;

        if (currAngle == 0)
        {
            targetAngle = dir < 0 ? -126 : 134;
        }
        else if (currAngle == -126)
        {
            targetAngle = dir < 0 ? 134 : 0;
        }
        else if (currAngle == 134)
        {
            targetAngle = dir < 0 ? 0 : -126;
        }

        // A drag that is too short keeps the current angle and reverses resumeDir so the ring
        // rolls back. For example, at 0 with dir 1 and cXY 0.1, the target stays 0 and resumeDir
        // becomes -1. The callers pass dir as ±1, so resumeDir is ±1.
        if (cXY < dragDistance)
        {
            targetAngle = currAngle;
            resumeDir = (-dir) / Mathf.Abs(dir);
        }
        else
        {
            resumeDir = (dir) / Mathf.Abs(dir);
        }

        resumeTargetAngle = targetAngle;
        // CheckResume acts on this flag from the next frame, as soon as dragging is false.
        resuming = true;

        float offsetZ = resumeTargetAngle - this.gameObject.transform.localEulerAngles.z;
        float abOffsetZ = Mathf.Abs(offsetZ);
        float targetDir = abOffsetZ > 180 ? -abOffsetZ / offsetZ : abOffsetZ / offsetZ;
    }

    int GetDir(float value)
    {
        // Zero counts as negative.
        return value > 0 ? 1 : -1;
    }

    private void RecordCurrIndex()
    {
        float eulerAngles = this.gameObject.transform.localEulerAngles.z;
        currAngle = GetIndexByAngle(eulerAngles);
    }

    /// <summary>
    /// Normalizes to the -180..180 range, then maps to the nearest rest angle. Values between -63
    /// and 67 give 0, values below -63 give -126, and the rest give 134. For example, 200 becomes
    /// -160, which gives -126.
    /// </summary>
    private int GetIndexByAngle(float angle)
    {
        if (angle > 180)
        {
            angle -= 360;
        }
        if (angle < -180)
        {
            angle += 360;
        }
        float tempAngle0 = 0;
        float tempAngle1 = 134;
        float tempAngle2 = -126;
        // Works out to -126 - 86 = -212, which is below any normalized angle, so only -63 bounds
        // the -126 branch.
        float tempAxis = tempAngle2 - (180 - tempAngle2 - tempAngle1) / 2;

        if (angle > tempAngle2 / 2 && angle < tempAngle1 / 2)
        {
            return 0;
        }
        else if (angle < tempAngle2 / 2 && angle >= tempAxis)
        {
            return (int)tempAngle2;
        }
        return (int)tempAngle1;
    }

    void Update()
    {
        // On press, the previous callback is dropped and the starting rest angle is recorded
        // before any drag rotation changes it.
        if (Input.GetMouseButtonDown(0))
        {
            this.rotateCallBack = null;  //关闭上一次的补间动画结束的回调

            this.RecordCurrIndex(); //改变模拟旋转前，记录当前的选项
        }

        // Runs every frame; it returns at once while dragging or when no snap is pending.
        this.CheckResume();     //检查是否因为滚动角度不足，需要重置

        if (!dragging)
            return;

        int dir = 1;

        if (Mathf.Abs(axisX) > Mathf.Abs(axisY))
        {
            dir = - GetDir(axisX);
        }
        else
        {
            dir = GetDir(axisY);
        }

        //模拟旋转效果
        this.gameObject.transform.Rotate(new Vector3(0, 0, dir * cXY) * Rigid(), Space.Self);

        //松开后停止滚动，并还原一点点角度
        if (Input.GetMouseButtonUp(0))
        {
            // Covers a release that Update sees before HandleMouseUp did, so the snap still starts
            // once.
            if (dragging == true)   //鼠标松开前，没有收到鼠标松开消息，需要手动调一次
            {
                AdjustAngle(dir);
            }
            dragging = false;
        }
    }

    /// 美术要求根据角度信息获取所选中的分级选项，读取顺序为0>1>2
    public int GetSlotGroupIndex()
    {
        // Maps rest angles to group indices: 0 → 0, 134 → 1, -126 → 2. Any other value stays at 0.
        currAngle = GetIndexByAngle(this.gameObject.transform.localEulerAngles.z);
        int groupIndex = 0;
        switch (currAngle)
        {
            case 0: groupIndex = 0; break;
            case 134: groupIndex = 1; break;
            case -126: groupIndex = 2; break;
        }

        return groupIndex;
    }

    //功能：程序控制动画旋转到指定角度
    public void RotateToGroup(int groupIndex)
    {
        // Makes cXY equal to dragDistance, so the short-drag test in AdjustAngle (cXY <
        // dragDistance) fails and the ring really turns.
        this.cXY = this.dragDistance;
        float targetAngle = 0;
        
        switch (groupIndex)
        {
            case 0: targetAngle = 0; break;
            case 1: targetAngle = 134; break;
            case 2: targetAngle = -126; break;
        }

        currAngle = GetIndexByAngle(this.gameObject.transform.localEulerAngles.z);
        int dir = 1;
		
		// The ring is already at the target, so the callback fires immediately and is cleared so
		// it runs only once.
		if (targetAngle == currAngle) 
		{
			if (null != rotateCallBack)
			{
				rotateCallBack();
				rotateCallBack = null;
            }
			return;
		}
		
		
        // Chooses dir so that one AdjustAngle step lands on the target. For example, from 134 to
        // -126 uses dir 1, and from 134 to 0 uses dir -1. With three angles and target ≠ current,
        // a single step always suffices.
        switch (currAngle)
        {
            case 0:dir = (targetAngle == 134) ? 1 : -1; break;
            case 134: dir = (targetAngle == -126) ? 1 : -1; break;
            case -126: dir = (targetAngle == 0) ? 1 : -1; break;
        }

        this.AdjustAngle(dir);
    }

    /// 角度没到转折点，松开后还原角度
    private void CheckResume()
    {
        if (!resuming)
            return;

        if (dragging)
            return;

        // localEulerAngles.z lies in 0..360; this local variable shadows the currAngle field.
        float currAngle = this.gameObject.transform.localEulerAngles.z;
        float angleDelta = resumeTargetAngle - currAngle;

        angleDelta = angleDelta > (float)360 ? angleDelta - (float)360 : angleDelta;      //规范化计算值
        angleDelta = angleDelta < (float)(-360) ? angleDelta + (float)360 : angleDelta;      //规范化计算值

        float absAngleDelta = Mathf.Abs(angleDelta);

        // A negative target is compared unconverted on the first frame. From the next frame it is
        // held in 0..360 to match localEulerAngles; for example, -126 becomes 234.
        resumeTargetAngle = resumeTargetAngle < 0 ? resumeTargetAngle + (float)360 : resumeTargetAngle;  //规范化计算值

        // Arriving within resumeSpeed degrees ends the snap; the rotation is not set exactly to
        // the target.
        if (absAngleDelta <= (float)resumeSpeed)
        {
            resuming = false;
            panel.UpdateSlotAngle();
            panel.UpdateRingByRotate();
            panel.UpdateFootEffect();

            if (tweenRotation != null)
            {
                tweenRotation.enabled = false;
                tweenRotation.from = this.gameObject.transform.localEulerAngles;
                // The tween runs from the current angle to resumeAmount degrees further in
                // resumeDir, e.g. 5 degrees past.
                tweenRotation.to = new Vector3(0, 0, this.gameObject.transform.localEulerAngles.z + resumeDir * resumeAmount);
                tweenRotation.enabled = true;
                // The tween is reconfigured while disabled, then rewound so it plays from the new
                // from value.
                tweenRotation.ResetToBeginning();

                if (rotateCallBack != null)
                {
                    tweenRotation.SetOnFinished(rotateCallBack);
                }
                panel.DisplayCellListByRotate();        //显示当前组符文列表
            }
        }
        else
        {
            // Steps resumeSpeed degrees per frame in resumeDir (2 at the default), which is not
            // necessarily the shorter way round.
            this.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, currAngle + resumeDir * resumeSpeed));
            panel.UpdateSlotAngle();
        }
    }
}
