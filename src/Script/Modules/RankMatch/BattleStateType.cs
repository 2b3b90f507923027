/// <summary>
/// Defines one named battle state, BATTLE_STATE_WIN, as 1; the default value 0 matches no name.
/// </summary>
public enum BattleStateType
{
    BATTLE_STATE_WIN = 1,
}
