/*
 * Turns member events into queued sounds and hands them to the sound model one per update. Hit
 * events queue a sound only for targets on side 2. Play-sound actions queue the requested id and
 * are marked over at once. Update moves the oldest queued sound into the model and the active
 * list, then prunes stopped sounds. Play, Pause and Stop push the matching state onto each active
 * sound.
 */
using System.Collections.Generic;
using Interface.Base;

namespace Battle
{
    public class AudioManager : Radio
    {
        private SoundModel _soundModel;

        /// <summary>
        /// Members whose events are subscribed. Checking this list keeps Add and Del from
        /// subscribing or unsubscribing a member twice.
        /// </summary>
        private List<MemberInfo> _memberInfos;
        /// <summary>
        /// Sounds waiting to be handed to the model, oldest first.
        /// </summary>
        private List<SoundInfo> _cacheInfos;
        /// <summary>
        /// Sounds already handed to the model, kept so their state can be changed together and
        /// dropped once it reads Stop.
        /// </summary>
        private List<SoundInfo> _soundInfos;

        public AudioManager()
        {
            _memberInfos = new List<MemberInfo>();
            _cacheInfos = new List<SoundInfo>();
            _soundInfos = new List<SoundInfo>();
        }

        public void ConfigModel(SoundModel soundModel)
        {
            _soundModel = soundModel;
        }

        public void Add(MemberInfo memberInfo)
        {
            if (_memberInfos.IndexOf(memberInfo) == -1)
            {
                _memberInfos.Add(memberInfo);
                AddMemberInfoEvent(memberInfo);
            }
        }

        public void Del(MemberInfo memberInfo)
        {
            if (_memberInfos.IndexOf(memberInfo) != -1)
            {
                _memberInfos.Remove(memberInfo);
                DelMemberInfoEvent(memberInfo);
            }
        }

        private void AddMemberInfoEvent(MemberInfo memberInfo)
        {
            memberInfo.AddEventListener("be_hit", BeHitHandler);
            memberInfo.AddEventListener("play_sound", PlaySoundHandler);
        }

        private void DelMemberInfoEvent(MemberInfo memberInfo)
        {
            memberInfo.RemoveEventListener("be_hit", BeHitHandler);
            memberInfo.RemoveEventListener("play_sound", PlaySoundHandler);
        }

        private void BeHitHandler(IEvent e)
        {
            MemberInfo target = e.target as MemberInfo;
            // Only targets on side 2 produce hit sounds. Immune hits queue nothing, while misses
            // and landed hits each queue their own sound id.
            if (target.side == 2)
            {
                IEffectInfo info = e.eventData as IEffectInfo;
                if (info is IHitInfo)
                {
                    IHitInfo hitInfo = info as IHitInfo;
                    if (hitInfo.isImmune)
                    {
                    }
                    else
                    {
                        if (!hitInfo.isHit)
                        {
                            //miss
                            _cacheInfos.Add(new SoundInfo(73012, false, SoundState.Play));
                        }
                        else
                        {
                            //受伤
                            _cacheInfos.Add(new SoundInfo(73009, false, SoundState.Play));
                        }
                    }
                }
            }
        }

        private void PlaySoundHandler(IEvent e)
        {
            SoundActionInfo info = e.eventData as SoundActionInfo;
            _cacheInfos.Add(new SoundInfo(info.soundId, false, SoundState.Play));
            // The sound action is marked over right after queueing, without waiting for the sound
            // to start.
            info.SetStateOver();
        }

        /// <summary>
        /// At most one cached sound starts per update while playing, so three hits in one frame
        /// start over three updates. Queued sounds wait while the manager is not playing.
        /// </summary>
        public override void Update(int count, float deltaTime)
        {
            if (playing)
            {
                if (_cacheInfos.Count > 0)
                {
                    _soundModel.AddSound(_cacheInfos[0]);
                    _soundInfos.Add(_cacheInfos[0]);
                    _cacheInfos.RemoveAt(0);
                }
                // Iterating backwards keeps the remaining indexes valid while stopped entries are
                // removed.
                for (int i = _soundInfos.Count - 1; i >= 0; i--)
                {
                    if (_soundInfos[i].state == SoundState.Stop)
                    {
                        _soundInfos.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// The state is pushed only when the base call left the manager playing. Pause likewise
        /// checks pausing.
        /// </summary>
        public override void Play()
        {
            base.Play();
            if (playing)
            {
                SetSoundState(SoundState.Play);
            }
        }

        public override void Pause()
        {
            base.Pause();
            if (pausing)
            {
                SetSoundState(SoundState.Pause);
            }
        }

        /// <summary>
        /// Stop is applied to the active sounds without checking the resulting state, unlike Play
        /// and Pause.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            SetSoundState(SoundState.Stop);
        }

        private void SetSoundState(SoundState state)
        {
            foreach (SoundInfo info in _soundInfos)
            {
                info.state = state;
            }
        }
    }
}
