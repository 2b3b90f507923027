/*
 * Mirrors a resource manager's loading state onto a progress panel every frame, building that
 * panel lazily from the login update-panel template and parenting it to the message layer. A
 * static helper separately shows or hides a centered loading panel through the shared ins
 * instance.
 */
using UnityEngine;

public class LoadingView : PopContainer
{
    public Utils.ResourceManager resourceManager;
    public static LoadingView ins;

    public LoadingPanel loadingPanel;
    public LoadingOpenViewPanel loadingOpenViewPanel;

    private void Awake()
    {
        // The open-view panel is found as a child, then reparented under the message layer so it
        // draws there.
        loadingOpenViewPanel = this.FindChild<LoadingOpenViewPanel>("loadingOpenViewPanel");
        loadingOpenViewPanel.parent = GameUITools.message.gameObject;
    }

    private void Update()
    {
        // The panel is built lazily because LoginView's template may not exist yet; until it does,
        // Update returns here and nothing else runs.
        if (loadingPanel == null)
        {
            if (LoginView.loginUpdatePanelTem == null) return;
            loadingPanel = GameUITools.AddNewChild<LoadingPanel>(gameObject, LoginView.loginUpdatePanelTem.gameObject);
            loadingPanel.parent = GameUITools.message.gameObject;
            // The new panel starts hidden and is only shown while resources are loading.
            loadingPanel.gameObject.SetActive(false);

        }
        if (resourceManager == null) return;

        if (resourceManager.isLoading)
        {
            loadingPanel.Show(true);
            string path = resourceManager.loadingPath;
            // Trims the path to begin at its last "/prefabs/" segment, e.g.
            // "a/prefabs/b/prefabs/c" becomes "/prefabs/c"; the result only feeds the 45001 check
            // below.
            if (path.Contains("/prefabs/")) path = path.Substring(path.LastIndexOf("/prefabs/"));

            loadingPanel.ShowInfo(resourceManager.loadingProgress, path.Contains("45001")
                ? "正在打开传送阵，进入艾泽拉斯"
                : "加载资源中...");
        }
        else
        {
            loadingPanel.Show(false);
        }
    }

    /// <summary>
    /// 屏幕中间Loading界面控制
    /// </summary>
    public static void ShowLoadingOpenViewPanel(bool isShow, string text = "加载中")
    {
        // Silently does nothing while ins is null; the label text changes only when showing.
        if (ins != null)
        {
            ins.loadingOpenViewPanel.Show(isShow);
            if (isShow) ins.loadingOpenViewPanel.lab.text = text;
        }
    }

}
