/*
 * Exercises the framework pieces in this process, without the player: the event dispatcher, the
 * injector that hands models and the manager to controllers, and the SocketManager reading
 * hand-built frames from a loopback TcpListener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Interface.Base;
using Utils;
using Xunit;

public class FrameworkTests
{
    /// <summary>
    /// Records whatever the Injector hands it; the ids it exposes decide which models it is given.
    /// </summary>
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

    /// <summary>
    /// Keeps each command code and decoded message the SocketManager delivers, in the order they
    /// come.
    /// </summary>
    class ProbeHandler : ISocketHandler
    {
        public readonly List<KeyValuePair<int, object>> received = new List<KeyValuePair<int, object>>();
        public void handleSocketMsg(int cmdCode, object proto) { received.Add(new KeyValuePair<int, object>(cmdCode, proto)); }
    }

    [Fact]
    public void DispatcherCallsListenersWithDataUntilRemoved()
    {
        var dispatcher = new EventDispatcher();
        var got = new List<object>();
        Action<IEvent> listener = e => { got.Add(e.eventData); Assert.Same(dispatcher, e.target); };
        dispatcher.AddEventListener("a", listener);
        // The same delegate is added twice, yet the expected list holds a single 1, so a repeated
        // add must not call it twice.
        dispatcher.AddEventListener("a", listener);
        dispatcher.DispatchEvent(new CustomEvent("a", 1));
        // No listener is on "b", so its data never reaches the list.
        dispatcher.DispatchEvent(new CustomEvent("b", 2));
        dispatcher.RemoveEventListener("a", listener);
        dispatcher.DispatchEvent(new CustomEvent("a", 3));
        Assert.Equal(new object[] { 1 }, got);
    }

    [Fact]
    public void InjectorSharesOneModelPerIdAndHandsTheManagerOn()
    {
        var injector = new Injector();
        var first = new ProbeController { modelId = (int)EnumModel.Id.login, otherIds = new[] { (int)EnumModel.Id.mail, (int)EnumModel.Id.user } };
        // Its own model id is the mail id the first controller also asks for, so both must receive
        // the same MailModel instance.
        var second = new ProbeController { modelId = (int)EnumModel.Id.mail, otherIds = new int[0] };
        injector.RegisterController(first);
        injector.RegisterController(second);
        Assert.IsType<LoginModel>(first.model);
        Assert.IsType<MailModel>(first.others[0]);
        Assert.IsType<UserModel>(first.others[1]);
        Assert.Same(first.others[0], second.model);
        // An empty id list leaves the others unset rather than an empty list.
        Assert.Null(second.others);
        var manager = new Manager();
        injector.InjectManager(manager);
        Assert.Same(manager, first.manager);
        Assert.Same(manager, second.manager);
    }

    /// <summary>
    /// Header is a two-byte big-endian length, a compression flag byte, then the two-byte command;
    /// the length counts the flag, the command and the body, so a 5-byte body gives bytes 0, 8, 0,
    /// cmd high, cmd low.
    /// </summary>
    static byte[] Frame(int cmd, byte[] body, bool compress)
    {
        if (compress)
        {
            var z = new MemoryStream();
            // The MemoryStream is left open so that disposing the zlib stream flushes it and its
            // bytes can still be read.
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(body, 0, body.Length);
            body = z.ToArray();
        }
        int len = body.Length + 3;
        var frame = new List<byte> { (byte)(len >> 8), (byte)len, (byte)(compress ? 1 : 0), (byte)(cmd >> 8), (byte)cmd };
        frame.AddRange(body);
        return frame.ToArray();
    }

    [Fact]
    public void SocketManagerHandsEachFrameToTheHandlerOfItsIdUntilTheServerCloses()
    {
        // Port 0 lets the system choose a free port, read back from the local endpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var socketManager = new SocketManager();
        var handler = new ProbeHandler();
        // Only 16207 is registered; the 16208 frame, with an empty body, has no handler and must
        // not reach the probe.
        socketManager.RegisterListener(16207, handler);
        socketManager.Connect("127.0.0.1", port);
        using (var client = listener.AcceptTcpClient())
        {
            var body = new MemoryStream();
            ProtoBuf.Serializer.Serialize(body, new pb.sc_16207 { @return = 7 });
            var stream = client.GetStream();
            stream.Write(Frame(16207, body.ToArray(), false));
            stream.Write(Frame(16207, body.ToArray(), true));
            stream.Write(Frame(16208, new byte[0], false));
            // Update is what hands received frames to the handler on this thread, so the loop
            // polls it until two arrive or about two seconds pass.
            for (int i = 0; i < 200 && handler.received.Count < 2; i++)
            {
                Thread.Sleep(10);
                socketManager.Update(1, 0.01f);
            }
        }
        // the server closed the connection: the client sees it dropped
        for (int i = 0; i < 200 && socketManager.Connected(); i++) Thread.Sleep(10);
        listener.Stop();
        Assert.False(socketManager.Connected());
        // One plain and one compressed 16207 frame both decode to a return of 7.
        Assert.Equal(2, handler.received.Count);
        foreach (var pair in handler.received)
        {
            Assert.Equal(16207, pair.Key);
            Assert.Equal(7, ((pb.sc_16207)pair.Value).@return);
        }
    }
}
