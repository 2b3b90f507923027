/*
 * Holds main view flags and raises events for open state, button panel state, feature opening and
 * red dots. Red-dot visibility is kept as an integer whose bits are set and cleared by the flag
 * values callers pass in.
 */
using Interface.Base;

public class MainViewModel : EventDispatcher,IModel {
    public const string EVENT_REQUEST_GM = "eventRequestGm";
    public const string EVENT_OPEN_FLAG_CHANGE = "eventOpenFlagChange";
    public const string EVENT_OPEN_MAIN_FEATURE = "eventOpenMainFeature";
    public const string EVENT_RED_POINT_FLAG_CHANGE = "eventRedPointFlagChange";
    public const string EVENT_BTN_PANEL_STATE_CHANGE = "eventBtnPanelStateChange";
    public const string EVENT_NPC_MAIL = "eventNpcMail";
    public const string EVENT_NPC_CHANGE = "eventNpcChange";

    public int Id {
        get { return (int)EnumModel.Id.mainview; }
    }

    private bool _isOpen = false;
    public bool isOpen {
        get { return _isOpen; }
        set
        {
            _isOpen = value;
            DispatchEvent(new CustomEvent(EVENT_OPEN_FLAG_CHANGE));
        }
    }

    private bool mBtnPanelState = false;
    public bool btnPanelState {
        get { return mBtnPanelState; } 
        set { 
            mBtnPanelState = value;
            DispatchEvent(new CustomEvent(EVENT_BTN_PANEL_STATE_CHANGE));
        }
    }

    public void OpenMainFeature(int optionId) {
        DispatchEvent(new CustomEvent(EVENT_OPEN_MAIN_FEATURE,optionId));
    }

    private int mRedPointFlag = 0;
    public int redPointFlag {
        get { return mRedPointFlag; }
    }

    /// <summary>
    /// name is used as a bit mask: showing ORs it in and hiding clears it. For example, flag 5 with
    /// ShowRedPoint(2, true) becomes 7, and ShowRedPoint(4, false) then gives 3. The event carries
    /// the mask passed in.
    /// </summary>
    public void ShowRedPoint(int name,bool isShow) {
        mRedPointFlag = isShow ? name | mRedPointFlag : (~name) & mRedPointFlag;
        DispatchEvent(new CustomEvent(EVENT_RED_POINT_FLAG_CHANGE,name));
    }
}
