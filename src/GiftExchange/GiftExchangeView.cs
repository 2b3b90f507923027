/*
 * A pop-up container that, on Awake, attaches a GiftExchangeMainPanel to its child named mainPanel
 * and keeps it for the controller.
 */
using Interface.Base;
using Utils;
using UnityEngine;
using Interface;

public class GiftExchangeView : PopContainer
{
    public GiftExchangeMainPanel giftExchangeMainPanel;
	
	public GiftExchangeView ()
	{
	}


    void Awake()
    {
        giftExchangeMainPanel = Find("mainPanel").AddComponent<GiftExchangeMainPanel>();
    }
}
