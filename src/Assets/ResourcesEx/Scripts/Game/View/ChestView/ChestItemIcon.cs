/*
 * Extends an item icon with a name label and a quality effect, which the award panel uses for
 * chest rewards. RefreshShow sets the name and starts the effect matching the template quality.
 * IsShowEffect and ShowEffect decide whether that effect is visible during the reveal.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

public class ChestItemIcon : ItemIcon
{
    /// <summary>
    /// item品质对应的特效
    /// </summary>
    public  Dictionary<int, int> effectDic;

    UILabel lItemName;
    UIEffectDisplay effect;
    private int effectId;
    public int? heroId;
    public int? soul_num;
    bool isShowEffect;

    public ChestItemIcon()
    {
        Dictionary<int, int> aa = new Dictionary<int, int>();
        // Only qualities 3 and 4 have an effect. Other qualities get none.
        aa.Add(3, 16014);
        aa.Add(4, 16013);
        effectDic = aa;
        isShowEffect = true;
    }
    public bool IsShowEffect
    {
        get
        {
            return isShowEffect;
        }
        set
        {
            isShowEffect = value;
            if (!isShowEffect)
            {
                // Turning the flag off hides the effect at once. Turning it on does not show it;
                // ShowEffect must be called for that.
                HideEffect();
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();
        lItemName = Find<UILabel>("Label");
        effect = Find<UIEffectDisplay>("effect");
    }

    protected override void RefreshShow(Interface.Base.IEvent obj = null)
    {
        base.RefreshShow(obj);
        if (itemTemplate == null)
        {
            return;
        }
        lItemName.text = itemTemplate.name;
        RefreshEffect();

    }

    void RefreshEffect()
    {
        if (!effectDic.ContainsKey(itemTemplate.quality))
        {
            return;
        }
        // effectId caches the last effect played, so a refresh with the same quality does not
        // restart it.
        if (effectId == effectDic[itemTemplate.quality])
        {
            return;
        }
        effectId = effectDic[itemTemplate.quality];
        if (effectDic.ContainsKey(itemTemplate.quality))
        {
            effect.PlayEffect(effectId, new Vector3(0, 0, 1));
        }
        else
        {
           effect.DestroyEffect();
        }
    }


    public void HideEffect()
    {
        effect.gameObject.SetActive(false);
    }
    public void ShowEffect()
    {
        // Shows the effect only if IsShowEffect still allows it. RefreshAward turns it off for
        // most icons.
        if(isShowEffect)
            effect.gameObject.SetActive(true);
    }
    public override void Dispose()
    {
        effect.DestroyEffect();
        base.Dispose();
    }

}
