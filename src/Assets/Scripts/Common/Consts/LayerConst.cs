/// <summary>
/// Unity layer numbers as integer constants. 0, 1, 2 and 4 carry Unity's built-in layer names, and
/// custom layers sit at 8–12 and 21–27. To build a layer mask, shift 1 by the value, e.g. 1
/// &lt;&lt; UI is 256.
/// </summary>
public class LayerConst{
    public const int DEFAULT = 0;
    public const int TRANSPARENT_FX = 1;
    public const int IGNORE_RAYCAST = 2;
    public const int BUILT_IN_3 = 3;
    public const int WATER = 4;
    public const int BUILT_IN_5 = 5;
    public const int BUILT_IN_6 = 6;
    public const int BUILT_IN_7 = 7;
    public const int UI = 8;
    public const int SHADOW_PROJECTOR = 9;//投射阴影
    public const int UI_MODEL = 10;
	public const int MERCENARY = 11;
    public const int UI_EFFECT = 12;
    public const int BATTLE_MEMBER = 21;
    public const int BATTLE_CASTER = 22;
    public const int NPC = 23;
    public const int FLOOR = 24;
    public const int PLAYER = 25;
    public const int SCENE_ARROW = 26;
    public const int GUIDE = 27;

}
