/*
 * Holds the bag window's seven child panels, which Awake finds by name, and ties two outside
 * events to them. Closing the main panel closes the whole view, and an "openView" event from the
 * instance model hides every panel.
 */
using Interface.Base;
using UnityEngine;

public class BagView : PopContainer
{

    public BagMainPanel bagMainPanel;
    public BagInfoPanel bagInfoPanel;
    public BagSellPanel bagSellPanel;
    public BagEquipPanel bagEquipPanel;
    public BagHcInfoPanel bagHcInfoPanel;
    public BagHcPanel bagHcPanel;
    public BagUsePanel bagUsePanel;

    private BagModel model;
    private InstanceModel instanceModel;

    void Awake()
    {
        bagMainPanel = FindChild<BagMainPanel>("mainPanel");
        bagInfoPanel = FindChild<BagInfoPanel>("infoPanel");
        bagSellPanel = FindChild<BagSellPanel>("sellPanel");
        bagUsePanel = FindChild<BagUsePanel>("usePanel");
        bagEquipPanel = FindChild<BagEquipPanel>("equipPanel");
        bagHcInfoPanel = FindChild<BagHcInfoPanel>("hcInfoPanel");
        bagHcPanel = FindChild<BagHcPanel>("hcPanel");

        // The handler removes itself before calling OnClose, so it runs once per view even if the
        // main panel raises EVENT_CLOSE again.
        bagMainPanel.AddEventListener(EVENT_CLOSE, OnMainPanelClose);
    }

    void OnMainPanelClose(IEvent e = null)
    {
        bagMainPanel.RemoveEventListener(EVENT_CLOSE, OnMainPanelClose);
        OnClose();
    }
    /// <summary>
    /// Removes the "openView" listener added in InjectOtherModels; instanceModel stays null if that
    /// injection never happened.
    /// </summary>
    public override void Dispose()
    {
        if (instanceModel != null)
        {
            instanceModel.RemoveEventListener("openView", OnOpenInstanceView);
        }
        base.Dispose();
    }

    public override void Start()
    {
        base.Start();
    }
    public override int ModelId
    {
        get { return (int)EnumModel.Id.bag; }
    }
    public override void InjectModel(IModel modelI)
    {
        model = modelI as BagModel;
    }
    public override int[] OtherModelId
    {
        get
        {
            return new int[] {
                (int)EnumModel.Id.instance
            };
        }
    }
    /// <summary>
    /// modelsI holds only the instance model, matching OtherModelId; the listener is added as soon
    /// as it arrives.
    /// </summary>
    public override void InjectOtherModels(System.Collections.Generic.List<IModel> modelsI)
    {
        instanceModel = modelsI[0] as InstanceModel;
        instanceModel.AddEventListener("openView", OnOpenInstanceView); 
    }

    /// <summary>
    /// Hides each child panel with Show(false), with the main panel last.
    /// </summary>
    void OnOpenInstanceView(IEvent obj)
    {
        bagInfoPanel.Show(false);
        bagSellPanel.Show(false);
        bagUsePanel.Show(false);
        bagEquipPanel.Show(false);
        bagHcInfoPanel.Show(false);
        bagHcPanel.Show(false);
        bagMainPanel.Show(false);
    }

    void Update()
    {
    }
}
