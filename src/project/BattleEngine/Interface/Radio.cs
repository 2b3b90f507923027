/*
 * Base state machine for battle objects: a four-slot array tracks the initial state, playing, a
 * pause count and stopped, and RadioList forwards every transition and speed change to the items
 * it holds.
 */
using Interface.Base;
using System.Collections.Generic;

namespace Battle
{
    /// <summary>
    /// 战斗对象的父类，所有的状态机都应该使用此类
    /// </summary>
    public class Radio : EventDispatcher, IRadio
    {
        /// <summary>
        /// Slots: 0 is set only at creation, 1 is playing, 2 counts outstanding pauses, 3 is
        /// stopped; values below zero are clamped after every transition.
        /// </summary>
        private int[] _states;

        private float _speed;

        public Radio()
        {
            _states = new int[4];
            _states[0] = 1;
            _speed = 1;
        }

        public virtual void Update(int count, float deltaTime)
        {
        }

        public virtual void Play()
        {
            state = 1;
        }

        public virtual void Pause()
        {
            state = 2;
        }

        public virtual void Stop()
        {
            state = 3;
        }

        /// <summary>
        /// Play lowers the pause count and sets playing only when it reaches 0, so Pause, Pause,
        /// Play leaves the count at 1 and playing false, and a second Play resumes. Pause is
        /// ignored after Stop, and Stop zeroes the count. A fresh Radio plays on its first Play:
        /// the count goes to -1, playing is set, and the count is clamped back to 0.
        /// </summary>
        private int state
        {
            set
            {
                switch (value)
                {
                    case 1:
                        _states[0] = 0;
                        _states[3] = 0;
                        if (--_states[2] <= 0) _states[1] = 1;
                        break;
                    case 2:
                        _states[0] = 0;
                        if (_states[3] == 0)
                        {
                            _states[1] = 0;
                            _states[2]++;
                        }
                        break;
                    case 3:
                        _states[0] = 0;
                        _states[1] = 0;
                        _states[2] = 0;
                        _states[3] = 1;
                        break;
                }
                for (int i = _states.Length - 1; i >= 0; i--)
                {
                    if (_states[i] < 0) _states[i] = 0;
                }
            }
        }

        public virtual float speed
        {
            get
            {
                return _speed;
            }
            set
            {
                _speed = value;
            }
        }

        public virtual bool playing
        {
            get
            {
                return _states[1] > 0;
            }
        }

        public virtual bool pausing
        {
            get
            {
                return _states[2] > 0;
            }
        }

        public virtual bool stoping
        {
            get
            {
                return _states[3] > 0;
            }
        }
    }

    public class RadioList<T> : Radio where T : IRadio
    {
        protected List<T> _list;

        private List<T> _rlist;

        public RadioList()
        {
            _list = new List<T>();
            _rlist = new List<T>();
        }

        /// <summary>
        /// Iterates a copy of the list, so items may be added or deleted during their own Update
        /// without breaking the loop.
        /// </summary>
        public override void Update(int count, float deltaTime)
        {
            if (playing)
            {
                _rlist.Clear();
                _rlist.AddRange(_list);
                foreach (T item in _rlist)
                {
                    item.Update(count, deltaTime);
                }
            }
        }

        public override void Play()
        {
            base.Play();
            if (_list.Count > 0)
            {
                foreach (T item in _list)
                {
                    item.Play();
                }
            }
        }

        public override void Pause()
        {
            base.Pause();
            if (_list.Count > 0)
            {
                foreach (T item in _list)
                {
                    item.Pause();
                }
            }
        }

        public override void Stop()
        {
            base.Stop();
            if (_list.Count > 0)
            {
                foreach (T item in _list)
                {
                    item.Stop();
                }
            }
        }

        /// <summary>
        /// Setting speed also sets it on every current item; items added later take it in Add.
        /// </summary>
        public override float speed
        {
            set
            {
                base.speed = value;
                if (_list.Count > 0)
                {
                    foreach (T item in _list)
                    {
                        item.speed = speed;
                    }
                }
            }
        }

        /// <summary>
        /// Linear search, so Add and Del cost grows with the list's length.
        /// </summary>
        public bool Contains(T item) { return _list.IndexOf(item) != -1; }

        /// <summary>
        /// Null and duplicate items are ignored; a new item takes the list's speed but is not
        /// played, paused or stopped to match the list's state.
        /// </summary>
        public virtual void Add(T item)
        {
            if (item != null && !Contains(item))
            {
                item.speed = speed;
                _list.Add(item);
            }
        }

        /// <summary>
        /// The item is stopped before it is removed, so a deleted item is left in the stopped
        /// state.
        /// </summary>
        public virtual void Del(T item)
        {
            if (item != null && Contains(item))
            {
                item.Stop();
                _list.Remove(item);
            }
        }
    }
}
