// Stand-in for NGUI UIButtonColor (plain, keeps its state; nothing is drawn).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Pressed, Disabled }

    public State state { get; set; }

    public void SetState(State state, bool instant) { this.state = state; }
}
