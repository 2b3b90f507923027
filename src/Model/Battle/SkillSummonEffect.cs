/*
 * Describes a summon entry: SkillInfo sets summonType and summonTime, then ParseSummonDetail fills
 * the fields for that type from the remaining text. Monster summons take a monster template, a
 * count and an AI value; shadow summons a count and an attribute multiplier; PANDA summons a hero
 * template, a fury rate and attribute text. Fields of the other variants stay at their defaults.
 */
using System.Collections.Generic;

namespace Battle
{
    /// <summary>
    ///技能召唤效果
    /// </summary>
	public class SkillSummonEffect : SkillEffect
	{
		/// <summary>
		///召唤物类型 亡灵，分身，怪物。
		/// </summary>
		public int summonType;

		/// <summary>
		///召唤物存在时间
		/// </summary>
		public float summonTime;

		/// <summary>
		///召唤物数量
		/// </summary>
		public int summonNums;

		/// <summary>
		///召唤物战斗逻辑
		/// </summary>
		public int summonAI = 0;

		//怪物召唤物，怪物模版信息
		public MonsterTemplate monsterTemplate;

		//亡灵召唤物,属性倍率
		public float shadowAttrubuteNumber;

		//英雄召唤物，英雄模版信息
		public HeroTemplate heroTemplate;

		//英雄召唤物，自带属性
		public string attributeRaw;

		//英雄召唤物，每秒增加怒气
		public float furySpeed;

		public override int type
		{
			get
			{
                return SkillEffectType.SUMMON;
			}
		}

		public void ParseSummonDetail(string raw)
		{
			// A summon type matching no case leaves every detail field unset and summonAI at 0.
			switch (summonType)
			{
				case SkillSummonType.MONSTER:
					{
						List<object> list = TemplateUtil.ParseFiledToObject(raw, 2);
						List<object> info = list[0] as List<object>;
						monsterTemplate = TemplateProxy.GetTemplate<MonsterTemplate>(info[0].ToString());
						summonNums = int.Parse(info[1].ToString());
						summonAI = int.Parse(info[2].ToString());
						break;
					}
				case SkillSummonType.SHADOW:
					{
						// 人物分身
						List<object> list = TemplateUtil.ParseFiledToObject(raw, 2);
						List<object> info = list[0] as List<object>;
						summonNums = int.Parse(info[0].ToString());
						shadowAttrubuteNumber = float.Parse(info[1].ToString());
                        summonAI = 0;
						break;
					}
				case SkillSummonType.PANDA:
					{
						List<object> list = TemplateUtil.ParseFiledToObject(raw, 1);
						List<object> info = TemplateUtil.ParseFiledToObject(list[0].ToString(), 1);
						// The first element is parsed again into two key parts and a fury rate,
						// the template key joins the key parts with an underscore, and the second
						// element becomes attributeRaw.
						heroTemplate = TemplateProxy.GetTemplate<HeroTemplate>(info[0].ToString() + "_" + info[1].ToString());
						furySpeed = float.Parse(info[2].ToString());
						attributeRaw = list[1].ToString();
                        summonAI = 0;
						break;
					}
			}
		}
	}
}
