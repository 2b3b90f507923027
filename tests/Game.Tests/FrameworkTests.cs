using System;
using System.Collections.Generic;
using Interface.Base;
using Xunit;

public class FrameworkTests
{
    class ProbeManager : IManager { }

    class ProbeController : IController
    {
        public int modelId;
        public int[] otherIds;
        public IModel model;
        public List<IModel> others;
        public IManager manager;

        public int ModelId { get { return modelId; } }
        public int[] OtherModelId { get { return otherIds; } }
        public void InjectModel(IModel modelI) { model = modelI; }
        public void InjectOtherModels(List<IModel> modelsI) { others = modelsI; }
        public void InjectManager(IManager managerI) { manager = managerI; }
        public void Dispose() { }
    }

    [Fact]
    public void DispatcherCallsListenersWithDataUntilRemoved()
    {
        var dispatcher = new EventDispatcher();
        var got = new List<object>();
        Action<IEvent> listener = e => { got.Add(e.eventData); Assert.Same(dispatcher, e.target); };
        dispatcher.AddEventListener("a", listener);
        dispatcher.AddEventListener("a", listener);
        dispatcher.DispatchEvent(new CustomEvent("a", 1));
        dispatcher.DispatchEvent(new CustomEvent("b", 2));
        dispatcher.RemoveEventListener("a", listener);
        dispatcher.DispatchEvent(new CustomEvent("a", 3));
        Assert.Equal(new object[] { 1 }, got);
    }

    [Fact]
    public void InjectorSharesOneModelPerIdAndHandsTheManagerOn()
    {
        var injector = new Injector();
        var first = new ProbeController { modelId = (int)EnumModel.Id.main, otherIds = new[] { (int)EnumModel.Id.chest, (int)EnumModel.Id.mainview } };
        var second = new ProbeController { modelId = (int)EnumModel.Id.chest, otherIds = new int[0] };
        injector.RegisterController(first);
        injector.RegisterController(second);
        Assert.IsType<MainModel>(first.model);
        Assert.IsType<ChestModel>(first.others[0]);
        Assert.IsType<MainViewModel>(first.others[1]);
        Assert.Same(first.others[0], second.model);
        Assert.Null(second.others);
        IManager manager = new ProbeManager();
        injector.InjectManager(manager);
        Assert.Same(manager, first.manager);
        Assert.Same(manager, second.manager);
    }
}
