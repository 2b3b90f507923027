/// <summary>
/// Replays every UITweener on this object and its children, including inactive ones found in Awake,
/// on the frame after isPlay is set, then clears the flag.
/// </summary>
public class ToPlayTween : UnityEngine.MonoBehaviour { 

    public bool isPlay;

    private UITweener[] tweeners;

	void Awake ()
	{
	    tweeners = gameObject.GetComponentsInChildren<UITweener>(true);
	}
	
	void Start () 
    {
	
	}

    void Update()
    {
        if (isPlay)
        {
            isPlay = false;
            foreach (var tween in tweeners)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
                tween.enabled = true;
            }
        }
    }
}
