/*
 * Drives one equipment slot's visuals from a place, a state and optional equip info. Show records
 * the place and state, caches the child widgets on first use, then draws one of two things. With
 * info, it draws the equipped item with its quality frame and enchant stars. Without info, it
 * draws a darkened placeholder icon plus a state badge whose sprite names come from the public
 * fields. PlayEffect restarts the slot's width, height and alpha tweens and hides the effect when
 * the width tween ends.
 */
using UnityEngine;

public class EquipItem : MonoBehaviour
{
    public enum EquipState
    {
        none = 0,       //无
        enable = 1,     //可装备
        yield = 2,      //可生产
        equiped = 3,    //已装备
        compose = 4     //可合成
    }

    public string noneStateSpName;
    public string enableStateSpName;
    public string yieldStateSpName;
    public string composeStateSpName;

    private int _place;

    private UISprite icon;
    private UISprite iconQuality;
    private UISprite iconState;
    private GameObject star;
    private GameObject effect;

    private EquipState _state;

    bool isInit;

    /// <summary>
    /// Caches children once; Show checks iconQuality and star for null before use but uses icon and
    /// iconState directly.
    /// </summary>
    void Init()
    {
        if(isInit)
        {
            return;
        }

        isInit = true;

        icon = GameUITools.FindChild<UISprite>(this.gameObject, "icon");
        GameObject go = GameUITools.FindChild(this.gameObject, "icon_quality");
        if(go != null)
        {
            iconQuality = go.GetComponent<UISprite>();
        }
        iconState = GameUITools.FindChild<UISprite>(this.gameObject, "icon_state");
        star = GameUITools.FindChild(this.gameObject, "star");
        effect = GameUITools.FindChild(this.gameObject, "sp_effect");
    }

    public void Show(int place, EquipState state, int iconId, HeroEquipInfo info = null)
    {
        // place and state are stored before any drawing, so the getters reflect the latest call
        // whether or not info is given.
        _place = place;
        _state = state;

        Init();

        if(info != null)
        {
            icon.gameObject.SetActive(true);
            icon.color = Color.white;
            IconUtils.LoadItemIcon(icon, info.itemTemplate.template_id);
            iconState.gameObject.SetActive(false);

            if(iconQuality != null)
            {
                iconQuality.spriteName = ResNameUtil.GetItemQualityIcon(info.itemTemplate.quality);
            }

            if(star != null)
            {
                // Stars compare enchantLevel with enchantLevelLimit within five slots: lit up to
                // the level, dimmed up to the limit, hidden beyond.
                HeroHelper.ShowStar(star, info.enchantLevelLimit, info.enchantLevel, "icon-xingxing1-b", "icon-xingxing1-a");
                star.SetActive(true);
            }
        }
        else
        {
            if(star != null)
            {
                star.SetActive(false);
            }

            if(iconQuality != null)
            {
                iconQuality.spriteName = "panel-kuangbai";
            }

            // An empty noneStateSpName hides the placeholder icon in every unequipped state, not
            // only none; otherwise the icon is tinted black as a silhouette.
            if(string.IsNullOrEmpty(noneStateSpName))
            {
                icon.gameObject.SetActive(false);
            }
            else
            {
                icon.gameObject.SetActive(true);
                icon.color = Color.black;
                IconUtils.LoadIcon(icon, iconId);
            }

            // equiped has no case, so a call with that state and no info leaves the badge with its
            // previous sprite and visibility.
            switch(_state)
            {
                case EquipState.none:
                    if(string.IsNullOrEmpty(noneStateSpName))
                    {
                        iconState.gameObject.SetActive(false);
                    }
                    else
                    {
                        iconState.gameObject.SetActive(true);
                        iconState.spriteName = noneStateSpName;
                    }
                    break;
                case EquipState.enable:
                    iconState.gameObject.SetActive(true);
                    iconState.spriteName = enableStateSpName;
                    break;
                case EquipState.yield:
                    iconState.gameObject.SetActive(true);
                    iconState.spriteName = yieldStateSpName;
                    break;
                case EquipState.compose:
                    iconState.gameObject.SetActive(true);
                    iconState.spriteName = composeStateSpName;
                    break;
            }
        }
    }

    public int place
    {
        get
        {
            return _place;
        }
    }

    public EquipState state
    {
        get
        {
            return _state;
        }
    }

    public void PlayEffect()
    {
        effect.SetActive(true);
        TweenWidth tw = effect.GetComponent<TweenWidth>();
        // Each tween is rewound to factor 0 before PlayForward, so a repeated call restarts the
        // animation from its beginning.
        tw.tweenFactor = 0;
        tw.PlayForward();
        tw.AddOnFinished(OnPlayEffectFinished);

        TweenHeight th = effect.GetComponent<TweenHeight>();
        th.tweenFactor = 0;
        th.PlayForward();

        TweenAlpha ta = effect.GetComponent<TweenAlpha>();
        ta.tweenFactor = 0;
        ta.PlayForward();
    }

    /// <summary>
    /// Runs when the width tween ends; the height and alpha tweens have no callback of their own.
    /// </summary>
    void OnPlayEffectFinished()
    {
        effect.SetActive(false);
    }
}
