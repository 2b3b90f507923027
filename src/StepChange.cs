/*
 * Rolls currValue from oldValue toward tagValue by a fixed step each frame, calling OnUpdate every
 * frame and OnCallBack once the target is reached. Setting oldValue also resets currValue, so a
 * roll starts by setting oldValue and then tagValue.
 */
using UnityEngine;

/// <summary>
/// 模拟数字滚动的物件
/// </summary>
public class StepChange : MonoBehaviour 
{
    public float currValue;    // 当前值

    private float _oldValue;
    public float oldValue
    {
        get
        {
            return _oldValue;
        }
        set
        {
            _oldValue = value;
            currValue = _oldValue;
        }
    }

    public float tagValue;     // 目标值
    public float speed = 0.1f;             // 每帧滚动比率

    public delegate void ValueDynamicChangeDelegate();
    public ValueDynamicChangeDelegate onUpdate;

    public ValueDynamicChangeDelegate onCallBack;

    void Start ()
    {
    }
	
    /// <summary>
    /// 每帧更新
    /// </summary>
	void Update ()
    {
        float _value = tagValue - currValue;
        // The step is a fraction of the whole distance, so the roll is linear: with oldValue 0,
        // tagValue 100 and speed 0.1, the value moves by 10 a frame and reaches 100 on the tenth
        // frame.
        float _valueSpeed = this.speed * (tagValue - oldValue);
        if (_value != 0)
        {
            if (System.Math.Abs(_value) > System.Math.Abs(_valueSpeed))
            {
                currValue += _value > 0 ? System.Math.Abs(_valueSpeed) : -System.Math.Abs(_valueSpeed);
            }
            else
            {
                // Snapping when the remainder is not larger than the step keeps the value from
                // overshooting the target.
                currValue = tagValue;
            }

            OnUpdate();
        }
        else
        {
            OnUpdate();
            OnCallBack();
        }
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    protected virtual void OnUpdate()
    {
        if (onUpdate != null) onUpdate();
    }

    /// <summary>
    /// 更新结束回调
    /// </summary>
    protected virtual void OnCallBack()
    {
        if (onCallBack != null)
        {
            // Both delegates are cleared, so the end callback fires once even though Update keeps
            // calling this every frame.
            onUpdate = null;
            onCallBack();
            onCallBack = null;
        }
    }
}
