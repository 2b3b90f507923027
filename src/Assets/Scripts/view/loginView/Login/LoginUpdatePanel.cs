/*
 * Update screen inside the login view. Showing it forces an opaque cover and starts the background
 * effects, and each frame Update rotates five lines of text through labTalk.
 */
using UnityEngine;
using Interface.Base;


public class LoginUpdatePanel : PopContainer
{
	private LoginModel model;
	
	private UILabel labTalk;
	private UILabel labInfo;
	private UILabel labPro;
	private UISprite spInfo;
	private UISlider proLoading;
	
	private LoginBgPanel bgPanel;

	private int countTime;

	private void Awake()
	{
		bgPanel = this.Find<LoginBgPanel>("bgPanel2");
		labTalk = this.Find<UILabel>("labTalk");
		labInfo = this.Find<UILabel>("labInfo");
		labPro = this.Find<UILabel>("labPro");
		spInfo = this.Find<UISprite>("spInfo");
		proLoading = this.Find<UISlider>("proLoading");
	}

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        coverPanel.alpha = 1;
        base.ToShow();
        bgPanel.ShowEffect(isShowing);
    }

	#region 数据
	public override void Start()
	{
		base.Start();
	}
	
	private void Update()
	{
		countTime--;
		if(countTime <= 0)
		{
			countTime = 500;
		}
		if(countTime % 100 == 0)
		{
			labTalk.text = new string[]
			{
				"最初，我将毕生献给了我的王国。",
				"当我发现所谓“光明”最深处的秘密时，我不会再被你们蛊惑。",
				"现在，我将制裁你们！",
				"吾欲奉献所有，重整真正的秩序。",
				"无需在意他人是否理解我，历史会记录下谁才是真正的--英雄",
			}[(int)(5 - countTime / 100)];
		}
	}
    public override int ModelId
    {
        get { return (int)EnumModel.Id.login; }
    }
	public override void InjectModel(IModel modelI)
	{
		model = modelI as LoginModel;
	}
	#endregion
}
