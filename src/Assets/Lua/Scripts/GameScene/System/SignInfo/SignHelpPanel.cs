/*
 * Help popup with a confirm button. ToShow turns on the cover and the tween-down before showing.
 * Either the confirm button or a click on the cover hides it, and ShowHelpPanel runs the one-time
 * Init first.
 */
using UnityEngine;

public class SignHelpPanel : PopContainer {
    private GameObject panel;
    private UIButton btnEnsure;
    private bool isInit = false;

    private void Awake() {
        panel = Find("Panel");
        btnEnsure = Find<UIButton>("btnEnsure");
        UIEventListener.Get(btnEnsure.gameObject).onClick = OnClose;
    }

    public void Init() {
        if (isInit) {
            return;
        }
        isInit = true;
    }

    protected override void ToShow() {
        isShowCoverPanel = true;
        isShowTweenDown = true;
        base.ToShow();
    }

    public void ShowHelpPanel() {
        Init();
        Show(true);
    }

    private void OnClose() {
        Show(false);
    }

    protected override void OnCoverPanel(GameObject go) {
        Show(false);
    }

    public override void Start() {
        base.Start();
    }
}
