/*
 * Drives a floating health bar for one battle member: Setup subscribes to the member's hp_change
 * event, each change sets the main slider and reopens the bar, and Update hides it again after
 * visibleTime seconds or once the member's lifeCycle is false. A second slider trails the main
 * one, easing toward it after tmpDelay seconds.
 */
using UnityEngine;
using Battle;
using Interface.Base;

/// <summary>
/// 血条
/// </summary>
public class HpScreen : UIContainer
{
    /// <summary>
    /// 成员信息
    /// </summary>
    public Battle.MemberInfo memberInfo;

    //血条显示持续时间
    public float visibleTime = 2f;
    float passedTime;

    //tmp时间
    public float tmpDelay = 0.3f;

    //tmp速度
    public float tmpSpeed = 4;

    UISlider hpSlider;
    UISlider hpTmpSlider;

    private void Awake()
    {
        hpSlider = this.Find<UISlider>("hpSlider");
        hpTmpSlider = this.Find<UISlider>("hpTmp");
    }

    public override void Start()
    {
        base.Start();
        // Starts hidden; only Reset, reached through a health change, shows it.
        gameObject.SetActive(false);
    }

    private void Update()
    {
        passedTime += Time.deltaTime;
        // Reads memberInfo, so Setup must have run before the object is active.
        if (passedTime >= visibleTime || memberInfo.lifeCycle == false)
        {
            gameObject.SetActive(false);
        }

        if (passedTime > tmpDelay && hpTmpSlider != null)
        {
            // Each frame closes tmpSpeed times deltaTime of the gap: at 60 fps with speed 4 that
            // is about 6.7% per frame.
            hpTmpSlider.value = Mathf.Lerp(hpTmpSlider.value, hpSlider.value, tmpSpeed * Time.deltaTime);
        }
    }

    public void Reset()
    {
        gameObject.SetActive(true);
        passedTime = 0;
    }

    /// <summary>
    /// 血条滑动
    /// </summary>
    /// <param name="value">0.0-1.0</param>
    public void SliderValueChange(float value)
    {
        hpSlider.value = value;
        Reset();
    }

    /// <summary>
    /// 血量改变
    /// </summary>
    public void OnHpChange(Interface.Base.IEvent obj = null)
    {
        // Example: hp 300 of maxHp 1200 sets the bar to 0.25.
        SliderValueChange((float)memberInfo.hp / (float)memberInfo.attribute.maxHp);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public override void Dispose()
    {
        UnInstall();
        base.Dispose();
    }

    /// <summary>
    /// 安装信息
    /// </summary>
    /// <param name="memberInfo"></param>
    public void Setup(MemberInfo memberInfo)
    {
        this.memberInfo = memberInfo;
        this.memberInfo.AddEventListener("hp_change", OnHpChange);
    }

    /// <summary>
    /// 卸载信息
    /// </summary>
    public void UnInstall()
    {
        if (memberInfo != null)
        {
            memberInfo.RemoveEventListener("hp_change", OnHpChange);
            memberInfo = null;
        }
    }
}
