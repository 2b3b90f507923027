using UnityEngine;

/// <summary>
/// Shows a 0–5 star rating by switching child stars star_0 to star_4 on or off.
/// </summary>
public class StarBar : MonoBehaviour
{
    public void Show(int level)
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject star = GameUITools.FindChild(gameObject, "star_" + i);
            // Example: level 3 turns on star_0 through star_2 and hides star_3 and star_4. A level
            // of 5 or more shows all five stars.
            if (i < level)
            {
                star.SetActive(true);
            }
            else if (star != null)
            {
                star.SetActive(false);
            }
        }

        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null)
        {
            // Re-lays out the grid so the visible stars close up and leave no gaps.
            grid.Reposition();
        }
    }
}
