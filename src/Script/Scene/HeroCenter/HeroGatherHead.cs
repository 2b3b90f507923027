/*
 * A clickable hero head tile. Assigning heroTemplate loads the icon and name, and hasHeroTemplate
 * switches between the owned and never-owned looks. A click asks the injected model to open the
 * info panel for this template. Both setters write to child widgets found in Awake, so they must
 * be assigned after Awake has run.
 */
using UnityEngine;
using Interface.Base;


public class HeroGatherHead : UIContainer
{
    private HeroGatherModel model;
    //显示英雄名字的label
    private UILabel name;
    //未拥有英雄显示的背景
    private UISprite bgNeverOwn;
    //已拥有英雄显示的背景
    private UISprite bgOwn;
    //英雄的头像
    private UISprite icon;
    //未拥有英雄的问号头像
    private UISprite iconNeverOwn;

    private HeroTemplate _heroTemplate;
    public HeroTemplate heroTemplate
    {
        get { return _heroTemplate; }
        set
        {
            _heroTemplate = value;
            // The setter dereferences value at once, so assigning null throws.
            IconUtils.LoadIcon(icon, _heroTemplate.icon);
            name.text = _heroTemplate.name;
        }
    }
    private bool _hasHeroTemplate;
    public bool hasHeroTemplate
    {
        get { return _hasHeroTemplate; }
        set { _hasHeroTemplate = value;
        // The owned background shows only when owned; the plain background and question-mark icon
        // show only when not owned.
        bgOwn.gameObject.SetActive(_hasHeroTemplate);

        bgNeverOwn.gameObject.SetActive(!_hasHeroTemplate);
        iconNeverOwn.gameObject.SetActive(!_hasHeroTemplate);

        }
    }

    void Awake()
    {
        name = Find<UILabel>("name");
        bgNeverOwn = Find<UISprite>("bg");
        bgOwn = Find<UISprite>("bg_own");
        iconNeverOwn = Find<UISprite>("icon_neverOwn");
        icon = Find<UISprite>("icon");
        // Sized to the tile so clicks anywhere on it reach OnHeroHead.
        base.GetComponent<BoxCollider>().size = new Vector3(167, 222, 0);
        UIEventListener.Get(gameObject).onClick = OnHeroHead;
    }

    void OnHeroHead(GameObject go)
    {
        
        model.OpenHeroInfoPanel(heroTemplate);
    }

    public override void Start()
    {
        base.Start();
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.heroGather; }
    }
    public override void InjectModel(IModel modelI)
    {
        model = modelI as HeroGatherModel;
    }
}
