/*
 * Binds one battle member's data record to its scene object. It listens to events on the
 * MemberInfo and turns them into actions, effects, path movement, and layer, visibility and
 * gravity changes on the current view. The member keeps its original view and swaps in other
 * models when the model id changes. On each swap it copies the transform across and hands the
 * replaced model back to the resource manager, chosen by id range. On death, a DeadProxy on the
 * view plays the death sequence and then returns that view. Play, Pause, Stop, Update and speed
 * are passed on to the action, effect and path parts.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;
using Utils;

namespace Battle
{
    /// <summary>
    /// playing and pausing are inherited from Radio and are read by Update and
    /// GravityChangeHandler.
    /// </summary>
    public class Member : Radio
    {
        private Manager _manager;
        private MemberInfo _info;
        private GameObject _view;
        /// <summary>
        /// The view the member was built with; the member returns to it when the model changes back
        /// to the original or when the member dies without shape shifting.
        /// </summary>
        private GameObject _origin;
        private MemberAction _action;
        private MemberEffect _effect;
        private MemberPath _path;
        private Rigidbody _rigidBody;
        private CollisionDetecter _collisionDetecter;
        private Func<List<MemberInfo>> _listAliveProxy;
        /// <summary>
        /// Id of the model shown in _view. It lags behind _info.currentModelId until ReplaceView
        /// runs, which lets the old model be returned under its own id.
        /// </summary>
        private int _modelId;
        private Vector3 _lastSyncPosition;

        public Member(MemberInfo memberInfo, GameObject view)
        {
            _info = memberInfo;
            _origin = view;
            _modelId = _info.currentModelId;
            _action = new MemberAction(_info);
            _effect = new MemberEffect(_info);

            // ConfigView copies the view's transform into the info and installs components, so
            // _action and _effect must exist before this call.
            ConfigView(_origin);
            AddMemberInfoEvent();
        }

        public void ConfigManager(Manager manager)
        {
            _manager = manager;
        }

        public void ConfigProxy(Func<List<MemberInfo>> listAliveProxy)
        {
            _listAliveProxy = listAliveProxy;
            // InstallComponent also hands the proxy to each new path, so a path created after this
            // call still receives it.
            if(_path != null) _path.ConfigProxy(_listAliveProxy);
        }

        // 获得模型后重置成员信息
        private void ConfigView(GameObject view)
        {
            // The path and collision components on the previous view are removed before the new
            // view is adopted.
            UninstallComponent();

            _view = view;
            _info.position = _view.transform.position;
            _info.rotation = _view.transform.rotation;
            _info.currentScale = _info.originScale = _view.transform.localScale;
            _action.ConfigView(_view);
            _effect.ConfigView(_view);
            InstallComponent();

            // Calling the handlers with a null event pushes the info's current layer, gravity and
            // visibility onto the new view.
            LayerChangeHandler(null);
            GravityChangeHandler(null);
            VisibleChangeHandler(null);
        }

        private void InstallComponent()
        {
            _path = _view.AddMissingComponent<MemberPath>();
            _path.ConfigInfo(_info);
            _path.ConfigProxy(_listAliveProxy);
            // Only character models get a size taken from the collider, a rigidbody and collision
            // detection; other model types get only the path.
            if (_info.currentModelType == BattleModelType.CHARACTER)
            {
                CapsuleCollider capsuleCollider = _view.GetComponent<CapsuleCollider>();
                _info.radius = capsuleCollider.radius;
                // Height comes from the collider's world bounds and so includes scale, while the
                // radius is the collider's own unscaled value.
                _info.height = capsuleCollider.bounds.size.y;

                _rigidBody = _view.GetComponent<Rigidbody>();

                // A current model that differs from the original adds an effect whose id depends
                // on side: 11018 for side 1 and 11019 otherwise.
                if(_info.currentModelId != _info.originModelId)
                {
                    CharacterContainer cc = _view.GetComponent<CharacterContainer>();
                    EffectItem item = new EffectItem();
                    item.effectId = _info.side == 1 ? 11018 : 11019;
                    item.projection = true;
                    cc.Add(item);
                }

                _collisionDetecter = _view.AddMissingComponent<CollisionDetecter>();
                _collisionDetecter.collisionInfo = _info;
            }
            else
            {
                //效果涂装特殊
            }
        }

        private void UninstallComponent()
        {
            // DestroyHelper skips null components, so this also works on the first configuration,
            // when none exist yet.
            DestroyHelper.Destroy(new Component[]{_collisionDetecter, _path});
            // The rigidbody belongs to the view, so only the reference is dropped here.
            _rigidBody = null;
        }

        // 成员信息包含的事件
        // 事件监听
        private void AddMemberInfoEvent()
        {
            _info.AddEventListener("layer_change", LayerChangeHandler);
            _info.AddEventListener("life_change", LifeChangeHandler);
            _info.AddEventListener("action", DoActionHandler);
            _info.AddEventListener("action_effect", DoActionEffectHandler);
            _info.AddEventListener("gravity_change", GravityChangeHandler);
            _info.AddEventListener("model_change", ModelChangeHandler);
            _info.AddEventListener("visible_change", VisibleChangeHandler);
        }

        private void DelMemberInfoEvent()
        {
            _info.RemoveEventListener("layer_change", LayerChangeHandler);
            _info.RemoveEventListener("life_change", LifeChangeHandler);
            _info.RemoveEventListener("action", DoActionHandler);
            _info.RemoveEventListener("action_effect", DoActionEffectHandler);
            _info.RemoveEventListener("gravity_change", GravityChangeHandler);
            _info.RemoveEventListener("model_change", ModelChangeHandler);
            _info.RemoveEventListener("visible_change", VisibleChangeHandler);
        }

        public void Dispose()
        {
            // Stop runs first so that the parts halt before their listeners and components are
            // removed.
            Stop();
            DelMemberInfoEvent();
            UninstallComponent();

            _action.Dispose();
            _action = null;
            _effect.Dispose();
            _effect = null;
            _path.Dispose();
            _path = null;
            _view = null;
            _info = null;
            _origin = null;
        }

        // 事件处理器
        private void DoActionHandler(IEvent e)
        {
            CharacterActionInfo info = e.eventData as CharacterActionInfo;
            switch (info.detailType)
            {
                // Detail type 1 is a walk; when walking is disabled, the action is ended at once
                // instead of played.
                case 1:
                    if (_info.walkEnable)
                    {
                        _path.Walk(info as WalkActionInfo);
                        _action.PlayAction(info);
                    }
                    else
                    {
                        info.SetStateOver();
                    }
                    break;

                default:
                    _action.PlayAction(info);
                    break;
            }
        }

        private void DoActionEffectHandler(IEvent e)
        {
            CharacterEffectActionInfo info = e.eventData as CharacterEffectActionInfo;
            switch (info.detailType)
            {
                // Detail type 1 here is a move, driven by the path instead of the effect part.
                case 1:
                    _path.Move(info as MoveActionInfo);
                    break;
                default:
                    _effect.PlayActionEffect(info);
                    break;
            }
        }

        private void LayerChangeHandler(IEvent e)
        {
            LayerHelper.SetLayer(_view, _info.layer);
        }

        private void VisibleChangeHandler(IEvent e)
        {
            // Renderers are gathered on every call, so renderers added to the view later still
            // follow the visible flag.
            Renderer[] rs = _view.GetComponentsInChildren<Renderer>();
            foreach(var r in rs)
            {
                r.enabled = _info.visible;
            }
        }

        private void LifeChangeHandler(IEvent e)
        {
            // Only the DEAD state is handled; all other life changes are ignored.
            if (_info.lifeState == LifeState.DEAD)
            {
                // When shape shifting, the original view goes back under the original id and the
                // current model stays to play the death; otherwise the original view is swapped
                // back in first and plays the death itself.
                if (_info.shapeShifting)
                {
                    ReturnView(_info.originModelId, _origin);
                }
                else
                {
                    ReplaceView(_origin);
                }

                DeadProxy proxy = _view.AddMissingComponent<DeadProxy>();
                // Id, view and effect are captured in locals so the callback returns the exact
                // view the proxy sits on, even if Dispose or a later swap has changed or cleared
                // the member's fields by then.
                int modelId = _info.currentModelId;
                GameObject modelView = _view;
                MemberEffect memberEffect = _effect;
                proxy.Config(
                    () =>
                    {
                        memberEffect.UpdateShader(null);
                        ReturnView(modelId, modelView);
                    }
                );
                proxy.Play();
            }
        }

        private void GravityChangeHandler(IEvent e)
        {
            if (_rigidBody != null)
            {
                // Gravity stays off while paused even if the info asks for it; Play calls this
                // handler again to restore gravity.
                _rigidBody.useGravity = _info.useGravity && !pausing;
            }
        }

        private void ModelChangeHandler(IEvent e)
        {
            if (_info.currentModelId == _info.originModelId)
            {
                // Returning to the original model needs no load; any other id is requested from
                // the resource manager, which calls ReplaceView with the loaded object.
                ReplaceView(_origin);
            }
            else
            {
                LoadView(_info.currentModelId, ReplaceView);
            }
        }

        //----------//----------
        private void ReplaceView(GameObject view)
        {
            if (_view != view)
            {
                // The old view's transform is copied and its gravity reset first; the old model is
                // then returned only if it was not the original, because the original always stays
                // with the member.
                CopyProps(_view, view);
                RevertViewProps();
                if (_modelId != _info.originModelId)
                {
                    ReturnView(_modelId, _view);
                }

                // _modelId changes only after the return, so the old model goes back under its own
                // id: a switch from 30005 to 10020 sends the 30005 object to ReturnCharactor.
                _modelId = _info.currentModelId;

                view.SetActive(true);
                ConfigView(view);
            }
        }

        private void CopyProps(GameObject from, GameObject to)
        {
            to.transform.position = from.transform.position;
            to.transform.rotation = from.transform.rotation;
            to.transform.localScale = from.transform.localScale;
        }

        private void RevertViewProps()
        {
            if (_rigidBody != null)
            {
                _rigidBody.useGravity = true;
            }
        }

        private void LoadView(int id, GameObjectLoadHandler handler)
        {
            // Ids of 30000 and above are characters and ids from 10000 to 29999 are effects; lower
            // ids are only logged, so the handler is never called for them.
            if (id >= 30000)
            {
                _manager.resourceManager.GetCharactor(id, handler);
            }
            else if(id >= 10000)
            {
                _manager.resourceManager.GetEffect(id, handler);
            }
            else
            {
                DebugUtil.LogError("Model id not exist: Summon load model id is not exist " + id);
            }
        }

        private void ReturnView(int id, GameObject source)
        {
            // Uses the same id ranges as LoadView, so each view goes back through the call that
            // matches the one that loaded it.
            if (id >= 30000)
            {
                _manager.resourceManager.ReturnCharactor(id, source);
            }
            else if(id >= 10000)
            {
                _manager.resourceManager.ReturnEffect(id, source);
            }
            else
            {
                DebugUtil.LogError("Model id not exist: Summon load model id is not exist " + id);
            }
        }
        //----------//----------

        public override void Play()
        {
            base.Play();
            
            if(_action != null) _action.Play();
            if(_effect != null) _effect.Play();
            if(_path != null) _path.Play();
            
            // Reapplied because GravityChangeHandler keeps gravity off while paused.
            GravityChangeHandler(null);
        }

        public override void Pause()
        {
            base.Pause();

            if (_action != null) _action.Pause();
            if (_effect != null) _effect.Pause();
            if (_path != null) _path.Pause();
        }

        public override void Stop()
        {
            base.Stop();

            if (_action != null) _action.Stop();
            if (_effect != null) _effect.Stop();
            if (_path != null) _path.Stop();
        }

        public override void Update(int count, float deltaTime)
        {
            if (playing)
            {
                if(_action != null) _action.Update(count, deltaTime);
                if(_effect != null) _effect.Update(count, deltaTime);

                // Rotation and scale are pushed from the info on every playing frame; position is
                // not set here.
                if(_view != null)
                {
                    _view.transform.rotation = _info.rotation;
                    _view.transform.localScale = _info.currentScale;
                }
            }
        }

        public override float speed
        {
            get { return base.speed; }
            set 
            {
                base.speed = value;
                // Each part receives base.speed rather than value, so whatever the base setter
                // stores is the speed that propagates.
                if( _action != null) _action.speed = base.speed;
                if( _effect != null) _effect.speed = base.speed;
                if (_path != null) _path.speed = base.speed;
            }
        }

        public GameObject view
        {
            get { return _view; }
        }

        public MemberInfo memberInfo
        {
            get { return _info; }
        }
    }
}
