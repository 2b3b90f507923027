// Plain stand-in for the game's server: listens on 127.0.0.1, reads the frames SocketManager writes
// ([length 2 bytes big-endian = body + 3][compress flag][cmd 2 bytes big-endian][protobuf body]) and answers each cs_N with the
// sc_ messages that a scenario file lists for N, built by name from the game assembly's pb types; it can push messages on connect.
// Scenario (JSON): { "port": 9100, "onConnect": [ { "id": 10002, "msg": { … } } ], "replies": { "10001": [ { "id": 10001, "msg": { "result": 1 } } ] },
//   "closeAfter": [ 10004 ], "refuseAfterClose": true }  — closeAfter: the connection is closed after answering those cs_N;
//   refuseAfterClose: after such a close the server stops listening (every later connect is refused);
//   "later": { "10012": [ … ] } — the replies to the second and each further cs_N of a connection (else the same as the first).
// No game rules: each request gets just the replies listed for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Threading;

public static class Program
{
    static readonly JsonSerializerOptions Options = new JsonSerializerOptions
    {
        PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
    };

    static int Main(string[] args)
    {
        if (args.Length < 1) { Console.Error.WriteLine("usage: GameServer SCENARIO.json [PORT]"); return 2; }
        JsonObject scenario = JsonNode.Parse(File.ReadAllText(args[0])).AsObject();
        Listen(scenario, args.Length > 1 ? int.Parse(args[1]) : (int?)scenario["port"] ?? 9100);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    // Starts answering on 127.0.0.1:port (0 = any free port) in the background; stop it with the listener.
    public static TcpListener Listen(JsonObject scenario, int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.Error.WriteLine("GameServer listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client, scenario, listener)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Serve(TcpClient client, JsonObject scenario, TcpListener listener)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            try
            {
                Send(stream, scenario["onConnect"] as JsonArray);
                var seen = new HashSet<int>();
                var header = new byte[5];
                while (ReadFully(stream, header, 5))
                {
                    int length = (header[0] << 8) | header[1];
                    int cmd = (header[3] << 8) | header[4];
                    var body = new byte[length - 3];
                    if (!ReadFully(stream, body, body.Length)) break;
                    Console.Error.WriteLine("received cs_" + cmd + " (" + body.Length + " bytes)");
                    Send(stream, (!seen.Add(cmd) ? scenario["later"]?[cmd.ToString()] : null) as JsonArray ?? scenario["replies"]?[cmd.ToString()] as JsonArray);
                    if ((scenario["closeAfter"] as JsonArray)?.Any(n => (int)n == cmd) == true)
                    {
                        Console.Error.WriteLine("closing after cs_" + cmd);
                        if ((bool?)scenario["refuseAfterClose"] == true) listener.Stop();
                        break;
                    }
                }
            }
            catch (IOException) { }
        }
    }

    static void Send(NetworkStream stream, JsonArray messages)
    {
        if (messages == null) return;
        foreach (JsonNode item in messages)
        {
            int id = (int)item["id"];
            Type type = typeof(Driver).Assembly.GetType("pb.sc_" + id);
            if (type == null) { Console.Error.WriteLine("no message pb.sc_" + id + ": skipped"); continue; }
            object msg = (item["msg"] ?? new JsonObject()).Deserialize(type, Options);
            var body = new MemoryStream();
            ProtoBuf.Serializer.NonGeneric.Serialize(body, msg);
            int length = (int)body.Length + 3;
            var frame = new MemoryStream();
            frame.Write(new byte[] { (byte)(length >> 8), (byte)length, 0, (byte)(id >> 8), (byte)id });
            body.WriteTo(frame);
            frame.WriteTo(stream);
            Console.Error.WriteLine("sent sc_" + id);
        }
    }

    static bool ReadFully(Stream stream, byte[] buffer, int count)
    {
        int read = 0;
        while (read < count)
        {
            int n = stream.Read(buffer, read, count - read);
            if (n <= 0) return false;
            read += n;
        }
        return true;
    }
}
