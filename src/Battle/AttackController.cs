/*
 * Drives one member's automatic attack loop each frame. A cooldown counter decides when the next
 * entry of the member's action loop fires, and Attack turns that entry into an action package for
 * the ActionController. attackState and skillState on the shared MemberInfo move from OK to
 * ATTACKING or CASTING, then to CD once the package finishes. Config must supply the MemberManager
 * before the first attack, because target checks and selection go through it. The counter is
 * scaled by the Radio speed and only advances while playing.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;

namespace Battle{
		public class AttackController:Radio
		{
				MemberInfo _memberInfo;
				ActionController _actionController;
				MemberManager _memberManager;
				AtskActionPackage _attackPackage;
				
				/// <summary>
				/// Seconds of scaled time since the last fired action; a new action is considered
				/// once it reaches attackCD, and after firing it restarts below zero.
				/// </summary>
				float _count;
				public AttackController (MemberInfo memberInfo,ActionController actionController)
				{
						_memberInfo=memberInfo;
						_actionController=actionController;
						// Starting at attackCD lets the first playing Update fire at once instead
						// of waiting a full cooldown.
						_count=_memberInfo.attackCD;
				}

				public void Config (MemberManager memberManager)
				{
					_memberManager=memberManager;
				}
				
				public override void Update (int count, float deltaTime)
				{
						if(playing){
								// Speed scales time, so at speed 2 a 0.1 s frame adds 0.2 s to the
								// counter.
								deltaTime*=speed;
								_count+=deltaTime;
								
								// The current action-loop entry: 0 is a basic attack, 1 is
								// rejected, and any other value is treated as an active skill
								// type.
								int skillType=_memberInfo.loopInfo.Current();
								if(_count>=_memberInfo.attackCD){
										switch(skillType){
												case 1:
														// Entry 1 is skipped: the counter is reset from
														// loopInfo.Next() without attacking, and a warning
														// is logged.
														_count=-_memberInfo.loopInfo.Next();
														DebugUtil.Log("动作循环里面请不要配置大招!!!!!!!!!!!!!!!!");
														break;
												case 0:
														
														if(_memberInfo.attackEnable ){
																_memberInfo.attackState=AttackState.OK;
														}
														break;
												default :
														// A skill entry sets skillState to OK when skills
														// are enabled; otherwise it falls back to a basic
														// attack with skillType 0, so the Attack call below
														// looks up the basic skill.
														if(_memberInfo.skillEnable){
																_memberInfo.skillState=SkillState.OK;
														}else if(_memberInfo.attackEnable){
																//当大招不足的时候也同时放啊
																skillType=0;
																_memberInfo.attackState=AttackState.OK;
														}
														break;
								
										}
								}
								
								// If Attack returns null (no skill, no enemy in range, no targets
								// or no parsable action), the state stays OK and the attempt
								// repeats on every playing frame until it succeeds.
								if(_memberInfo.attackState==AttackState.OK){
									_attackPackage=Attack(skillType);
									if(_attackPackage!=null){
											_memberInfo.attackState=AttackState.ATTACKING;
											_actionController.AddAction(_attackPackage);
											// Resetting to minus the Next() value delays the next
											// action; with attackCD 1.5 and Next() returning 0.5,
											// the counter needs 2.0 s of scaled time to reach the
											// cooldown again.
											_count=-_memberInfo.loopInfo.Next();
									}
								}
				
								if(_memberInfo.skillState==SkillState.OK){
										_attackPackage=Attack(skillType);
										if(_attackPackage!=null){
												_memberInfo.skillState=SkillState.CASTING;
												//for avtar text...........................
												_memberInfo.sharedBattleInfo.DispatchEvent(new BattleInfoEvent("member_cast_skill",_memberInfo));
												
												_actionController.AddAction(_attackPackage);
												_count=-_memberInfo.loopInfo.Next();
								
										}
							}

							// Both states return to CD together once the running package reports
							// atskFinish or was cleared, which lets the next loop entry set OK
							// again.
							if(_memberInfo.attackState==AttackState.ATTACKING 
							|| _memberInfo.skillState==SkillState.CASTING ){
								if(_attackPackage==null|| _attackPackage.atskFinish){
									_attackPackage=null;
									_memberInfo.attackState=AttackState.CD;
									_memberInfo.skillState=SkillState.CD;
								}
							}
								
						}
				}
				
				/// <summary>
				/// Builds the action package for one loop entry and returns null when any step
				/// fails: no active skill for the type, no enemy in the attack area (unless the
				/// skill's templateId is listed in BattleBasic.IN_BATTTLE_SKILLS), an empty target
				/// list, or a raw action that fails to parse. A non-null result also triggers a
				/// SkillCastInfo for the skill.
				/// </summary>
				AtskActionPackage Attack(int skillType){
						AtskActionPackage pkg=null;
						IActiveSkillInfo skillInfo=_memberInfo.skillInfo.GetActiveSkill(skillType);
						if(skillInfo!=null){
								if(System.Array.IndexOf(BattleBasic.IN_BATTTLE_SKILLS,skillInfo.templateId)!=-1 || _memberManager.HasEnemyInAttackArea(_memberInfo)){
											List<MemberInfo> targets=_memberManager.SelectTarget(_memberInfo,_memberInfo.position, skillInfo.castArea,skillInfo.skillTargetInfo,skillInfo.hitType);
											
											if(targets.Count>0){
													ActionInfoRaw raw=SkillActionParser.inst.Parse(skillInfo.raw,false);
													if(raw!=null){
															ActionInfo info=raw.ParseToAction();
															//这里给大招用的
															if(skillType!=0){
																StaticEffectActionInfo effect=(new StaticEffectActionInfoRaw{
																	effectId=13040,
																	follow=true,
																	depends= new ActionDependInfoRaw[]{new ActionDependInfoRaw(1),new ActionDependInfoRaw(1)}
																}).ParseToAction() as StaticEffectActionInfo;
						
																ActionCallBackInfo call=new ActionCallBackInfo(ActionCallBackConditionType.STATEOVER, null);
																call.ConfigCallBack(ActionCallBackType.EXTRA,effect);
														
																info.callBackInfos.Add(call);
															}
															
															pkg=new AtskActionPackage(_memberInfo,info);
															// The wind-up time is scaled by 100/attackSpeed, so
															// beforeRollTime 0.6 gives 0.6 at attackSpeed 100
															// and 0.3 at attackSpeed 200.
															pkg.Config(skillInfo.beforeRollTime*100f/_memberInfo.attackSpeed);
															//core............
															
															AtskDynamicInfo dynamicInfo=new AtskDynamicInfo();
															
															dynamicInfo.caster=_memberInfo;
															dynamicInfo.targets=targets;
															dynamicInfo.skillInfo=skillInfo;
															
															dynamicInfo.centerProxy=_memberManager.GetCrowdCenterProxy(true);
															
															pkg.SetDynamic(dynamicInfo);
															//core............
															
															SkillCastInfo castInfo=new SkillCastInfo(_memberInfo,skillInfo);
															castInfo.Trigger();
													}
											}
								}
						}
						return pkg;
						
				}
				
				
				
				
		}

}
