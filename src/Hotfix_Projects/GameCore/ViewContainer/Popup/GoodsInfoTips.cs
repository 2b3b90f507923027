/*
 * Shows one shared item tooltip. On first use, ShowTips finds it in the common view and parents it
 * to the message layer. It then sets tempId before calling Show, because ToShow reads tempId. On
 * show, UpdateShow fills the icon, name and description from BagModel, and the tip is placed 150
 * units above the pointer.
 */
using UnityEngine;

public class GoodsInfoTips : PopContainer
{
	private static GoodsInfoTips instance;
	private UILabel goodsName;

	private UILabel infoLab;
	private BagGoodsIcon2 goodsIcon;

	public int tempId = 0;
	public static void ShowTips(bool isShow, int tempId)
	{
		if(instance == null)
		{
			instance = SystemController.commonView.Find<GoodsInfoTips>("goodsTips");
			instance.parent = GameUITools.message.gameObject;
		}
		instance.tempId = tempId;
		instance.Show(isShow);
	}
	void Awake()
	{
		goodsName = this.Find<UILabel>("goodsName");	
		infoLab = this.Find<UILabel>("infoLab");	
		goodsIcon = this.Find<BagGoodsIcon2>("goodsIcon");	
	}

	protected override void ToShow()
	{
		base.ToShow ();
		if(this.isShowing)
		{
			UpdateShow();

			Vector3 inputPos = Input.mousePosition;
			Transform transform = base.transform;
			// Dividing by screen size and clamping to 0..1 keeps an off-screen pointer at the
			// screen edge before the UI camera maps it to world space.
			inputPos.x = Mathf.Clamp01(inputPos.x / Screen.width);
			inputPos.y = Mathf.Clamp01(inputPos.y / Screen.height);
			transform.position = GameUITools.camera.ViewportToWorldPoint(inputPos);
			inputPos = transform.localPosition;
			inputPos.x = Mathf.Round(inputPos.x);
			inputPos.y = Mathf.Round(inputPos.y);
			transform.localPosition = inputPos+new Vector3(0,150f,0);
		}
	}

	private void UpdateShow(Interface.Base.IEvent obj=null)
	{
		ItemTemplate mItemTemplate = BagModel.GetItemTemplate(tempId);
		goodsIcon.templateId = tempId;
		goodsName.text = mItemTemplate.name;
		infoLab.text = BagModel.GetItemDescribe(tempId, 0);
	}

}
