/*
 * Maps the Attribute enum to fixed internal names and display labels, and reads attribute values
 * by name. GetAttributeName supplies the key that the other helpers compare against. The
 * main-attribute lookup turns a category number into a property name that it reads by reflection,
 * IsBaseAttribute tests a name against the three base stats, and GetAttributeValue searches a
 * parsed table for the row whose first cell equals that key.
 */
using UnityEngine;

public class AttributeUtil {
	
	/// <summary>
	/// Members start at 1, so default(Attribute), value 0, matches no case in the lookups below.
	/// </summary>
	public enum Attribute
	{
		strength = 1,
		agility,
		inteligence,
		current_hp,
		hp,
		physical_attack,
		magical_attack,
		physical_def,
		magical_def,
		physical_critical,
		magical_critical,
		physical_piercing,
		magical_piercing,
		hp_recovery,
		fury_recovery,
		dodge,
		lifesteal,
		heal,
		fury_save,
		attack_speed,
		move_speed
	}
	
	/// <summary>
	/// Returns the member's identifier spelled as a string, e.g. Attribute.physical_def gives
	/// "physical_def"; IsBaseAttribute and GetAttributeValue match against these strings. Any value
	/// with no case, such as 0 or a cast integer outside 1..21, returns null.
	/// </summary>
	public static string GetAttributeName(Attribute a)
	{
		string name = null;
		
		switch(a)
		{
		case Attribute.strength:
			name = "strength";
			break;
		case Attribute.agility:
			name = "agility";
			break;
		case Attribute.inteligence:
			name = "inteligence";
			break;
		case Attribute.current_hp:
			name = "current_hp";
			break;
		case Attribute.hp:
			name = "hp";
			break;
		case Attribute.physical_attack:
			name = "physical_attack";
			break;
		case Attribute.magical_attack:
			name = "magical_attack";
			break;
		case Attribute.physical_def:
			name = "physical_def";
			break;
		case Attribute.magical_def:
			name = "magical_def";
			break;
		case Attribute.physical_critical:
			name = "physical_critical";
			break;
		case Attribute.magical_critical:
			name = "magical_critical";
			break;
		case Attribute.physical_piercing:
			name = "physical_piercing";
			break;
		case Attribute.magical_piercing:
			name = "magical_piercing";
			break;
		case Attribute.hp_recovery:
			name = "hp_recovery";
			break;
		case Attribute.fury_recovery:
			name = "fury_recovery";
			break;
		case Attribute.dodge:
			name = "dodge";
			break;
		case Attribute.lifesteal:
			name = "lifesteal";
			break;
		case Attribute.attack_speed:
			name = "attack_speed";
			break;
		case Attribute.move_speed:
			name = "move_speed";
			break;
		case Attribute.heal:
			name = "heal";
			break;
		case Attribute.fury_save:
			name = "fury_save";
			break;
		}
		
		return name;
	}
	
	
	/// <summary>
	/// Returns a fixed Chinese display label for each of the 21 members, and null for any other
	/// value, as GetAttributeName does.
	/// </summary>
	public static string GetAttributeCNName(Attribute a)
	{
		string attrStr = null;
		
		switch(a)
		{
		case Attribute.strength:
			attrStr = "力量";
			break;
		case Attribute.agility:
			attrStr = "敏捷";
			break;
		case Attribute.inteligence:
			attrStr = "智力";
			break;
		case Attribute.current_hp:
			attrStr = "当前血量";
			break;
		case Attribute.hp:
			attrStr = "最大血量";
			break;
		case Attribute.physical_attack:
			attrStr = "物理攻击";
			break;
		case Attribute.magical_attack:
			attrStr = "魔法攻击";
			break;
		case Attribute.physical_def:
			attrStr = "物理护甲";
			break;
		case Attribute.magical_def:
			attrStr = "魔法抗性";
			break;
		case Attribute.physical_critical:
			attrStr = "物理暴击";
			break;
		case Attribute.magical_critical:
			attrStr = "魔法暴击";
			break;
		case Attribute.physical_piercing:
			attrStr = "穿透物理护甲";
			break;
		case Attribute.magical_piercing:
			attrStr = "穿透魔法抗性";
			break;
		case Attribute.hp_recovery:
			attrStr = "生命回复";
			break;
		case Attribute.fury_recovery:
			attrStr = "能量回复";
			break;
		case Attribute.dodge:
			attrStr = "闪避";
			break;
		case Attribute.lifesteal:
			attrStr = "吸血等级";
			break;
		case Attribute.attack_speed:
			attrStr = "攻击速度";
			break;
		case Attribute.move_speed:
			attrStr = "移动速度";
			break;
		case Attribute.heal:
			attrStr = "治疗效果";
			break;
		case Attribute.fury_save:
			attrStr = "能量消耗降低";
			break;
		}
		
		return attrStr;
	}
	
	/// <summary>
	/// Category numbers accepted by GetMainAttributeName; any other number yields an empty string.
	/// </summary>
	public const int CATEGORY_STRENGTH = 1;
	public const int CATEGORY_AGILITY = 2;
	public const int CATEGORY_INTELLIGENCE = 3;
	
	public static string GetMainAttributeName(int category)
	{
		switch( category )
		{
		case CATEGORY_STRENGTH:
			return GetAttributeName(Attribute.strength) ;
		case CATEGORY_AGILITY:
			return GetAttributeName(Attribute.agility) ;
		case CATEGORY_INTELLIGENCE:
			return GetAttributeName(Attribute.inteligence) ;
		default:	
			return string.Empty;
		}
		
	}
	
	/// <summary>
	/// Reads the public property on obj whose name is the category's attribute name, e.g. category
	/// 1 reads obj.strength, and unboxes the result with an int cast, so that property must hold an
	/// int.
	/// </summary>
	public static int GetMainAttributeValue(int category ,  object obj)
	{
		int value = (int)obj.GetType().GetProperty(GetMainAttributeName(category)).GetValue(obj,null);
		return value;
		
	}
	
	/// <summary>
	/// True only for the exact names strength, inteligence and agility; string == is ordinal and
	/// case-sensitive, and null gives false.
	/// </summary>
	public static bool IsBaseAttribute(string attrName)
	{
		if (attrName == GetAttributeName(Attribute.strength) || attrName == GetAttributeName(Attribute.inteligence) 
		    || attrName == GetAttributeName(Attribute.agility) )
			return true;
		return false;
	}
	
	/// <summary>
	/// Parses attrStr into a table, finds the first row whose column 0 equals the attribute's name
	/// and parses column 2 of that row as a float. Returns -1 when no row matches; float.Parse
	/// throws when the cell is not a number.
	/// </summary>
	public static float GetAttributeValue(string attrStr, Attribute a)
	{
		string attrName = GetAttributeName(a);
		float value = -1;
		string[ , ] attr2DArray = TemplateUtil.ParseFieldTo2DArray( attrStr ) ;
		for (int i = 0 ; i < attr2DArray.GetLength(0) ; ++ i)
		{
			if (attr2DArray[i, 0] == attrName)
			{
				value = (float)float.Parse(attr2DArray[i, 2]);
				// Stops at the first match, so later rows with the same name are ignored.
				break;
			}
		}
		
		return value;
	}
	
}
