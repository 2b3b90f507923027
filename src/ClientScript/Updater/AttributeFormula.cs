/// <summary>
/// Converts base attributes (strength, agility, intelligence) into derived stats by fixed linear
/// factors, with no shared state. For example, strength 10 gives 180 HP, and strength 14 with
/// intelligence 14 gives physical defence of about 14/7 + 14/14 = 3. Physical attack adds 0.4 of
/// agility to the main attribute.
/// </summary>
public class AttributeFormula
{
	private const int d1 = 18;

	private const float d2 = 0.4f;

	private const float d3 = 2.4f;

	private const float d4 = 1f / 7f;

	private const float d5 = 1f / 14f;

	private const float d6 = 0.4f;

	private const float d7 = 0.1f;

	public static float CalcHp(float strength)
	{
		return strength * 18f;
	}

	public static float CalcPhysicalAttack(float mainAttr, float agility)
	{
		return mainAttr + agility * 0.4f;
	}

	public static float CalcMagicalAttack(float intelligence)
	{
		return intelligence * 2.4f;
	}

	public static float CalcPhysicalDef(float strength, float intelligence)
	{
		return strength * d4 + intelligence * d5;
	}

	public static float CalcMagicalDef(float intelligence)
	{
		return intelligence * 0.1f;
	}

	public static float CalcPhysicalCritical(float agility)
	{
		return agility * 0.4f;
	}

	public static float CalcMagicalCritical(float intelligence)
	{
		return intelligence * 0.4f;
	}
}
