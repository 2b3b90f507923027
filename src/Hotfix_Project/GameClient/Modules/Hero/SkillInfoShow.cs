/*
 * Event payload: press state as text, skill data, description, position.
 */
using Battle;
using UnityEngine;

public class SkillInfoShow {

	public string isShowing;
	public SkillInfo showSkillData;
	public string effectDescription;
	public Vector3 vec3;
}
