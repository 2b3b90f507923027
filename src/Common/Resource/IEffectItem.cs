/// <summary>
/// A character item that also has a settable integer effect id.
/// </summary>
public interface IEffectItem : ICharacterItem
{
    int effectId { get; set; }
}
