/*
 * Root of the login screen. Awake finds the background and the four child panels by object name
 * and shows the background. ToShow turns the background effects on or off together with the view.
 * The update panel is also stored in the static loginUpdatePanelTem.
 */
using UnityEngine;

using Utils;
using Interface.Base;


public class LoginView : PopContainer
{
    //背景
    public LoginBgPanel bgPanel;
	public LoginLoginPanel loginLoginPanel;
    public LoginEnterPanel loginEnterPanel;
	public LoginServerPanel loginServerPanel;
	public LoginUpdatePanel loginUpdatePanel;
    public static LoginUpdatePanel loginUpdatePanelTem;



	private void Awake()
	{
        loginLoginPanel = this.Find<LoginLoginPanel>("loginPanel");
        loginEnterPanel = this.Find<LoginEnterPanel>("enterPanel");
        loginServerPanel = this.Find<LoginServerPanel>("serverPanel");
        loginUpdatePanel = this.Find<LoginUpdatePanel>("updatePanel");

        loginUpdatePanelTem = loginUpdatePanel;

        bgPanel = this.Find<LoginBgPanel>("bgPanel");
        bgPanel.Show();
	}

    protected override void ToShow()
    {
        coverPanel.alpha = 1;
        isShowCoverPanel = true;
        base.ToShow();
        bgPanel.ShowEffect(isShowing);
    }


}
