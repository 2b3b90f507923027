/*
 * A world-space speech bubble. Setting Message or Width resizes the box around the label with
 * fixed padding. Each frame the bubble turns to the camera's rotation, and it deactivates once
 * disappearTime seconds have passed since the last Talk.
 */
using UnityEngine;
using Battle;

public class UITalkPanel : MonoBehaviour
{

    /// <summary>
    /// Padding in UI units. The box width is 19 + text width + 27. The height uses BOX_LEFT as the
    /// top padding and BOX_DONW as the bottom padding.
    /// </summary>
    private const int BOX_LEFT = 19;
    private const int BOX_RIGHT = 27;
    private const int BOX_UP = 19;
    private const int BOX_DONW = 39;

    public UILabel msgLabel;
    public UISprite boxSprite;
    public float showTime;

    private string message = string.Empty;
    public int width = 180;

    public float disappearTime = 3;

    // 对话内容信息
    public string Message
    {
        get
        {
            return message;
        }
        set
        {
            message = value ?? string.Empty;
            msgLabel.text = message;
            Adjust();
        }
    }
    public int Width
    {
        get
        {
            return width;
        }
        set
        {
            width = value;
            Adjust();
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// A disappearTime of zero or below keeps the bubble shown.
    /// </summary>
    void Update()
    {
        if (disappearTime > 0 && Time.time > showTime + disappearTime)
        {
            gameObject.SetActive(false);
        }

        //头标一直面向视线
        gameObject.transform.rotation = Singleton<CameraHelper>.inst.cameraTrans.rotation;
    }

    /// <summary>
    /// 根据文本调整尺寸
    /// </summary>
    void Adjust()
    {
        msgLabel.width = width;

        Vector3 localPos = this.transform.localPosition;

        msgLabel.transform.localPosition = new Vector3(localPos.x + -msgLabel.localSize.x - BOX_RIGHT,
            BOX_DONW + localPos.y + msgLabel.localSize.y, 0);

        boxSprite.width = BOX_LEFT + Mathf.RoundToInt(msgLabel.localSize.x) + BOX_RIGHT;
        boxSprite.height = BOX_LEFT + Mathf.RoundToInt(msgLabel.localSize.y) + BOX_DONW;
    }

    /// <summary>
    /// 显示对话
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="talkTime">显示时间（单位：秒），为Null则为3秒</param>
    public void Talk(string msg, float? talkTime = null)
    {

        // The start time is set before Message, so the countdown starts from this call even though
        // resizing follows.
        showTime = Time.time;
        Message = msg;
        if (talkTime != null)
        {
            disappearTime = (float)talkTime;
        }
        else
        {
            disappearTime = 3;
        }

        gameObject.SetActive(true);
    }

}
