/*
 * The static path helpers serve resource lookups. The component starts the game in two stages:
 * Start prepares persistent objects and requests the resource update, and Boot builds the
 * framework only if that update reports a version above zero.
 */
using System.IO;
using UnityEngine;
using Interface.Base;
using Utils;

/// <summary>
/// 启动组件（启动场景上）：建立各管理器和注入器，由RuntimeContext注册控制器，再把manager交给它们
/// </summary>
public class Driver : MonoBehaviour
{
    public static string VersionShow = string.Empty;

    /// <summary>
    /// 资源路径：更新下来的（persistentDataPath/prefabs/下，见PathFilter）优先，否则设置里的资源目录（Application.streamingAssetsPath）下的key
    /// </summary>
    public static string GetPath(string key)
    {
        // Example: key "a.bytes" gives persistentDataPath/prefabs/a.bytes when that file exists,
        // otherwise streamingAssetsPath/a.bytes.
        string updated = Path.Combine(Application.persistentDataPath, "prefabs", key);
        return File.Exists(updated) ? updated : Path.Combine(Application.streamingAssetsPath, key);
    }

    public static string GetConfigPath(string key)
    {
        // Config files resolve exactly like any other resource key.
        return GetPath(key);
    }

    private void Start()
    {
        //启动场景的界面根、主相机和本对象跨场景保留
        DontDestroyOnLoad(GameObject.Find("UI Root"));
        // Camera.main must exist in the starting scene, or this line throws.
        DontDestroyOnLoad(Camera.main.gameObject);
        DontDestroyOnLoad(gameObject);
        //先更新资源，更新完成再启动框架
        new UpdateResController(this).TryUpdate(delegate(int version, string failedMsg) { if (version > 0) Boot(); });
    }

    private void Boot()
    {
        //平台SDK桥（登录、支付、日志）在有平台SDK的设备上随启动常驻
        if (PlatformSdk.Sdk.Present) gameObject.AddComponent<PlatformSdkManager>();
        TickManager tickManager = gameObject.AddComponent<TickManager>();
        // The tick manager comes first because the resource manager's Setup and the AddTick calls
        // below take it.
        tickManager.Init();

        Manager manager = new Manager();
        manager.tickManager = tickManager;
        manager.socketManager = new SocketManager();
        manager.resourceManager = new ResourceManager();
        manager.resourceManager.Setup(tickManager);
        manager.templateManager = new TemplateManager();
        tickManager.AddTick(manager.socketManager);
        tickManager.AddTick(manager.resourceManager);
        ViewUtils.resourceManager = manager.resourceManager;
        SoundUtil.resourceManager = manager.resourceManager;
        UIEffectDisplay.resourceManager = manager.resourceManager;
        Battle.Singleton<UIModelDisplay>.inst.Setup(manager);

        Injector injector = new Injector();
        IContext context = new RuntimeContext();
        context.Injector = injector;
        context.Setup();
        // This comes after Setup so the controllers registered there receive the manager;
        // controllers registered later would not.
        injector.InjectManager(manager);
    }
}
