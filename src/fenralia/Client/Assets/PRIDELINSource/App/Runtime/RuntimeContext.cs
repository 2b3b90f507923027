/*
 * Registers each feature controller with the injector when Setup runs. Each registration passes a
 * fresh controller instance. The injector is set only through a write-only property, and Setup
 * dereferences it at once, so the property must be assigned before Setup is called. Controllers
 * declare their own model ids and dependencies through IController, so adding a feature means
 * adding one RegisterController line here.
 */
using Interface.Base;
using InstanceModule;

public class RuntimeContext : IContext {
    /// <summary>
    /// Supplied from outside through the Injector setter; nothing here checks it for null.
    /// </summary>
    IInjector injector;

    public IInjector Injector {
        set { this.injector = value; }
    }

    /// <summary>
    /// Calls RegisterController once per controller in the listed order.
    /// </summary>
    public void Setup () {
        injector.RegisterController(new LoginController());
        injector.RegisterController(new UserController());
        injector.RegisterController(new JoystController());
        injector.RegisterController(new BagController());
        injector.RegisterController(new MainViewController());
        injector.RegisterController(new BattleController());
        injector.RegisterController(new HeroController());
        injector.RegisterController(new BattleArmyController());
        injector.RegisterController(new HeroGatherController());
        injector.RegisterController(new FuncController());
        injector.RegisterController(new EnergyController());
        injector.RegisterController(new SystemController());
        injector.RegisterController(new InstanceController());
        injector.RegisterController(new TaskController());
        injector.RegisterController(new InstanceSceneController());
        injector.RegisterController(new PirateBattleController());
        injector.RegisterController(new AlChemyController());
        injector.RegisterController(new MailController());
        injector.RegisterController(new ChestController());
        injector.RegisterController(new EnchantController());
        injector.RegisterController(new MercenaryController());
        // ShakeController declares the login and system models as its other models and expects
        // them in that order.
        injector.RegisterController(new ShakeController());
        injector.RegisterController(new CastleSceneController());
        injector.RegisterController(new TheWellOfEtemityController());
        injector.RegisterController(new TWOESceneController());
        injector.RegisterController(new RankMatchController());
        injector.RegisterController(new CastleController());
        injector.RegisterController(new CastleTouchController());
        injector.RegisterController(new ShopController());
        injector.RegisterController(new SignController());
        injector.RegisterController(new ReconnectController());
        injector.RegisterController(new ChatController());
        injector.RegisterController(new GuideController());
        injector.RegisterController(new RuneController());
        injector.RegisterController(new PlatformSdkController());
        injector.RegisterController(new GuardController());
        injector.RegisterController(new GuardSceneController());
        injector.RegisterController(new SoundController());
        // SetController declares no other models, so its InjectOtherModels receives nothing it
        // uses.
        injector.RegisterController(new SetController());
        injector.RegisterController(new StoryController());
        injector.RegisterController(new ExitController());
        injector.RegisterController(new ChartsController());
        injector.RegisterController(new DemoSceneController());
        injector.RegisterController(new DemoController());

        // 礼服兑换
        injector.RegisterController(new GiftExchangeController());

        //对话界面
        injector.RegisterController(new TalkViewController());
    }
}
