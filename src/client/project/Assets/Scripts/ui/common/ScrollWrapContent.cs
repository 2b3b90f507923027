/*
 * Spins a vertical UIScrollView whose wrapped children cycle, speeding up and slowing down along a
 * fixed speed curve, then stopping exactly on the child at index target. Start caches the scroll
 * view, the wrap content's item height and its children, builds the curve from minSpeed, midSpeed
 * and maxSpeed, and writes the target content once. Play, PlayText or PlaySprite starts a run by
 * recording the start time. Update then moves the view each frame, rewrites the target child after
 * two seconds, and once the curve has ended snaps onto the target and raises OnFinish.
 */
using UnityEngine;

public class ScrollWrapContent : MonoBehaviour
{
    public System.Action OnFinish;
    private AnimationCurve speedCurve;
    private UIScrollView scrollView;
    private TweenPosition tween;
    private bool isPlaying;
    private bool isChange;
    private bool isTween;
    /// <summary>
    /// Index of the last child; one full cycle holds maxIndex + 1 items.
    /// </summary>
    public int maxIndex;
    /// <summary>
    /// Child index the spin must stop on; SetRealTargetContent writes targetText or targetSprite
    /// into this child.
    /// </summary>
    public int target;
    public string targetText;
    public string targetSprite;
    public float maxSpeed;
    public float midSpeed;
    public float minSpeed;
    private float start;
    private float itemHeight;
    /// <summary>
    /// Children in hierarchy order, so list index i is the item index that target and the stop
    /// position use.
    /// </summary>
    private BetterList<GameObject> childList = new BetterList<GameObject>();

    private void Start()
    {
        scrollView = GetComponent<UIScrollView>();
        tween = GetComponent<TweenPosition>();
        UIWrapContent wrapContent = GetComponentInChildren<UIWrapContent>();
        itemHeight = wrapContent.itemSize;
        // Speed is 0 at 0 s, rises to minSpeed at 2 s and maxSpeed at 4 s, and falls back to
        // minSpeed at 7 s. Update moves the view by this value each frame without scaling by
        // deltaTime, so the value is a distance per frame.
        speedCurve = new AnimationCurve(new Keyframe[]
        {
            new Keyframe(0f, 0f),
            new Keyframe(2f, minSpeed),
            new Keyframe(3f, midSpeed),
            new Keyframe(4f, maxSpeed),
            new Keyframe(5f, midSpeed),
            new Keyframe(7f, minSpeed)
        });
        Transform content = wrapContent.transform;
        for (int i = 0; i < content.childCount; i++)
        {
            childList.Add(content.GetChild(i).gameObject);
        }
        SetRealTargetContent();
    }

    private void Update()
    {
        if (!isPlaying)
            return;

        float elapsed = RealTime.time - start;
        Keyframe[] keys = speedCurve.keys;
        float speed = speedCurve.Evaluate(elapsed);
        // isChange lets the target child be rewritten only once per run, partway through the spin.
        if (!isChange && elapsed > 2f)
        {
            isChange = true;
            SetRealTargetContent();
        }
        // Past the last key (7 s), each frame checks whether this frame's step would reach the
        // stop position.
        if (elapsed > keys[keys.Length - 1].time)
        {
            float offset = scrollView.panel.clipOffset.y;
            // One cycle spans itemHeight * (maxIndex + 1). Example: itemHeight 100, maxIndex 9,
            // target 3, offset 2350 gives a cycle of 1000 and round 2. stopPos is then 2300, which
            // is not ahead of the offset, so the next line moves it to 3300.
            int round = Mathf.FloorToInt(offset / (itemHeight * (maxIndex + 1)));
            float stopPos = round * (itemHeight * (maxIndex + 1)) + target * itemHeight;
            if (offset >= stopPos)
            {
                stopPos = (round + 1) * (itemHeight * (maxIndex + 1)) + target * itemHeight;
            }
            // The check assumes that a move of -speed advances the offset by speed. When this
            // frame's step would reach or pass the stop, the view moves by only the remaining
            // distance, so it lands exactly on the target.
            if (offset < stopPos && offset + speed >= stopPos)
            {
                scrollView.MoveRelative(new Vector3(0f, -(stopPos - offset), 0f));
                isPlaying = false;
                if (OnFinish != null)
                {
                    OnFinish();
                }
                return;
            }
        }
        scrollView.MoveRelative(new Vector3(0f, -speed, 0f));
    }

    /// <summary>
    /// Does nothing when target is outside the child list. The sprite named in the condition comes
    /// from RankMatchViewAtlas and every other sprite from Icon_HeroHead. An empty targetSprite
    /// leaves the sprite unchanged.
    /// </summary>
    public void SetRealTargetContent()
    {
        if (target < childList.size)
        {
            UILabel label = childList[target].GetComponent<UILabel>();
            if (label != null)
            {
                label.text = targetText;
            }
            if (!string.IsNullOrEmpty(targetSprite))
            {
                if (targetSprite == "panel_suijtx")
                {
                    IconUtils.LoadIcon(childList[target].GetComponent<UISprite>(), "RankMatchViewAtlas", targetSprite);
                }
                else
                {
                    IconUtils.LoadIcon(childList[target].GetComponent<UISprite>(), "Icon_HeroHead", targetSprite);
                }
            }
        }
    }

    public void Play()
    {
        start = RealTime.time;
        // Resetting isChange makes Update rewrite the target child again after two seconds.
        isChange = false;
        isTween = false;
        isPlaying = true;
    }

    /// <summary>
    /// Fills every child except the target from texts by index, so texts needs at least
    /// childList.size entries and each child needs a UILabel. The target child is left for
    /// SetRealTargetContent.
    /// </summary>
    public void PlayText(BetterList<string> texts)
    {
        for (int i = 0; i < childList.size; i++)
        {
            if (i == target)
                continue;
            childList[i].GetComponent<UILabel>().text = texts[i];
        }
        start = RealTime.time;
        isChange = false;
        isTween = false;
        isPlaying = true;
    }

    /// <summary>
    /// Same as PlayText, but sets sprite names directly, with no atlas loading, on every child
    /// except the target.
    /// </summary>
    public void PlaySprite(BetterList<string> names)
    {
        for (int i = 0; i < childList.size; i++)
        {
            if (i == target)
                continue;
            childList[i].GetComponent<UISprite>().spriteName = names[i];
        }
        start = RealTime.time;
        isChange = false;
        isTween = false;
        isPlaying = true;
    }
}
