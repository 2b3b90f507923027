// Stand-in for NGUI TweenRotation (turns localRotation through Euler angles from -> to under the player loop).
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    public Quaternion value { get => transform.localRotation; set => transform.localRotation = value; }

    protected override void OnUpdate(float f, bool isFinished) { value = Quaternion.Euler(from * (1f - f) + to * f); }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        var comp = Begin<TweenRotation>(go, duration);
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        return comp.Finish<TweenRotation>(duration);
    }
}
