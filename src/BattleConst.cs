/*
 * Declares two static lookup tables from hero name to integer on the partial BattleController.
 */
using Interface.Base;
using System;
using System.Collections.Generic;
using Battle;

public partial class BattleController : IDisposable, IController, IModelInjection, IManagerInjection
{
	static Dictionary<string, int> HERO_NAME_TO_ID;

	static Dictionary<string, int> HERO_NAME_TO_IDL;
}
