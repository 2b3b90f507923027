/*
 * Turns attribute gains into floating "+n" labels. ShowAttrChange compares current and previous
 * attributes and queues a text for each one that grew by at least 1 after truncation. Update then
 * creates one label every 0.2 seconds of real time from the AttrItem template, moves it from
 * `from` to `to` over one second and destroys it at the end. Clear drops pending texts and labels
 * still moving.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroPromote : MonoBehaviour
{
	private GameObject attrItem;
	
	/// <summary>
	/// Start and end local positions of each label's tween.
	/// </summary>
	public Vector3 from;
	public Vector3 to;
	
	/** 属性文本队列 */
	private Queue<string> attrQueue = new Queue<string>();
	/** 缓冲队列 */	
	private BetterList<GameObject> floatingLabels = new BetterList<GameObject>();
	
	/// <summary>
	/// Real-time moment before which Update creates no new label.
	/// </summary>
	private float nextUpdate;
	
	/// <summary>
	/// With no previous attributes each value is compared with 0, so every positive attribute gets
	/// queued. Texts come out in this fixed order, and heal and fury_save use the percent fields.
	/// </summary>
	public void ShowAttrChange(BattleAttribute currAttr, BattleAttribute prevAttr = null)
	{
		CheckValue(AttributeUtil.Attribute.strength, currAttr.strength, prevAttr == null ? 0 : prevAttr.strength);
		CheckValue(AttributeUtil.Attribute.agility, currAttr.agility, prevAttr == null ? 0 : prevAttr.agility);
		CheckValue(AttributeUtil.Attribute.inteligence, currAttr.inteligence, prevAttr == null ? 0 : prevAttr.inteligence);
		CheckValue(AttributeUtil.Attribute.hp, currAttr.hp, prevAttr == null ? 0 : prevAttr.hp);
		CheckValue(AttributeUtil.Attribute.physical_attack, currAttr.physical_attack, prevAttr == null ? 0 : prevAttr.physical_attack);
		CheckValue(AttributeUtil.Attribute.magical_attack, currAttr.magical_attack, prevAttr == null ? 0 : prevAttr.magical_attack);
		CheckValue(AttributeUtil.Attribute.physical_def, currAttr.physical_def, prevAttr == null ? 0 : prevAttr.physical_def);
		CheckValue(AttributeUtil.Attribute.magical_def, currAttr.magical_def, prevAttr == null ? 0 : prevAttr.magical_def);
		CheckValue(AttributeUtil.Attribute.physical_critical, currAttr.physical_critical, prevAttr == null ? 0 : prevAttr.physical_critical);
		CheckValue(AttributeUtil.Attribute.hp_recovery, currAttr.hp_recovery, prevAttr == null ? 0 : prevAttr.hp_recovery);
		CheckValue(AttributeUtil.Attribute.fury_recovery, currAttr.fury_recovery, prevAttr == null ? 0 : prevAttr.fury_recovery);
		CheckValue(AttributeUtil.Attribute.magical_critical, currAttr.magical_critical, prevAttr == null ? 0 : prevAttr.magical_critical);
		CheckValue(AttributeUtil.Attribute.lifesteal, currAttr.lifesteal, prevAttr == null ? 0 : prevAttr.lifesteal);
		CheckValue(AttributeUtil.Attribute.physical_piercing, currAttr.physical_piercing, prevAttr == null ? 0 : prevAttr.physical_piercing);
		CheckValue(AttributeUtil.Attribute.magical_piercing, currAttr.magical_piercing, prevAttr == null ? 0 : prevAttr.magical_piercing);
		CheckValue(AttributeUtil.Attribute.dodge, currAttr.dodge, prevAttr == null ? 0 : prevAttr.dodge);
		CheckValue(AttributeUtil.Attribute.heal, currAttr.percent_heal, prevAttr == null ? 0 : prevAttr.percent_heal);
		CheckValue(AttributeUtil.Attribute.fury_save, currAttr.percent_fury_save, prevAttr == null ? 0 : prevAttr.percent_fury_save);
	}
	
	private void CheckValue(AttributeUtil.Attribute type, float aValue, float bValue)
	{
		// The difference is truncated: a gain of 2.7 shows +2, 0.9 is skipped, and drops are never
		// shown.
		int i = (int)(aValue - bValue);
		if (i > 0)
		{
			attrQueue.Enqueue(AttributeUtil.GetAttributeCNName(type) + "+" + i);
		}
	}
	
	/// <summary>
	/// Empties the pending queue and destroys labels still on screen.
	/// </summary>
	public void Clear()
	{
		while (attrQueue.Count > 0)
			attrQueue.Dequeue();
		while (floatingLabels.size > 0)
		{
			GameObject go = floatingLabels.Pop();
			Destroy (go);
		}
	}
	
	private void Start()
	{
		// The template is found in Start, before Update first clones it.
		attrItem = GameUITools.FindChild(gameObject, "AttrItem");
	}
	
	private void Update()
	{
		// RealTime.time is not scaled by Time.timeScale, so labels keep appearing while the game
		// is paused.
		if (attrQueue.Count > 0 && RealTime.time > nextUpdate)
		{
			nextUpdate = RealTime.time + 0.2f;
			//创建浮动字体
			GameObject go = GameUITools.AddNewChild(gameObject, attrItem);
			GameUITools.FindChild<UILabel>(go, "txt_value").text = attrQueue.Dequeue();
			go.transform.localPosition = from;
			floatingLabels.Add(go);
			go.SetActive(true);
			
			TweenPosition tp = TweenPosition.Begin(go, 1, to);
			// Once the tween ends, the label leaves the tracking list and is destroyed.
			tp.AddOnFinished( delegate(){
				floatingLabels.Remove(go);
				Destroy(go);
			});
		}
	}
}
