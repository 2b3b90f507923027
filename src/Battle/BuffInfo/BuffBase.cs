/*
 * Base class for a single buff on one member. The constructor reads timing and effect values from
 * the buff template, and Play attaches once, showing the fixed effect and shader. Update counts
 * interval ticks, calling HandleInterval for each, and once no ticks remain it calls Stop, which
 * runs HandleOver once and removes the presentation. Subclasses hook into InitBuffDetail,
 * HandleAttach, HandleInterval and HandleOver, and the ones here undo in HandleOver what
 * HandleAttach did.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
		public class BuffBase:Radio
		{
				//initialize in constructor
				public SkillBuffInfo buffInfo;
				protected MemberInfo memberInfo;
				protected ActionController actionController;
				
				//initilized in InitBuffTime
				protected string effectRaw;
				
				protected ActionPackage presentPkg;
				protected IShaderInfo shaderInfo;
				
				/// <summary>
				/// Remaining interval ticks; Update stops the buff once this reaches zero.
				/// </summary>
				protected int excuteTimes;
				protected float gapCount;
				protected float gapTime;
				
				/// <summary>
				/// These flags make HandleAttach and HandleOver run at most once even if Play or
				/// Stop is called again, which keeps subclass counters balanced.
				/// </summary>
				bool isAttached=false;
				bool isRemoved=false;
				
				public BuffBase (MemberInfo memberInfo,ActionController actionController,SkillBuffInfo buffInfo)
				{
						this.memberInfo=memberInfo;
						this.actionController=actionController;
						this.buffInfo=buffInfo;
						
						isAttached=false;
						isRemoved=false;
						
						InitBuffTime();
						// Both virtual calls run inside the base constructor, before any subclass
						// constructor body, so an InitBuffDetail override can use effectRaw but
						// not fields the subclass sets in its own constructor.
						InitBuffDetail();
				}
				
				protected virtual void InitBuffTime(){
						gapCount = 0;
						// Divides by 1000, so a template value of 1500 gives an interval of 1.5 s.
						gapTime=buffInfo.buffTemplate.buff_effect_time/1000f;
						// A FIXED buff ticks once with the whole effect value, and a GAP buff
						// reads its tick count and effect from the value. Any other time type
						// leaves excuteTimes at 0 and effectRaw null, so the first playing Update
						// stops the buff.
						switch(buffInfo.buffTemplate.buff_time){
								case BuffEffectTimeType.FIXED:
										excuteTimes=1;
										effectRaw=buffInfo.buffTemplate.buff_effect_value;
										break;
								case BuffEffectTimeType.GAP:
										
										List<System.Object> list=TemplateUtil.ParseFiledToObject(buffInfo.buffTemplate.buff_effect_value,1);
										excuteTimes=int.Parse(list[0].ToString());
										effectRaw=list[1].ToString();
								// Wraps a bare effect in brackets, e.g. 5 becomes [5], so
								// subclasses can parse effectRaw at depth 2 and take the first
								// inner list.
								if (effectRaw[0] != '[')
										effectRaw = '['+effectRaw+']';
										break;
						}
				}
				
				//定义子buff的细化属性
				protected virtual void InitBuffDetail(){
						
				}
				
				protected virtual void PlayBuffPresent(){
						//播放固定特效
						PlayFixedEffect();
						//播放唯一shader
						PlayShaderEffect();
				}
				
				protected void PlayFixedEffect(){
						string effectRaw=buffInfo.buffTemplate.buff_effect_id;
						if(!string.IsNullOrEmpty(effectRaw)){
								List<System.Object> list=TemplateUtil.ParseFiledToObject(effectRaw,1);
								int effectId=int.Parse(list[0].ToString());
								bool isScale=int.Parse(list[1].ToString())>0;
								
								ActionCallBackInfo callback=new ActionCallBackInfo(ActionCallBackConditionType.STATEOVER,1);
								StaticEffectActionInfo info=new StaticEffectActionInfo(callback);
								info.effectId=effectId;
								info.follow=true;
								info.scale=isScale;
						info.target=buffInfo.target;
								// buff_offset 2 anchors the effect at the member's origin, 3
								// slightly below it, and any other value at height + 0.5 above it.
								switch(buffInfo.buffTemplate.buff_offset){
										case 2:
												info.offset=new MemberOffset(RelMemberType.GLOBAL,new Vector3(0,0,0));
												break;
										case 3:
												info.offset=new MemberOffset(RelMemberType.GLOBAL,new Vector3(0,-0.2f,0));
												break;
										default:
												info.offset=new MemberOffset(RelMemberType.GLOBAL,new Vector3(0,memberInfo.height+0.5f,0));
												break;
								}
								
								presentPkg=new ActionPackage(memberInfo,info);
								// Kept in presentPkg so StopEffectPresent can end this maintained
								// action.
								actionController.AddMaintainAction(presentPkg);
						}
				}
				
				protected void PlayShaderEffect(){
						string shaderRaw=buffInfo.buffTemplate.buff_shader_effect;
						if(!string.IsNullOrEmpty(shaderRaw)){
								List<System.Object> list=TemplateUtil.ParseFiledToObject(shaderRaw,2);
								list=list[0] as List<System.Object>;
								int shaderType=int.Parse(list[0].ToString());
								IShaderInfo shaderInfo=null;
								// Shader types 1 and 2 read an RGB colour and type 3 reads RGBA;
								// any other type applies no shader.
								switch(shaderType){
										case 1:
												shaderInfo=new TintShaderInfo{color=new Color(float.Parse(list[1].ToString()),float.Parse(list[2].ToString()),float.Parse(list[3].ToString()))};
												break;
										case 2:
												shaderInfo=new TintGreyShaderInfo{color=new Color(float.Parse(list[1].ToString()),float.Parse(list[2].ToString()),float.Parse(list[3].ToString()))};
												break;
										case 3:
												shaderInfo=new TintAlphaShaderInfo{color=new Color(float.Parse(list[1].ToString()),float.Parse(list[2].ToString()),float.Parse(list[3].ToString()),float.Parse(list[4].ToString()))};
												break;
								}
								if(shaderInfo !=null){
										// The local variable shadows the field, hence
										// this.shaderInfo; the field records that this buff
										// changed the member's shader, so StopBuffPresent restores
										// originShaderInfo only in that case.
										memberInfo.currentShaderInfo=this.shaderInfo=shaderInfo;
								}
						}
				}
				
				protected virtual void StopBuffPresent(){
						StopEffectPresent();
						if(shaderInfo!=null){
								shaderInfo=null;
								memberInfo.currentShaderInfo=memberInfo.originShaderInfo;
						}
				}
				
				public virtual void StopEffectPresent(){
						if(presentPkg!=null){
								presentPkg.SetStateOver();
								presentPkg=null;
						}
				}
				
				public override void Play ()
				{
						base.Play ();
						if(playing && !isAttached){
								isAttached=true;
								HandleAttach();
						}
				}
				
				public override void Stop ()
				{
						base.Stop ();
						if(stoping && !isRemoved){
								isRemoved=true;
								HandleOver();
						}
				}
				
				public override void Update (int count, float deltaTime)
				{
						if(playing){
							deltaTime*=speed;
								if(excuteTimes<=0){
										Stop();
								}else{
										// Passing gapTime resets gapCount to 0 rather than
										// carrying the excess; a FIXED buff with 2000 runs
										// HandleInterval once after just over 2 s and stops on the
										// next playing Update.
										if((gapCount+=deltaTime)>gapTime){
												gapCount=0;
												excuteTimes--;
												HandleInterval();
										}
								}
						}
				}
				
				protected virtual void HandleAttach (){
						PlayBuffPresent();
				}
				
				protected virtual void HandleInterval(){
						
				}
				
				protected virtual void HandleOver (){
						StopBuffPresent();
				}
				
		}

}
