/*
 * Background panel of the login screen. Awake binds three effect holders and writes the version
 * label from Driver.VersionShow. ShowEffect either places and plays the three effects or destroys
 * them all. LoginView and LoginUpdatePanel call ShowEffect with their own visibility.
 */
using UnityEngine;
using Interface.Base;

public class LoginBgPanel : PopContainer
{
    private UIEffectDisplay effect0;
    private UIEffectDisplay effect1;
    private UIEffectDisplay effect2;

    private UILabel labVersion;
    private void Awake()
	{
		effect0 = this.Find<UIEffectDisplay>("effect0");
		effect1 = this.Find<UIEffectDisplay>("effect1");
		effect2 = this.Find<UIEffectDisplay>("effect2");

        labVersion = this.Find <UILabel>("labVersion");
        labVersion.text = "版本号：" + Driver.VersionShow;
	}
	
	//是否显示特效
	public void ShowEffect (bool isShow)
	{
		if(isShow)
		{
			effect0.PlayEffect(16021, new Vector3(0, 0, 5));
			effect1.transform.localPosition = new Vector3(-233, -155);
			effect1.PlayEffect (16022, new Vector3(0, 0, 4));
			effect2.transform.localPosition = new Vector3(-391, 142);
			effect2.PlayEffect (16023, new Vector3(0, 0, 3));
		}
		else
		{
			effect0.DestroyEffect ();
			effect1.DestroyEffect ();
			effect2.DestroyEffect ();
		}
	}
}
