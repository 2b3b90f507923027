/*
 * A pop-up with a text input for a serial code. The get button passes a non-empty code to the
 * injected GiftExchangeModel, and the close button hides the panel. Each time the panel is shown,
 * the input is cleared.
 */
using UnityEngine;
using Battle;
using Interface.Base;

public class GiftExchangeMainPanel : PopContainer
{
    private GiftExchangeModel model;
    private UIButton btnClose;
    private UIButton btnGet;
    private UIInput textInput;

    public GiftExchangeMainPanel()
	{
	
	}

    private void Awake()
    {
        btnClose = this.Find<UIButton>("btnClose");
        btnGet = this.Find<UIButton>("btnGet");
        textInput = this.Find<UIInput>("input");
        UIEventListener.Get(btnClose.gameObject).onClick = OnClose;
        UIEventListener.Get(btnGet.gameObject).onClick = OnGet;
    }

    void OnGet(GameObject go)
    {
        // An empty input only shows a prompt message, and no request reaches the model.
        if (textInput.value == string.Empty)
        {
            GameUITools.ShowMsg("请输入序列号");
        }
        else
        {
            model.RequiredExchange(textInput.value);
        }
    }

    protected override void ToShow()
	{
        this.isShowTweenDown = true;
		this.isShowCoverPanel = true;
		base.ToShow();
		if (isShowing)
		{
            textInput.value = string.Empty;
		}
	}

	public override void Start()
	{
		base.Start();
	}

	
	public override int ModelId {
		get
		{
			return (int)EnumModel.Id.giftExchange;
		}
	}

	public override void InjectModel(IModel modelI)
	{
        // The model must be injected before the get button is clicked, since OnGet calls it
        // without a null check.
        this.model = (GiftExchangeModel)modelI;
	}

    void UpdateShow(IEvent obj = null)
    {
        if (model == null)
        {
            return;
        }
    }
}
