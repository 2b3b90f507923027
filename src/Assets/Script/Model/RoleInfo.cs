/*
 * Stores the state of one role, from growth type and sex through base info, attributes, position,
 * rotation, velocity, battle and alive flags, and announces each change through the inherited
 * event dispatcher. Every property setter stores its value and then dispatches a CustomEvent named
 * by the matching EVENT_ constant, so listeners read the new value back through the getter. No
 * setter compares old and new values, so assigning the same value again still fires the event.
 * Only the attributes event carries a payload.
 */
using UnityEngine;
using Interface.Base;

//角色信息
public class RoleInfo : EventDispatcher
{
    public const string EVENT_GROWTH_TYPE_CHANGE = "eventGrowthTypeChange";             // 成长类型改变时发出该事件
    public const string EVENT_SEX_CHANGE = "eventSexChange";                             // 性别改变时发出该事件
    public const string EVENT_BASE_INFO_CHANGE = "eventBaseInfoChange";                  // 基本信息改变时发出该事件
    public const string EVENT_ATTRIBUTES_CHANGE = "eventAttributesChange";               // 属性改变时发出该事件
    public const string EVENT_POSITION_CHANGE = "eventPositionChange";                   // 位置改变时发出该事件
    public const string EVENT_ROTATION_CHANGE = "eventRotationChange";                   // 方向改变时发出该事件
    public const string EVENT_VELOCITY_CHANGE = "eventVelocityChange";                   // 速度改变时发出该事件
    public const string EVENT_IN_BATTLE_CHANGE = "eventInBattleChange";                  // 战斗状态改变时发出该事件
    public const string EVENT_IS_ALIVE_CHANGE = "eventIsAliveChange";                    // 存活状态改变时发出该事件

    private RoleConst.GrowthType mGrowthType;                                   // 成长类型
    private RoleConst.Sex mSex;                                                 // 性别
    private BaseObjectInfo mBaseInfo;                                           // 基本信息
    private BaseAttribute mAttributes;                                          // 属性
    private Vector3 mPosition;                                                  // 位置
    private Quaternion mRotation;                                               // 方向
    private Vector3 mVelocity;                                                  // 速度
    private bool mInBattle;                                                     // 是否在战斗中
    private bool mIsAlive;                                                      // 是否存活

    //构造函数
    public RoleInfo()
    {
        Init();
    }

    /// <summary>
    /// Writes inBattle through its property rather than the field, so building a RoleInfo
    /// dispatches one EVENT_IN_BATTLE_CHANGE. mIsAlive and the other fields keep their C# defaults
    /// (false, zero vectors, an all-zero quaternion) until they are assigned.
    /// </summary>
    private void Init()
    {
        inBattle = false;
    }

    // 成长类型
    public RoleConst.GrowthType growthType
    {
        set
        {
            mGrowthType = value;
            DispatchEvent(new CustomEvent(EVENT_GROWTH_TYPE_CHANGE));
        }
        get
        {
            return mGrowthType;
        }
    }

    // 性别
    public RoleConst.Sex sex
    {
        set
        {
            mSex = value;
            DispatchEvent(new CustomEvent(EVENT_SEX_CHANGE));
        }
        get
        {
            return mSex;
        }
    }

    // 基本信息
    public BaseObjectInfo baseInfo
    {
        set
        {
            mBaseInfo = value;
            DispatchEvent(new CustomEvent(EVENT_BASE_INFO_CHANGE));
        }
        get
        {
            return mBaseInfo;
        }
    }

    // 属性
    public BaseAttribute attributes
    {
        set
        {
            // The new value must not be null, because its updateFlag is read right after the store
            // and passed as the event's payload.
            mAttributes = value;
            DispatchEvent(new CustomEvent(EVENT_ATTRIBUTES_CHANGE, value.updateFlag));
        }
        get
        {
            return mAttributes;
        }
    }

    // 位置
    public Vector3 position
    {
        set
        {
            // Fires on every assignment, even an unchanged one, so code that writes position each
            // frame sends one event per frame.
            mPosition = value;
            DispatchEvent(new CustomEvent(EVENT_POSITION_CHANGE));
        }
        get
        {
            return mPosition;
        }
    }

    // 方向
    public Quaternion rotation
    {
        set
        {
            mRotation = value;
            DispatchEvent(new CustomEvent(EVENT_ROTATION_CHANGE));
        }
        get
        {
            return mRotation;
        }
    }

    // 速度
    public Vector3 velocity
    {
        set
        {
            mVelocity = value;
            DispatchEvent(new CustomEvent(EVENT_VELOCITY_CHANGE));
        }
        get
        {
            return mVelocity;
        }
    }

    // 战斗状态
    public bool inBattle
    {
        set
        {
            // Also reached from the constructor through Init, which is where the first in-battle
            // event comes from.
            mInBattle = value;
            DispatchEvent(new CustomEvent(EVENT_IN_BATTLE_CHANGE));
        }
        get
        {
            return mInBattle;
        }
    }

    // 存活状态
    public bool isAlive
    {
        set
        {
            mIsAlive = value;
            DispatchEvent(new CustomEvent(EVENT_IS_ALIVE_CHANGE));
        }
        get
        {
            return mIsAlive;
        }
    }
}
