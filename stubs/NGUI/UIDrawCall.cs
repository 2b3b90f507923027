// Stand-in for NGUI UIDrawCall (only its Clipping enum; nothing is drawn).
public class UIDrawCall
{
    public enum Clipping { None, SoftClip }
}
