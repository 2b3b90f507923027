/*
 * Applies visual effects to one battle member's view. It swaps renderer materials to tint, grey or
 * alpha shader variants on MemberInfo shader and burst events. It also steps per-tick effect
 * actions: scale, rotate, blink to a point, and blink back. _effectInfos holds at most one action
 * per effect type, and a new one of the same type ends the old. Blink and blink-back actions keep
 * the member's ACTION_LOCK and EFFECT_ACTION_LOCK counters raised from start until they complete,
 * are ended, or are replaced. ConfigView must run before any shader change, since it collects the
 * renderers and their original materials.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;
using Battle;
using System;

namespace Battle
{
    public class MemberEffect : Radio
    {
        public MemberEffect(MemberInfo memberInfo)
        {
            _info = memberInfo;
            _effectInfos = new Dictionary<int, CharacterEffectActionInfo>();
            AddMemberInfoEvent();
        }

        private const float beRedTime = 0.1f;

        private MemberInfo _info;
        private GameObject _view;
        /// <summary>
        /// Active effect actions keyed by effect type, one per type; entries leave in
        /// HandleActionEffect once over.
        /// </summary>
        private Dictionary<int, CharacterEffectActionInfo> _effectInfos;
        /// <summary>
        /// Body renderers only, without those under effect players; _originMaterials and every
        /// array in _materials are parallel to it by index.
        /// </summary>
        private Renderer[] _renderers;
        private Material[] _originMaterials;
        /// <summary>
        /// Generated materials per shader type, built on first use of that type and reused on later
        /// calls.
        /// </summary>
        private Dictionary<int, Material[]> _materials;
        /// <summary>
        /// Burst-casting tint; non-null while that tint has been applied and not yet lifted.
        /// </summary>
        private TintShaderInfo _burstShader;
        /// <summary>
        /// Seconds left before a hit flash is lifted; only positive values count down.
        /// </summary>
        private float _beHitTick;

        public void ConfigView(GameObject view)
        {
            UninstallComponent();
            _view = view;
            InstallComponent();
        }

        private void InstallComponent()
        {
            // Renderers under effect players are collected first and excluded below, so shader
            // swaps leave effect visuals alone.
            List<Renderer> exceptRenderers = new List<Renderer>();
            EffectPlayInfo[] effectPlayInfos = _view.GetComponentsInChildren<EffectPlayInfo>();
            if (effectPlayInfos.Length > 0)
            {
                Array.ForEach(effectPlayInfos, (info) => {
                    exceptRenderers.AddRange(info.gameObject.GetComponentsInChildren<Renderer>());
                });
            }

            Renderer[] renderers = _view.GetComponentsInChildren<Renderer>();
            _renderers = Array.FindAll(renderers, (renderer) => exceptRenderers.IndexOf(renderer) == -1);
            // Renderer.material hands each renderer its own material instance; these are what a
            // null shader restores.
            _originMaterials = Array.ConvertAll(_renderers, renderer => renderer.material);

            // Gives a newly bound view the member's current shader at once.
            UpdateShader(_info.currentShaderInfo);
        }

        private void UninstallComponent()
        {
            // Arrays are dropped only if a shader was ever applied; otherwise the old renderer
            // lists stay until InstallComponent replaces them.
            if (_materials != null)
            {
                foreach (Material[] mats in _materials.Values)
                {
                    // Each generated material array is passed to DestroyHelper.Destroy before the
                    // cache is dropped.
                    DestroyHelper.Destroy(mats);
                }

                _materials = null;
                _originMaterials = null;
                _renderers = null;
            }
        }

        private void AddMemberInfoEvent()
        {
            _info.AddEventListener(MemberInfoEvent.SHADER_CHANGE, ShaderChangeHandler);
            _info.AddEventListener(MemberInfoEvent.BURST_STATE_CHANGE, BurstStateChangeHandler);
        }

        private void DelMemberInfoEvent()
        {
            _info.RemoveEventListener(MemberInfoEvent.SHADER_CHANGE, ShaderChangeHandler);
            _info.RemoveEventListener(MemberInfoEvent.BURST_STATE_CHANGE, BurstStateChangeHandler);
        }

        public void Dispose()
        {
            Stop();
            DelMemberInfoEvent();
            _view = null;
            _info = null;
        }

        private void BurstStateChangeHandler(IEvent e)
        {
            // Only monsters react. CASTING applies a reddish tint over the current shader; CD
            // restores the member's own shader only when that tint was applied. Other burst states
            // change nothing.
            if (_info.typeInfo.type == BattleMemberType.MONSTER)
            {
                switch (_info.burstState)
                {
                    case BurstState.CASTING:
                        _burstShader = new TintShaderInfo();
                        _burstShader.color = new Color(1, 0.4f, 0.4f);
                        UpdateShader(_burstShader);
                        break;
                    case BurstState.CD:
                        if (_burstShader != null)
                        {
                            _burstShader = null;
                            UpdateShader(_info.currentShaderInfo);
                        }
                        break;
                }
            }
        }

        private void ShaderChangeHandler(IEvent e)
        {
            UpdateShader(_info.currentShaderInfo);
        }

        /// <summary>
        /// A null shader restores the original materials. Otherwise each renderer is given a
        /// material of the type's shader, created once per type per view, and the color from the
        /// matching info subtype is set. Example: the first TINT call builds one material per
        /// renderer, and later TINT calls reuse them and only change the tint color.
        /// </summary>
        public void UpdateShader(IShaderInfo shaderInfo)
        {
            if (shaderInfo != null)
            {
                if (_materials == null)
                {
                    _materials = new Dictionary<int,Material[]>();
                }

                if (!_materials.ContainsKey(shaderInfo.type))
                {
                    Shader shader = null;
                    switch (shaderInfo.type)
                    {
                        case ShaderType.TINT:
                            shader = ShaderConst.Find(ShaderConst.UNLIT_TINT);
                            break;
                        case ShaderType.TINT_GREY:
                            shader = ShaderConst.Find(ShaderConst.GRAY_SCALE_UNLIT);
                            break;
                        case ShaderType.TINT_ALPHA:
                            shader = ShaderConst.Find(ShaderConst.UNLIT_TRANSPRENT_TINT);
                            break;
                        case ShaderType.UNLIT_TINT_ALPHA:
                            // Shares the UNLIT_TINT shader with TINT, but keeps its own material
                            // set and takes its color from UnlitTintAlphaShaderInfo.
                            shader = ShaderConst.Find(ShaderConst.UNLIT_TINT);
                            break;
                    }

                    _materials[shaderInfo.type] = new Material[_originMaterials.Length];
                    for (int i = _materials[shaderInfo.type].Length - 1; i >= 0; i--)
                    {
                        _materials[shaderInfo.type][i] = new Material(shader);
                        // Copying the original material's property values onto the new shader
                        // carries over the view's existing look.
                        _materials[shaderInfo.type][i].CopyPropertiesFromMaterial(_originMaterials[i]);
                    }
                }

                for (int i = _renderers.Length - 1; i >= 0; i--)
                {
                    // Index i pairs each renderer with its own material, which relies on the
                    // arrays staying parallel.
                    _renderers[i].material = _materials[shaderInfo.type][i];
                }

                switch (shaderInfo.type)
                {
                    case ShaderType.TINT:
                        foreach (Renderer renderer in _renderers)
                        {
                            renderer.material.SetColor(ShaderConst.PROPERTY_TINT_COLOR, ((shaderInfo as TintShaderInfo).color));
                        }
                        break;
                    // The grey variant sets the main color, while the other three set the tint
                    // color property.
                    case ShaderType.TINT_GREY:
                        foreach (Renderer renderer in _renderers)
                        {
                            renderer.material.color = ((shaderInfo as TintGreyShaderInfo).color);
                        }
                        break;
                    case ShaderType.TINT_ALPHA:
                        foreach (Renderer renderer in _renderers)
                        {
                            renderer.material.SetColor(ShaderConst.PROPERTY_TINT_COLOR, ((shaderInfo as TintAlphaShaderInfo).color));
                        }
                        break;
                    case ShaderType.UNLIT_TINT_ALPHA:
                        foreach (Renderer renderer in _renderers)
                        {
                            renderer.material.SetColor(ShaderConst.PROPERTY_TINT_COLOR, ((shaderInfo as UnlitTintAlphaShaderInfo).color));
                        }
                        break;
                }
            }
            else
            {
                // Index i pairs each renderer with its own original material.
                for (int i = _renderers.Length - 1; i >= 0; i--)
                {
                    _renderers[i].material = _originMaterials[i];
                }
            }
        }

        public void PlayActionEffect(CharacterEffectActionInfo actionInfo)
        {
            // Blink kinds check distance before registering; scale and rotate register straight
            // away; any other type is ignored.
            switch (actionInfo.detailType)
            {
                case CharacterEffectActionType.BLINK:
                    PlayBlinkAction(actionInfo as BlinkActionInfo);
                    break;
                case CharacterEffectActionType.BLINK_BACK:
                    PlayBlinkBackAction(actionInfo as BlinkBackActionInfo);
                    break;
                case CharacterEffectActionType.SCALE:
                case CharacterEffectActionType.ROTATE:
                    DoConinousActionEffect(actionInfo);
                    break;
            }
        }

        private void PlayBlinkAction(BlinkActionInfo actionInfo)
        {
            // Already within minDistance of the target: the blink ends at once and no locks are
            // taken.
            if (Vector3.Distance(_info.position, actionInfo.to) <= actionInfo.minDistance)
            {
                actionInfo.SetStateOver();
                return;
            }

            // These increments are undone once by UpdateBlink, or by DoConinousActionEffect if
            // another blink replaces this one.
            _info[MemberInfo.ACTION_LOCK]++;
            _info[MemberInfo.EFFECT_ACTION_LOCK]++;
            DoConinousActionEffect(actionInfo);
        }

        private void PlayBlinkBackAction(BlinkBackActionInfo actionInfo)
        {
            if (Vector3.Distance(_info.position, _info.lastBlinkPoint) <= actionInfo.minDistance)
            {
                actionInfo.SetStateOver();
                return;
            }

            _info[MemberInfo.ACTION_LOCK]++;
            _info[MemberInfo.EFFECT_ACTION_LOCK]++;
            DoConinousActionEffect(actionInfo);
        }

        private void DoConinousActionEffect(CharacterEffectActionInfo actionInfo)
        {
            // A running action of the same type is ended first. A replaced blink never reaches
            // UpdateBlink again, so its locks are released here. Example: two blinks in a row
            // raise each counter to 2, the replacement drops it to 1, and the second blink's
            // completion returns it to 0.
            if (_effectInfos.ContainsKey(actionInfo.detailType))
            {
                _effectInfos[actionInfo.detailType].SetStateOver();
                if (actionInfo.detailType == CharacterEffectActionType.BLINK || actionInfo.detailType == CharacterEffectActionType.BLINK_BACK)
                {
                    _info[MemberInfo.ACTION_LOCK]--;
                    _info[MemberInfo.EFFECT_ACTION_LOCK]--;
                }
            }

            _effectInfos[actionInfo.detailType] = actionInfo;
        }

        /// <summary>
        /// 心跳更新
        /// </summary>
        public override void Update(int count, float deltaTime)
        {
            if (playing)
            {
                // Radio speed scales the time used by every effect this tick.
                deltaTime *= speed;

                HandleActionEffect(count, deltaTime);
                HandleBeHitRed(count, deltaTime);
            }
        }

        private void HandleBeHitRed(int count, float deltaTime)
        {
            // The timer counts down only while positive. On reaching zero the original materials
            // return, unless the member has its own shader active, which then stays.
            if (_beHitTick > 0 && (_beHitTick -= deltaTime) <= 0 && _info.currentShaderInfo == null)
            {
                UpdateShader(null);
            }
        }

        private void HandleActionEffect(int count, float deltaTime)
        {
            // The keys are copied so finished entries can be removed while looping.
            List<int> keys = new List<int>(_effectInfos.Keys);
            for (int i = keys.Count - 1; i >= 0; i--)
            {
                var action = this._effectInfos[keys[i]];
                
                switch (action.detailType)
                {
                    case CharacterEffectActionType.ROTATE:
                        UpdateRotate(action as RotateActionInfo, count, deltaTime);
                        break;
                    case CharacterEffectActionType.SCALE:
                        UpdateScale(action as ScaleActionInfo, count, deltaTime);
                        break;
                    case CharacterEffectActionType.BLINK:
                        UpdateBlink(action as BlinkActionInfo, count, deltaTime);
                        break;
                    case CharacterEffectActionType.BLINK_BACK:
                        UpdateBlinkBack(action as BlinkBackActionInfo, count, deltaTime);
                        break;
                }

                // An action that ends during its own update is removed in the same tick.
                if (action.state == ActionState.OVER)
                {
                    _effectInfos.Remove(keys[i]);
                }
            }
        }

        private void UpdateScale(ScaleActionInfo info, int count, float deltaTime)
        {
            if (info.state == ActionState.ACTING)
            {
                Vector3 current = _info.currentScale;
                // Each axis moves toward its target at |speed| per second, with the sign chosen
                // per axis.
                Vector3 speed = new Vector3((current.x < info.scale.x ? 1 : -1) * Math.Abs(info.speed),
                    (current.y < info.scale.y ? 1 : -1) * Math.Abs(info.speed),
                    (current.z < info.scale.z ? 1 : -1) * Math.Abs(info.speed));

                Vector3 scale = current + speed * deltaTime;

                // A product of zero or below means the step reached or passed the target, so the
                // axis snaps to it. Example: x 1, target 2, speed 3, deltaTime 0.5 give 2.5; (1 -
                // 2) * (2.5 - 2) = -0.5, so x becomes 2.
                if ((current.x - info.scale.x) * (scale.x - info.scale.x) <= 0)
                {
                    scale.x = info.scale.x;
                }
                if ((current.y - info.scale.y) * (scale.y - info.scale.y) <= 0)
                {
                    scale.y = info.scale.y;
                }
                if ((current.z - info.scale.z) * (scale.z - info.scale.z) <= 0)
                {
                    scale.z = info.scale.z;
                }

                _info.currentScale = scale;

                // Ends only once all three axes have snapped to the target.
                if (scale.Equals(info.scale))
                {
                    info.SetStateOver();
                }
            }
        }

        private void UpdateRotate(RotateActionInfo info, int count, float deltaTime)
        {
            if (info.state == ActionState.ACTING)
            {
                Quaternion quaternion = _info.rotation;
                // Looks toward info.to, keeping the member's current up direction.
                Quaternion toQuaternion = Quaternion.LookRotation(info.to - _info.position, _info.rotation * Vector3.up);
                quaternion = Quaternion.Slerp(quaternion, toQuaternion, _info.rotateSpeed * deltaTime);

                // Within 10 degrees the turn snaps to the target and ends the action; the result
                // is then flattened to yaw only.
                if (Quaternion.Angle(quaternion, toQuaternion) < 10)
                {
                    quaternion = toQuaternion;
                    info.SetStateOver();
                }

                Vector3 euler = quaternion.eulerAngles;
                euler.z = 0;
                euler.x = 0;
                quaternion = Quaternion.Euler(euler);
                _info.rotation = quaternion;
            }
        }

        private void UpdateBlink(BlinkActionInfo info, int count, float deltaTime)
        {
            if (info.state == ActionState.ACTING)
            {
                // When info.Update reports true, the member saves its current place and rotation
                // for a blink back. It then moves to the walkable point closest to info.to, marks
                // the position condition, ends the action and releases its locks.
                if (info.Update(deltaTime))
                {
                    _info.lastBlinkPoint = _info.position;
                    _info.lastBlinkRotation = _info.rotation;
                    var target = Singleton<SceneStepManager>.inst.GetClosestWalkablePoint(info.to);
                    _view.transform.position = _info.position = target;
                    info.InjectCondition(ActionCallBackConditionType.POSITION, true);
                    info.SetStateOver();
                    _info[MemberInfo.ACTION_LOCK]--;
                    _info[MemberInfo.EFFECT_ACTION_LOCK]--;
                }
            }
            else
            {
                // The action was ended some other way, so its locks are released here, and
                // HandleActionEffect then removes it.
                _info[MemberInfo.ACTION_LOCK]--;
                _info[MemberInfo.EFFECT_ACTION_LOCK]--;
            }
        }

        private void UpdateBlinkBack(BlinkBackActionInfo info, int count, float deltaTime)
        {
            if (info.state == ActionState.ACTING)
            {
                if (info.Update(deltaTime))
                {
                    // Returns view and member to the saved place and rotation.
                    _view.transform.position = _info.position = _info.lastBlinkPoint;
                    _view.transform.rotation = _info.rotation = _info.lastBlinkRotation;
                    // Saved values are rewritten with what was just applied, so another blink back
                    // goes to the same place.
                    _info.lastBlinkPoint = _info.position;
                    _info.lastBlinkRotation = _info.rotation;
                    info.InjectCondition(ActionCallBackConditionType.POSITION, true);
                    info.SetStateOver();
                    _info[MemberInfo.ACTION_LOCK]--;
                    _info[MemberInfo.EFFECT_ACTION_LOCK]--;
                }
            }
            else
            {
                // The action was ended some other way, so its locks are released here, and
                // HandleActionEffect then removes it.
                _info[MemberInfo.ACTION_LOCK]--;
                _info[MemberInfo.EFFECT_ACTION_LOCK]--;
            }
        }
    }
}
