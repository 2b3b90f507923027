/*
 * Plain data bundle of what a member takes on in a changed form: skills, skill loop, model, AI and
 * combat figures, with no behavior.
 */
using System.Collections.Generic;
using Interface.Base;

namespace Battle
{
	public class MemberShapeShiftInfo
	{
		public float furySpeed;				//怒气恢復速度倍数
		public List<IActiveSkillInfo> activeSkills;	//主动技能
		public List<INegativeSkillInfo> negativeSkills;	//被动技能
		public SkillLoopInfo loopInfo;		//技能自动释放队列
		public int modelId;					//模型Id
		public IMemberAIInfo originAIInfo;		//AI
		public float attackDistance;
		public int attributeCode;
	}
}
