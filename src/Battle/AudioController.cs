/*
 * Plays the member's hit and action sounds. It listens to be_hit and play_sound events on
 * MemberInfo and hands new SoundInfo objects to the SoundModel. It also keeps them in a
 * dictionary, so Play, Pause and Stop can set every tracked sound's state and Update can drop
 * sounds whose state is Stop. ConfigModel must be called before any such event arrives, and
 * Dispose marks all tracked sounds Stop and removes the listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;
namespace Battle
{
		public class AudioController:Radio
		{
				MemberInfo _memberInfo;
				SoundModel _soundModel;
				/// <summary>
				/// Maps each tracked sound to the action that requested it; hit sounds map to null.
				/// </summary>
				Dictionary<SoundInfo,SoundActionInfo> _soundInfos;
				
				public AudioController(MemberInfo memberInfo)
				{
						_memberInfo=memberInfo;
						_soundInfos=new Dictionary<SoundInfo,SoundActionInfo>();
						AddMemberInfoEvent();
				}
				
				public void ConfigModel(SoundModel soundModel)
				{
						_soundModel=soundModel;
				}
				
				private void AddMemberInfoEvent(){
						_memberInfo.AddEventListener("be_hit",BeHitHandler);
						_memberInfo.AddEventListener("play_sound",PlaySoundHandler);
				}
				
				private void DelMemberInfoEvent(){
						_memberInfo.RemoveEventListener("be_hit",BeHitHandler);
						_memberInfo.RemoveEventListener("play_sound",PlaySoundHandler);
				}
				
				/// <summary>
				/// Immune hits play nothing; otherwise a miss and a landed hit each play their own
				/// fixed sound id.
				/// </summary>
				private void BeHitHandler(IEvent e){
						IEffectInfo info=e.eventData as IEffectInfo;
						if(info is IHitInfo){
								IHitInfo hitInfo=info as IHitInfo;
								if(hitInfo.isImmune){
										return;
								}
								if(!hitInfo.isHit){
									AddSound(new SoundInfo(73012,false,SoundState.Play));
								}else{
									AddSound(new SoundInfo(73009,false,SoundState.Play));
								}
						}
				}
				
				private void PlaySoundHandler(IEvent e){
						SoundActionInfo info=e.eventData as SoundActionInfo;
						AddSound(new SoundInfo(info.soundId,false,SoundState.Play),info);
						// The sound action is marked over right after queuing, so the action does
						// not wait for the sound to finish.
						info.SetStateOver();
				}
				
				private void AddSound(SoundInfo info,SoundActionInfo actionInfo=null){
						_soundModel.AddSound(info);
						_soundInfos[info]=actionInfo;
				}
				
				public override void Update(int count, float deltaTime)
				{
						if(playing){
								// The keys are copied to a list first because removing from a
								// Dictionary while enumerating it throws.
								foreach(SoundInfo info in new List<SoundInfo>(_soundInfos.Keys)){
										switch(info.state){
												case SoundState.Play:
														break;
												case SoundState.Pause:
														break;
												case SoundState.Stop:
														_soundInfos.Remove(info);
														break;
										}
								}
						}
				}
				
				public override void Play ()
				{
						base.Play ();
						if(playing){
								SetSoundState(SoundState.Play);
						}
				}
				
				public override void Pause ()
				{
						base.Pause ();
						if(pausing){
								SetSoundState(SoundState.Pause);
						}
				}
				
				public override void Stop ()
				{
						base.Stop ();
						SetSoundState(SoundState.Stop);
				}
				
				private void SetSoundState(SoundState state){
						foreach(SoundInfo info in _soundInfos.Keys){
								info.state=state;
						}
				}
				
				public void Dispose(){
						Stop();
						DelMemberInfoEvent();
				}
				
		}
}
