/*
 * Turns pointer drags on a UI pad into a movement angle and a stop flag, both written to the
 * injected JoysModel. A press on panelBg moves the operating panel under the pointer and sets
 * isPress. While it is set, Update samples the pointer each frame. Once the pointer has moved more
 * than moveMagnitude from the last accepted sample, Update computes an angle, stores it in the
 * model and snaps the knob onto a circle of radius circleR. On release the panel tweens back to
 * its rest offset, the knob returns to the centre and the model is told to stop. InjectModel must
 * run before Update, since ChangeAngel and StopMove write to the model.
 */
using UnityEngine;

/* 摇杆脚本，参数如下：
   moveMagnitude    响应的最小距离  值越大 同时移动的时候 停顿越大
   scheme    两种方式 轮盘 or 摇杆
 */
public class RockerView : PopContainer
{
	private UIButton btn;		//摇杆btn
    private UISprite bg;		//摇杆背景
    private UIWidget panel;		//摇杆操作面板
    private UIWidget panelBg;

    private Camera uiCamera;

    /// <summary>
    /// Distance in the knob's local units that the pointer must travel from the last accepted
    /// sample before a new angle is sent. A larger value means fewer updates and longer pauses
    /// while moving.
    /// </summary>
    public float moveMagnitude = 10;
    /// <summary>
    /// Update handles only the values 0 and 1. With 0 the angle comes from each drag step; with 1
    /// it is measured from the pad centre.
    /// </summary>
    public int scheme = 1;//方案 0摇杆 1轮盘
	
    private float circleR = 60;//模板-摇杆移动范围
    /// <summary>
    /// Rest offset, used for both x and y, that the panel tweens to when released.
    /// </summary>
    private float panelOffset = 120;//摇杆离开摇杆操作面板一定距离后自动回落

	private float oldX = 0;
    private float oldY = 0;
    private float radian;//点按触发点 与摩擦轮默认原点 角度  加上游戏角色自身朝向 即为最终角度
    private JoysModel model;
    private bool isPress = false;
    void Awake()
    {
        base.Start();
        btn = this.Find<UIButton>("btn");
        bg = this.Find<UISprite>("bg");
        panel = this.Find<UIWidget>("panel");
        panelBg = this.Find<UIWidget>("panelBg");
        uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        UIEventListener.Get(panelBg.gameObject).onPress = OnPanelBgPress;
       
    }

    protected override void ToShow()
    {

        base.ToShow();
        // Widens the press area so that a touch well outside the visible pad still starts a drag.
        panelBg.GetComponent<BoxCollider>().size = new Vector3(800, 800, 0);
        bg.transform.localScale = new Vector3(0.75f, 0.75f, 0f);
        transform.localScale = new Vector3(0.75f, 0.75f, 0f);
        // Runs the release path once, so the panel starts at its rest position and isPress is
        // false.
        OnPanelBgPress(null, false);
    }
    private void OnPanelBgPress(GameObject go,bool state)
    {
        if (state)
        {
            Vector3 worldVector3 = Input.mousePosition;
            worldVector3 = uiCamera.ScreenToWorldPoint(worldVector3);
            panel.transform.position = worldVector3;
            isPress = true;
        }
        else
        {
            isPress = false;
            TweenPosition.Begin(panel.gameObject, 0.1f, new Vector3(panelOffset, panelOffset, 0));
        }
        
    }
    void Update()
    {

        if (scheme == 0)//摇杆阻挡模式
        {
            if (isPress)
            {
                if (uiCamera != null)
                {
                    Vector3 worldVector3 = Input.mousePosition;
                    worldVector3 = uiCamera.ScreenToWorldPoint(worldVector3);
                    // Saved so the knob can be put back when the move is too small to count.
                    Vector3 vBackup = new Vector3(btn.transform.position.x, btn.transform.position.y, 0);
                    btn.transform.position = worldVector3;

                    float nX = btn.transform.localPosition.x;
                    float nY = btn.transform.localPosition.y;

                    Vector3 vNew = new Vector3(nX, nY, 0);
                    Vector3 vOld = new Vector3(oldX, oldY, 0);
                    if ((vNew - vOld).magnitude > moveMagnitude)
                    {
                        // Angle of the step from the previous accepted sample to the current one.
                        // Because the arguments are x then y, it is measured from +y towards +x: a
                        // step of (10, 0) gives 90 degrees and a step of (0, 10) gives 0.
                        radian = Mathf.Atan2(nX - oldX, nY - oldY);
                        ChangeAngel(radian * 180 / Mathf.PI);//发送消息
                        oldX = nX;
                        oldY = nY;

                        StopMove(false);

                        // Places the knob on the circle in the same direction; at 90 degrees this
                        // gives (60, 0).
                        nX = Mathf.Sin(radian) * circleR;
                        nY = Mathf.Cos(radian) * circleR;

                        btn.transform.localPosition = new Vector3(nX, nY, 0);
                    }
                    else
                    {
                        btn.transform.position = vBackup;
                    }
                }
            }
            else
            {
                // The reset happens once per release, because this branch is skipped after the
                // knob reaches zero. StopMove(true) is still sent on every idle frame.
                if (btn.transform.localPosition != Vector3.zero)
                {
                    oldX = 0;
                    oldY = 0;
                    radian = 0.0f;
                    TweenPosition.Begin(btn.gameObject, 0.01f, Vector3.zero);
                }
                StopMove(true);
            }
        }

        if (scheme == 1)//摩擦轮模式
        {

            if (isPress)
            {
                if (uiCamera != null)
                {
                    Vector3 worldVector3 = Input.mousePosition;
                    worldVector3 = uiCamera.ScreenToWorldPoint(worldVector3);
                    Vector3 backupPos = new Vector3(btn.transform.position.x, btn.transform.position.y, 0);
                    btn.transform.position = worldVector3;

                    float nX = btn.transform.localPosition.x;
                    float nY = btn.transform.localPosition.y;

                    Vector3 v = new Vector3(nX, nY, 0);
                    Vector3 vOld = new Vector3(oldX, oldY, 0);
                    if ((v - vOld).magnitude > moveMagnitude)
                    {
                        // The angle is taken from the pad centre rather than from the last step,
                        // so a knob at local (-60, 0) gives -90 degrees whatever path led there.
                        radian = Mathf.Atan2(nX, nY);
                        ChangeAngel(radian * 180 / Mathf.PI);
                        oldX = nX;
                        oldY = nY;

                        StopMove(false);

                        nX = Mathf.Sin(radian) * circleR;
                        nY = Mathf.Cos(radian) * circleR;

                        btn.transform.localPosition = new Vector3(nX, nY, 0);
                    }
                    else
                    {
                        btn.transform.position = backupPos;
                    }
                }
            }
            else
            {
                if (btn.transform.localPosition != Vector3.zero)
                {
                    oldX = 0;
                    oldY = 0;
                    radian = 0.0f;
                   TweenPosition.Begin(btn.gameObject, 0.01f, Vector3.zero);
                }
                StopMove(true);
            }
        }
    }

    private void ChangeAngel(float angle)
    {
        model.angle = angle;
    }

    private void StopMove(bool isStop)
    {
        model.stopMove = isStop;
        //发送角色暂停移动 或者继续移动 的事件
    }

    /// <summary>
    /// 接口约定ID列表
    /// </summary>
    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.joys;
        }
    }

    /// <summary>
    /// 注入Model实例
    /// </summary>
    /// <param name="modelI"></param>
    public override void InjectModel(Interface.Base.IModel modelI)
    {
        model = modelI as JoysModel;
    }
}
