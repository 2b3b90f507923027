/*
 * Shows up to five hero icons in children hero_0 to hero_4, hiding slots without data, and lays
 * them out at once with UIGrid.Reposition instead of waiting for the next update.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroBar : BaseView
{             
    bool isInit;
    HeroModel heroMode;
         
    /// <summary>
    /// Runs once and calls the Start override, which here does nothing.
    /// </summary>
    void Init()
    {
        if(isInit)
        {
            return;
        }
        isInit = true;

        Start();
    }
                
    public void Show(List<BaseHeroInfo> infos)
    {
        Init();
                
        for(int i = 0; i < 5; i++)
        {
            GameObject go = GameUITools.FindChild(this.gameObject, "hero_" + i);

            // With three infos, hero_0 to hero_2 are filled and hero_3 and hero_4 hidden; entries
            // past the fifth are ignored.
            if(i < infos.Count)
            {
                BaseHeroInfo info = infos[i];
                HeroHelper.ShowHeroIcon(go, info.icon, false, info.qualityLv, info.level, info.starLv);
                go.SetActive(true);
            }
            else if(go != null)
            {
                go.SetActive(false);
            }
        }

        UIGrid grid = this.gameObject.GetComponent<UIGrid>();
        if(grid != null)
        {
            grid.Reposition();
        }
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.hero; }
    }

    public override void InjectModel(Interface.Base.IModel modelI)
    {
        heroMode = modelI as HeroModel;
    }

    public override void Start()
    {
    }
}
