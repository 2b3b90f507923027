/*
 * Drives one battle member's Animator and its child effect players from the member's MemberInfo.
 * PlayAction starts the animator state for an action. Each Update tick, while playing, sets the
 * animator speed, reports progress through the current action, turns attack and skill actions
 * toward their face position, and falls back to the member's default action once the current one
 * is over. Animation and effects run only while MemberInfo.animEnable is set and the Radio base is
 * not pausing; the ANIM_ENABLE_CHANGE listener, Play and Pause all re-apply this. ConfigView binds
 * a view and must precede Update, and Dispose unbinds everything.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
    public class MemberAction : Radio
    {
        private MemberInfo _info;
        private GameObject _view;
        /// <summary>
        /// Action being tracked each tick; null only between an action being cleared as over and
        /// the default action taking its place.
        /// </summary>
        private CharacterActionInfo _currentActionInfo;
        private Animator _animator;
        /// <summary>
        /// Effect players found under the view; they are played or suspended together with the
        /// animator.
        /// </summary>
        private List<EffectPlayInfo> _effectInfos;
        /// <summary>
        /// Per action name, the animator's bool parameter of that name, read once on first use and
        /// cleared whenever the view changes; a false entry makes PlayAction treat the action as
        /// having no animation.
        /// </summary>
        private Dictionary<string, bool> _stateNames;

        public MemberAction(MemberInfo memberInfo)
        {
            _info = memberInfo;
            _effectInfos = new List<EffectPlayInfo>();
            _stateNames = new Dictionary<string, bool>();
            AddMemberInfoEvent();
        }

        /// <summary>
        /// Undoes the old view's animator settings and clears both caches before binding, so effect
        /// players and state flags are always those of the new view.
        /// </summary>
        public void ConfigView(GameObject view)
        {
            UninstallComponent();
            _view = view;
            InitialComponent();
        }

        private void InitialComponent()
        {
            // May be null when the view has no Animator; every later use checks for that.
            _animator = _view.GetComponent<Animator>();

            if (_animator != null)
            {
				// AlwaysAnimate keeps the state machine advancing while the view is offscreen, so
				// UpdateAction still sees progress and actions still finish.
				_animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
            }

            _effectInfos.AddRange(_view.GetComponentsInChildren<EffectPlayInfo>());
            // Applies the current enable state to the freshly found animator and effect players.
            AnimEnableChangeHandler(null);

            // Gives a newly bound view a current action straight away.
            PlayAction(_info.defaultAction);
        }

        private void UninstallComponent()
        {
            if (_animator != null)
            {
                // Returns the animator to renderer-based culling, enabled and normal speed before
                // releasing it, so a reused view is not left paused or sped up.
                _animator.cullingMode = AnimatorCullingMode.BasedOnRenderers;
                _animator.enabled = true;
                _animator.speed = 1;
                _animator = null;
            }

            _effectInfos.Clear();
            _stateNames.Clear();
        }

        private void AddMemberInfoEvent()
        {
            _info.AddEventListener(MemberInfoEvent.ANIM_ENABLE_CHANGE, AnimEnableChangeHandler);
        }

        private void DelMemberInfoEvent()
        {
            _info.RemoveEventListener(MemberInfoEvent.ANIM_ENABLE_CHANGE, AnimEnableChangeHandler);
        }

        public void Dispose()
        {
            Stop();
            DelMemberInfoEvent();
            UninstallComponent();
            _view = null;
            _info = null;
        }

        private void AnimEnableChangeHandler(Interface.Base.IEvent e)
        {
            // Example: animEnable true but the Radio is pausing gives false, so the animator is
            // disabled and every effect player is suspended.
            bool enabled = (_info.animEnable && !pausing);

            if (_animator != null)
            {
                _animator.enabled = enabled;
            }

            _effectInfos.ForEach((EffectPlayInfo info) => {
                if (enabled)
                {
                    info.Play();
                }
                else
                {
                    info.Suspend();
                }
            });
        }

        /// <summary>
        /// 播放动作
        /// </summary>
        public void PlayAction(CharacterActionInfo info)
        {
            // A dead member never starts an action: the request is ended at once and does not
            // become current.
            if (_info.lifeState == LifeState.DEAD)
            {
                info.SetStateOver();
                return;
            }

            int stateHash = Animator.StringToHash("state");

            // The previous action is always ended before being replaced, whether or not its
            // animation finished.
            if (_currentActionInfo != null && _currentActionInfo.state != ActionState.OVER)
            {
                _currentActionInfo.SetStateOver();
            }

            // Same detail type and a looping request: the animator state keeps running untouched,
            // and the new info still becomes current below, so UpdateAction goes on tracking the
            // running state for it.
            if (_currentActionInfo != null && _currentActionInfo.detailType == info.detailType && info.looping)
            {
                // 继续在当前状态下继续循环Loop
                // 并且由子动作交给_currentActionInfo继续状态轮询
                // 自身不作处理
            }
            else 
            {
                string name = CharacterActionType.TO_NAME_HASH(info.detailType);
                if (_animator != null && !_stateNames.ContainsKey(name))
                {
                    _stateNames[name] = _animator.GetBool(name);
                }

                // The state is entered on layer 0 from time 0: Play jumps there at once, while
                // CrossFade blends over a normalized transition of 0.1.
                if (_animator != null && _stateNames[name])
                {
                    if (info.immediately)
                    {
                        _animator.Play(name, 0, 0.0f);
                    }
                    else
                    {
                        _animator.CrossFade(name, 0.1f, 0, 0.0f);
                    }
                }
                else
                {
                    // Without an animator or a true state flag, the animation-time condition is
                    // filled with int.MaxValue and the action ends immediately.
                    info.InjectCondition(ActionCallBackConditionType.ANIMATION_TIME, int.MaxValue);
                    info.SetStateOver();
                }
            }

            // Even an action ended above becomes current; the next tick's CheckDoDefaultAction
            // sees it as over and starts the default action.
            _currentActionInfo = info;
        }

        /// <summary>
        /// 开始
        /// </summary>
        public override void Play()
        {
            base.Play();

            if (playing)
            {
                AnimEnableChangeHandler(null);
            }
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public override void Pause()
        {
            base.Pause();

            if (pausing)
            {
                AnimEnableChangeHandler(null);
            }
        }

        /// <summary>
        /// 心跳更新
        /// </summary>
        public override void Update(int count, float deltaTime)
        {
            if (playing)
            {
                // Radio speed scales both this tick's time and, through UpdatePlaySpeed, the
                // animator speed.
                deltaTime *= speed;
                UpdatePlaySpeed();

                if (_currentActionInfo != null)
                {
                    UpdateAction();
                    UpdateAtskRotate(count, deltaTime);
                    // 如果一轮的动作播放完了
                    CheckDoDefaultAction();
                }
            }
        }

        private void UpdatePlaySpeed()
        {
            // Speed is the action's playSpeed, scaled for walking by move speed and for attack or
            // skill actions by attack speed, each divided by its ratio constant. Example:
            // playSpeed 1 with moveSpeed twice MOVE_SPEED_NO_RATIO gives 2, and a Radio speed of
            // 1.5 makes the animator run at 3.
            float playSpeed = 1f;
            if (_currentActionInfo != null)
            {
                playSpeed = _currentActionInfo.playSpeed;
                switch (_currentActionInfo.detailType)
                {
                    case CharacterActionType.WALK:
                        playSpeed *= _info.moveSpeed / MemberInfo.MOVE_SPEED_NO_RATIO;
                        break;
                    default:
                        if (CharacterActionType.IS_AT_SK(_currentActionInfo.detailType))
                        {
                            playSpeed *= _info.attackSpeed / MemberInfo.ATTACK_SPEED_NO_RATIO;
                        }
                        break;
                }
            }

            if (_animator != null)
            {
                _animator.speed = playSpeed * this.speed;
            }
        }

        private void UpdateAction()
        {
            // During a transition the current state info still describes the outgoing state, so
            // progress is read only once the transition is done.
            if (_animator != null && _animator.IsInTransition(0) == false)
            {
                string name = CharacterActionType.TO_NAME_HASH(_currentActionInfo.detailType);
                AnimatorStateInfo info = _animator.GetCurrentAnimatorStateInfo(0);

                if (info.IsName(name))
                {
                    // Overall progress across repeats. Example: loopTimes 3, loopCount 2 and
                    // normalizedTime 0.5 give (2 - 1 + 0.5) / 3 = 0.5.
                    float rate = (_currentActionInfo.loopCount - 1 + info.normalizedTime) / _currentActionInfo.loopTimes;
                    bool looping = _currentActionInfo.looping;

                    // A non-looping action repeated loopTimes times restarts its state after each
                    // finished pass; the local looping flag stops that tick from also ending the
                    // action.
                    if (!looping && info.normalizedTime >= 1 && _currentActionInfo.loopCount < _currentActionInfo.loopTimes)
                    {
                        _currentActionInfo.loopCount++;
                        _animator.Play(CharacterActionType.TO_NAME_HASH(_currentActionInfo.detailType), 0, 0.0f);
                        looping = true;
                    }

                    _currentActionInfo.InjectCondition(1, rate);

                    // Only non-looping actions end here, once progress passes 1 plus clamp.
                    // Example: loopCount 1, loopTimes 1 and clamp 0.2 end the action when
                    // normalizedTime reaches 1.2.
                    if (!looping && rate >= 1 + _currentActionInfo.clamp)
                    {
                        _currentActionInfo.SetStateOver();
                    }
                }
            }
        }

        private void UpdateAtskRotate(int count, float deltaTime)
        {
            // Attack and skill actions turn the member toward facePosition on the horizontal plane
            // until rotateOver is set.
            if (CharacterActionType.IS_AT_SK(_currentActionInfo.detailType))
            {
                AtskActionInfo info = _currentActionInfo as AtskActionInfo;
                if (info.rotateOver == false)
                {
                    Vector3 to = info.facePosition;
                    Vector3 toward = to - _info.position;
                    toward.y = 0;

                    // A target straight above, below or at the member leaves no direction to look
                    // along, so no turn is made.
                    if (toward != Vector3.zero)
                    {
                        Quaternion toQuaternion = Quaternion.LookRotation(toward, Vector3.up);
                        // Each tick moves the fraction rotateSpeed * deltaTime of the remaining
                        // turn. Example: 5 * 0.02 covers a tenth of the gap; a product of 1 or
                        // more lands on the target.
                        Quaternion quaternion = Quaternion.Slerp(_info.rotation, toQuaternion, _info.rotateSpeed * deltaTime);
                        Vector3 euler = quaternion.eulerAngles;
                        // Pitch and roll are dropped so the member stays upright.
                        euler.z = 0;
                        euler.x = 0;
                        quaternion = Quaternion.Euler(euler);

                        // 如果本次的旋转误差小于10度 视为IDEL
                        info.rotateOver = Quaternion.Angle(quaternion, toQuaternion) < 10;
                        // Within 10 degrees the exact target rotation is used, and no further
                        // turning happens for this action.
                        _info.rotation = info.rotateOver ? toQuaternion : quaternion;
                    }
                }
            }
        }

        /// <summary>
        /// Clears a finished action and starts the default action. While the member is dead,
        /// PlayAction refuses the default action, so _currentActionInfo stays null and the attempt
        /// repeats every tick.
        /// </summary>
        private void CheckDoDefaultAction()
        {
            if (_currentActionInfo != null)
            {
                // 停止前一个停止的一帧
                if (_info.lifeState == LifeState.DEAD)
                {
                    _currentActionInfo.SetStateOver();
                }

                if (_currentActionInfo.state == ActionState.OVER)
                {
                    _currentActionInfo = null;
                }
            }
            if (_currentActionInfo == null)
            {
                PlayAction(_info.defaultAction);
            }
        }
    }
}
