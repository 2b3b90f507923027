/*
 * Shows and hides a popup panel, either directly or through a position tween, optionally with a
 * dark clickable cover panel placed under the same parent. Show(bool) ignores a repeated state,
 * stores the new one and lets ToShow choose the tween path or BaseShow, which places the cover
 * panel and then the popup before attaching both to parent. Full-screen subclasses turn the main
 * camera's culling mask off from FixedUpdate while shown. They count open instances in a static
 * field shared by all popups, so the mask is restored only when the last one closes.
 */
using Interface.Base;
public class PopContainer : UIContainer
{
    public const string EVENT_CLOSE = "eventClose";

    private UnityEngine.GameObject _parent;

    /// <summary>
    /// Resolved lazily and then cached: the transform parent at first read, or the GameUITools.ui
    /// root when there is none.
    /// </summary>
    public UnityEngine.GameObject parent
    {
        get
        {
            if (_parent == null)
            {
                if (gameObject.transform.parent == null)
                {
                    _parent = GameUITools.ui.gameObject;
                }
                else
                {
                    _parent = gameObject.transform.parent.gameObject;
                }
            }

            return _parent;
        }
        set
        {
            _parent = value;
        }
    }

    public bool isShowing;

    public bool isShowCoverPanel;
    
    /// <summary>
    /// Toggles the current state.
    /// </summary>
    public void Show()
    {
        Show(!isShowing);
    }
    
    public void Show(bool isShowing)
    {
        // Returning on an unchanged state keeps the tween, BaseShow and the full-screen counter
        // from running twice for one change.
        if (this.isShowing == isShowing)
        {
            return;
        }
        this.isShowing = isShowing;
        
        ToShow();
        if (fullScreen && !this.isShowing)
        {
            isApplyCull = false;
            // Math.Max keeps the shared count from dropping below zero.
            FULL_SCREEN_NUMS = System.Math.Max(FULL_SCREEN_NUMS - 1, 0);
            if (FULL_SCREEN_NUMS == 0)
            {
                // -1 - (1 << 8) sets every bit except bit 8, so all layers but layer 8 render
                // again.
                UnityEngine.Camera.main.cullingMask = -1 - (1 << 8);
            }
        }
    }

    protected virtual bool fullScreen
    {
        get
        {
            return false;
        }
    }

    protected virtual void ToShow()
    {
        if (isShowTweenDown)
        {
            ShowTweenDown();
        }
        else
        {
            BaseShow();
        }
    }

    protected virtual void BaseShow()
    {
        ShowCoverPanel();
        
        gameObject.SetActive(isShowing);

        if (isShowing)
        {
            // The message root is the reference when parent is that root or one of its direct
            // children; ui_battle is the reference otherwise.
            if ((parent == GameUITools.message.gameObject) || (parent.transform.parent != null && parent.transform.parent.gameObject == GameUITools.message.gameObject))
            {
                GameUITools.ToTop(GameUITools.message.gameObject, gameObject, false);
            }
            else
            {
                GameUITools.ToTop(GameUITools.ui_battle.gameObject, gameObject, false);
            }
            
            GameUITools.AddChild(parent, gameObject);
        }
    }

    /// <summary>
    /// The optional GameObject parameter lets this method be used directly as a click handler.
    /// </summary>
    protected virtual void OnClose(UnityEngine.GameObject go = null)
    {
        Show(false);
        if (dispatcher != null)
        {
            DispatchEvent(new CustomEvent(EVENT_CLOSE));
        }
    }

    private UIPanel _coverPanel;

    public UIPanel coverPanel
    {
        get
        {
            // Built on first access: a UIPanel at 0.7 alpha holding a black rect 10 pixels wider
            // and taller than the UI. It gets a collider that routes clicks to OnCoverPanel and
            // starts inactive.
            if (_coverPanel == null)
            {
                _coverPanel = GameUITools.Creat<UIPanel>();
                _coverPanel.alpha = 0.7f;
                _coverPanel.name = "coverPanel";
                
                var texture = GameUITools.CreatRect((int)GameUITools.uiWidth + 10,
                    (int)GameUITools.uiHeight + 10,
                    UnityEngine.Color.black);
                GameUITools.AddChild(_coverPanel.gameObject, texture.gameObject);

                NGUITools.AddWidgetCollider(_coverPanel.gameObject);
                
                UIEventListener.Get(coverPanel.gameObject).onClick = OnCoverPanel;
                _coverPanel.gameObject.SetActive(false);
            }

            return _coverPanel;
        }
    }



    /// <summary>
    /// Does nothing by default; subclasses override it to react to clicks on the cover.
    /// </summary>
    protected virtual void OnCoverPanel(UnityEngine.GameObject go)
    {

    }

    public void ShowCoverPanel()
    {
        if (isShowCoverPanel)
        {
            coverPanel.gameObject.SetActive(isShowing);
            if (isShowing)
            {
                if ((parent == GameUITools.message.gameObject) || (parent.transform.parent != null && parent.transform.parent.gameObject == GameUITools.message.gameObject))
                {
                    GameUITools.ToTop(GameUITools.message.gameObject, coverPanel.gameObject, false);
                }
                else
                {
                    GameUITools.ToTop(GameUITools.ui_battle.gameObject, coverPanel.gameObject, false);
                }
                
                GameUITools.AddChild(parent, coverPanel.gameObject);
            }
            else if (_coverPanel != null)
            {
                UnityEngine.Object.Destroy(_coverPanel.gameObject);
                _coverPanel = null;
            }
        }
        else if (_coverPanel != null)
        {
            UnityEngine.Object.Destroy(_coverPanel.gameObject);
            _coverPanel = null;
        }
    }

    public bool isShowTweenDown;

    public UITweenUtils.Movement tweenMovement;
    public int tweenDownType = 1;

    private TweenPosition tween;

    private int spaceTask;
    private bool isApplyCull;
    private static int FULL_SCREEN_NUMS = 0;

    /// <summary>
    /// On show, BaseShow runs first so the popup is active while it slides in. On hide, BaseShow
    /// waits for the tween's finish, so the popup stays visible while it slides out.
    /// </summary>
    protected void ShowTweenDown()
    {
        if (isShowing)
        {
            BaseShow();
        }
        
        UIPanel.forceStatic = true;
        tween = UITweenUtils.ViewTweenPosition(gameObject, isShowing, tweenMovement, tweenDownType);
        if (isShowing)
        {
            tween.ResetToBeginning();
        }
        tween.enabled = false;

        tween.SetOnFinished(() => {
            // isShowing is read when the tween ends, so reopening during the slide-out keeps the
            // popup visible.
            if (tween.gameObject.activeInHierarchy
                && !isShowing)
            {
                BaseShow();
            }
            OnTweenFinish();
        });
        TimerUtils.TimerUtilsDelegate timerUtilsDelegate = () =>
        {
            spaceTask = 0;
            UIPanel.forceStatic = false;
            tween.enabled = true;
        };
        if (isShowing)
        {
            // spaceTask is 0 when no start is pending; an older pending start is cancelled so only
            // one timer enables the tween.
            if (spaceTask != 0)
            {
                TimerUtils.ins.DelTask(spaceTask);
            }

            // Showing starts the tween 0.1 seconds later, with UIPanel.forceStatic held true until
            // then; hiding starts it at once.
            spaceTask = TimerUtils.ins.AddTask(0.1f, timerUtilsDelegate);
        }
        else
        {
            timerUtilsDelegate();
        }
    }

    protected virtual void OnTweenFinish()
    {

    }

    private void FixedUpdate()
    {
        // isApplyCull makes each showing add to the counter only once.
        if (fullScreen && !isApplyCull && isShowing && gameObject.activeInHierarchy)
        {
            isApplyCull = true;
            FULL_SCREEN_NUMS++;
            UnityEngine.Camera.main.cullingMask = 0;
        }
    }

    public override void Dispose()
    {
        // The cover panel hangs under parent rather than under this object, so it is destroyed
        // here explicitly.
        if (_coverPanel != null)
        {
            UnityEngine.Object.Destroy(_coverPanel.gameObject);
            _coverPanel = null;
        }
        
        base.Dispose();
    }
}
