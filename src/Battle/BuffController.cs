/*
 * Keeps the live buff objects of one member in step with its buff data. Each SkillBuffInfo that
 * passes AddBuff's checks becomes a BuffBase subclass, chosen by effect type, which is started
 * with Play and stored in the inherited list. Buffs are created for the existing buffs at
 * construction and afterwards through add_buff events. A del_buff event only stops a buff; the
 * following Update removes stopped buffs from the list and deletes their data. Stop unsubscribes
 * from the events.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;

namespace Battle
{
		public class BuffController:RadioList<BuffBase>
		{
				MemberInfo _memberInfo;
				ActionController _actionController;
				Dictionary<string,string> _mutexRules;
				
				public BuffController(MemberInfo info,ActionController actionController)
				{
						_memberInfo=info;
						_actionController=actionController;
						InitBuffs();
						AddMemberInfoEvent();
				}
				
				void InitBuffs(){
						List<SkillBuffInfo> ss=_memberInfo.buffInfo.GetAllBuffs();
						foreach(SkillBuffInfo info in ss){
								AddBuff(info);
						}
				}
				
				private void AddMemberInfoEvent(){
						_memberInfo.buffInfo.AddEventListener("add_buff",AddBuffHandler);
						_memberInfo.buffInfo.AddEventListener("del_buff",DelBuffHandler);
				}
				
				private void DelMemberInfoEvent(){
						_memberInfo.buffInfo.RemoveEventListener("add_buff",AddBuffHandler);
						_memberInfo.buffInfo.RemoveEventListener("del_buff",DelBuffHandler);
				}
				
				private void AddBuffHandler(IEvent e){
						AddBuff(e.eventData as SkillBuffInfo);
				}
				
				/// <summary>
				/// Builds and starts the buff object for buffInfo; a duplicate is ignored because
				/// FindBuff already finds a buff holding the same SkillBuffInfo.
				/// </summary>
				void AddBuff(SkillBuffInfo buffInfo){
						//需要判断不入已经死掉了，而且不包含的buff，因为如果是在动作循环的时候死掉会出问题
						if(_memberInfo.lifeState==LifeState.LIVE && _memberInfo.buffInfo.Contains(buffInfo) && FindBuff(buffInfo)==null){
								BuffBase _buff=null;
								// Effect types without a case get a plain BuffBase, which only
								// shows the effect and shader and runs the timing.
								switch(buffInfo.buffTemplate.buff_effect_type){
										case BuffEffectType.DIZZY:
												_buff=new Dizzy(_memberInfo,_actionController,buffInfo);
												break;
										case BuffEffectType.TRANSFORMATE:
												_buff=new Transformate(_memberInfo,_actionController,buffInfo);
												break;
										case BuffEffectType.DAMAGE:
								case BuffEffectType.HEAL:
								case BuffEffectType.FURY:
												_buff=new HitBuff(_memberInfo,_actionController,buffInfo);
												break;
										case BuffEffectType.CHANGEATTRIBUTE:
												_buff=new AttributeBuff(_memberInfo,_actionController,buffInfo);
												break;
										case BuffEffectType.IMMUNE:
												_buff=new ImmuneBuff(_memberInfo,_actionController,buffInfo);
												break;
										case BuffEffectType.INCREASE_DAMEGE:
												_buff=new IncreaseDamageBuff(_memberInfo,_actionController,buffInfo);
												break;
										case BuffEffectType.REDUCE_DAMEGE:
												_buff=new ReduceDamageBuff(_memberInfo,_actionController,buffInfo);
												break;
								case BuffEffectType.BETRAY:
										_buff=new BetrayBuff(_memberInfo,_actionController,buffInfo);
												break;
								case BuffEffectType.COMBO:
										_buff=new ComboBuff(_memberInfo,_actionController,buffInfo);
												break;
								// buff_effect_type is a string, so this case matches the literal
								// value directly.
								case "extra_damage":
										_buff=new RiseAttackBuff(_memberInfo,_actionController,buffInfo);
												break;
								case BuffEffectType.ABSORB_DAMAGE:
										_buff=new AbsorbDamageBuff(_memberInfo,_actionController,buffInfo);
												break;
								case BuffEffectType.UNDEAD:
										_buff=new UndeadBuff(_memberInfo,_actionController,buffInfo);
												break;
										default:
												_buff=new BuffBase(_memberInfo,_actionController,buffInfo);
												break;
								}
								
								//在加buff之前，需要判断并关掉正在播放的有冲突的buff
								BuffEffectMutex(_buff);
								
								// Play comes before Add, so the buff's attach logic has already
								// run when it joins the list; Trigger is called last, after the
								// buff is live.
								_buff.Play();
								Add(_buff);
								//尽量要以值得改动为buff添加判断
								buffInfo.Trigger();
						}
				}
				
				void DelBuffHandler(IEvent e){
						BuffBase buff=FindBuff(e.eventData as SkillBuffInfo);
						if(buff!=null){
								buff.Stop();
						}
				}
				
				/// <summary>
				/// Matches by comparing buffInfo with ==; returns null when no buff holds it.
				/// </summary>
				BuffBase FindBuff(SkillBuffInfo buffInfo){
						return _list.Find(delegate(BuffBase buff) {
				return buff.buffInfo==buffInfo;
				});
				}
				
				/// <summary>
				/// Ends only the visual effect, not the buff, of each existing buff at the same
				/// buff_offset as the new one, since the offset picks where the effect is anchored;
				/// if either type is in INSIST_EFFECT_TYPES, the effect is kept.
				/// </summary>
				void BuffEffectMutex(BuffBase newBuff){
						_list.ForEach(delegate(BuffBase each) {
								if(System.Array.IndexOf(BuffEffectType.INSIST_EFFECT_TYPES,each.buffInfo.buffTemplate.buff_effect_type)==-1 
								&& System.Array.IndexOf(BuffEffectType.INSIST_EFFECT_TYPES,newBuff.buffInfo.buffTemplate.buff_effect_type)==-1 
								&& each.buffInfo.buffTemplate.buff_offset==newBuff.buffInfo.buffTemplate.buff_offset){
						each.StopEffectPresent();
				}
				});
				}
				
				public override void Update (int count, float deltaTime)
				{
						base.Update (count, deltaTime);
						
						// Iterates backwards so removing a stopped buff does not skip the next
						// entry; removal also deletes the buff's data from memberInfo.buffInfo.
						for(int i=_list.Count-1;i>=0;i--){
								BuffBase buff=_list[i];
								if(buff.stoping){
										_list.Remove(buff);
										_memberInfo.buffInfo.Del(buff.buffInfo);
								}
						}
				}
				
				public override void Stop ()
				{
						base.Stop ();
						DelMemberInfoEvent();
				}
		}

}
