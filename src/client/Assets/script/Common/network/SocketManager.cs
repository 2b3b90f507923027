/*
 * Keeps one TCP connection to a game server exchanging length-prefixed protobuf frames. A receive
 * loop on socket callback threads appends bytes to a StateObject, and handleReceive cuts out whole
 * frames, deserializes each into a pb.sc_<id> type and queues it under a lock. Update applies the
 * connect timeout, hands queued messages to the handler registered for their command id, sends
 * queued outgoing messages and shows connection errors, so handlers run only on the caller of
 * Update. Send only queues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using ProtoBuf;
using zlib;
using System.IO;
using System.Reflection;
using UnityEngine;
using Interface.Base;

namespace Utils
{
    /// <summary>
    /// State carried through one receive loop: Buffer takes each read of up to 256 bytes, MS
    /// accumulates bytes not yet cut into frames, and Manager routes them back to the owning
    /// SocketManager.
    /// </summary>
    public class StateObject
    {
        public Socket WorkSocket;
        public const int BufferSize = 256;
        public byte[] Buffer = new byte[BufferSize];
        public MemoryStream MS = new MemoryStream();
        public long ReadPos = 0;
        public long WritePos = 0;
        public SocketManager Manager;
    }

    /// <summary>
    /// socket manager
    /// </summary>
    public class SocketManager : ITick
    {
        private Socket mSocket = null;
        private bool isConnect = false;

        /// <summary>
        /// One handler per command id; RegisterListener keeps the first and only logs later ones.
        /// </summary>
        private IDictionary<int, ISocketHandler> callBacks = new Dictionary<int, ISocketHandler>();
        /// <summary>
        /// Filled on receive callback threads and drained by Update, so Enqueue and Dequeue both
        /// lock on it.
        /// </summary>
        private Queue<PackageIn> mHandleQueue = new Queue<PackageIn>();
        private Queue<PackageOut> sendQuene = new Queue<PackageOut>();
        private bool mIsActive = true;
        /// <summary>
        /// Set while a connect is in flight; blocks a second BeginConnect and makes Update count
        /// connectTime toward the timeout.
        /// </summary>
        private bool connecting = false;
        private float connectTime;

        /// <summary>
        /// Set off the main flow (2 for a failed connect, 1 for a timeout), then shown and cleared
        /// by Update.
        /// </summary>
        private int errorCode = 0;
        public delegate void ConnnectCallBack(bool isSuccess);
        private ConnnectCallBack connectCallBack;

        /// <summary>
        /// Closes any existing socket, creates a fresh IPv4 TCP socket and starts BeginConnect;
        /// callBack is invoked once, from ConnectCallback or from the timeout in Update.
        /// </summary>
        public void Connect(string ip, int port, ConnnectCallBack callBack = null)
        {
            if (this.mSocket != null)
            {
                Close();
            }

            mSocket = new Socket(AddressFamily.InterNetwork,
               SocketType.Stream, ProtocolType.Tcp);

            this.connectCallBack = callBack;
            this.IsActive = true;
            if (this.mSocket != null && this.mSocket.Connected == false && !connecting)
            {
                try
                {
                    connecting = true;
                    this.connectTime = 0;
                    this.mSocket.BeginConnect(ip, port, new AsyncCallback(ConnectCallback), mSocket);
                }
                catch (Exception e)
                {
                    DebugUtil.Log("socket connect exception " + e + " Connected " + this.mSocket.Connected);
                }
            }
            else
            {
                if (connecting)
                {
                    GameUITools.ShowMsg("连接中，请稍候");
                }
                DebugUtil.Log("Warning Socket Connect Exception !");
            }
        }

        /// <summary>
        /// When false, Update still runs the connect timeout and error messages but neither
        /// dispatches nor sends; each change is logged.
        /// </summary>
        public bool IsActive
        {
            get { return mIsActive; }
            set
            {
                this.mIsActive = value;
                DebugUtil.Log("socketActive:" + value);
            }
        }

        /// <summary>
        /// isConnect is set before EndConnect and reset if it throws, and Receive starts only on
        /// success; finally clears connecting and calls the stored callback once, nulling it so the
        /// timeout path cannot call it again.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                isConnect = true;
                Socket client = (Socket)ar.AsyncState;

                client.EndConnect(ar);

                Receive();
            }
            catch (Exception)
            {
                isConnect = false;
                this.errorCode = 2;
            }
            finally
            {
                this.connecting = false;
                if (this.connectCallBack != null)
                {
                    this.connectCallBack(isConnect);
                    this.connectCallBack = null;
                }
            }
        }

        public void DisConnect() { }

        /// <summary>
        /// clsoe socket connection
        /// </summary>
        public void Close()
        {
            if(this.mSocket != null)
            {
                try
                {
                    this.mSocket.Close();
                }
                catch (Exception)
                {
                    DebugUtil.Log("Close socket error");
                }
                mSocket = null;
            }
            // Resetting isConnect here is why the timeout path in Update, which calls Close first,
            // reports false to the connect callback.
            this.isConnect = false;
        }

        /// <summary>
        /// register cmd handle.
        /// </summary>
        /// <param name="cmdCode">cmd</param>
        /// <param name="handler">handler</param>
        public void RegisterListener(int cmdCode, Interface.Base.ISocketHandler handler)
        {
            if (!this.callBacks.ContainsKey(cmdCode))
            {
                this.callBacks[cmdCode] = handler;
            }
            else
            {
                DebugUtil.Log("Warning " + cmdCode + " Already Registed !");
            }
        }

        /// <summary>
        /// unregister cmd. cann't listen after unregister
        /// </summary>
        /// <param name="cmdCode">cmd</param>
        public void UnRegisterListener(int cmdCode)
        {
            if (this.callBacks.ContainsKey(cmdCode))
            {
                this.callBacks.Remove(cmdCode);
            }
        }


        /// <summary>
        /// recevie data from server.
        /// </summary>
        private void Receive()
        {
            // Starts the receive loop with a fresh StateObject; does nothing when not connected.
            if(Connected())
            {
                try
                {
                    StateObject state = new StateObject();
                    state.WorkSocket = this.mSocket;
                    state.Manager = this;

                    this.mSocket.BeginReceive(state.Buffer, 0, StateObject.BufferSize,
                SocketFlags.None, new AsyncCallback(ReceiveCallback), state);
                }
                catch(Exception e)
                {
                    DebugUtil.Log(e.ToString());
                }
                
            }
        }

        /// <summary>
        /// receive callback.
        /// </summary>
        /// <param name="ar">result</param>
        private static void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                // get cache data.
                StateObject state = (StateObject)ar.AsyncState;
                Socket t_socket = state.WorkSocket;

                // end receive
                int bytesRead = t_socket.EndReceive(ar);
                // A positive count appends to MS, parses complete frames, then reissues
                // BeginReceive with the same state so partial frames carry over; zero bytes means
                // the peer closed, so Close runs. An exception ends the loop after logging.
                if (bytesRead > 0)
                {
                    state.MS.Write(state.Buffer, 0, bytesRead);
                    state.Manager.handleReceive(state);
                    t_socket.BeginReceive(state.Buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
                }
                else
                {
                    // the server closed the connection.
                    state.Manager.Close();
                }
            }
            catch (Exception e)
            {
                DebugUtil.Log(e.ToString());
            }
        }

        /// <summary>
        /// Copies in 2000-byte chunks until Read returns 0, then flushes.
        /// </summary>
        private void CopyStream(Stream input, Stream output)
        {
            Byte[] buffer = new Byte[2000];
            int len;
            while ((len = input.Read(buffer, 0, 2000)) > 0)
            {
                output.Write(buffer, 0, len);
            }
            output.Flush();
        }

        // default type : zlib
        public Stream DecompressStream(Stream SourceStream)
        {
            try
            {
                // Writing the compressed bytes through ZOutputStream into memStream yields the
                // decompressed data, and finish flushes the rest; on failure null is returned, so
                // the caller's Position assignment throws into its catch and that frame is
                // dropped.
                MemoryStream memStream = new MemoryStream();
                ZOutputStream outZStream = new ZOutputStream(memStream);
                CopyStream(SourceStream, outZStream);
                outZStream.finish();
                return memStream;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// handle game logic from receive data
        /// </summary>
        /// <param name="state"></param>
        private void handleReceive(StateObject state)
        {
            MemoryStream memStream;
            long total = state.MS.Length;

            byte[] sizeBytes = new byte[sizeof(ushort)];
            byte[] cmdBytes = new byte[sizeof(ushort)];

            byte[] totalTmp;
            byte[] partTmp;
            long pos = state.MS.Position;
            // Frame: 2-byte length, 1-byte compression flag, 2-byte command id, body; the length
            // counts flag, id and body but not itself, so a 10-byte body gives length 13 and a
            // 15-byte frame. Five bytes is the header, and each pass reads from Position 0 because
            // consumed bytes are moved out below.
            while (total >= 5)
            {
                memStream = state.MS;
                memStream.Position = 0;
                memStream.Read(sizeBytes, 0, sizeBytes.Length);
                int len = memStream.ReadByte();
                memStream.Read(cmdBytes, 0, cmdBytes.Length);
                ushort packlen = (ushort)TypeConvert.getShort(sizeBytes, true);
                ushort pkgId = (ushort)TypeConvert.getShort(cmdBytes, true);

                // With length 13 at least 15 buffered bytes are needed; otherwise the loop stops
                // and the bytes wait for the next read.
                if (total >= packlen + 2)
                {
                    // Body size is length minus the 3 bytes of flag and id.
                    totalTmp = new byte[packlen - 3];
                    memStream.Read(totalTmp, 0, packlen - 3);
                    using (MemoryStream bodymem = new MemoryStream(totalTmp))
                    {
                        Stream partStream;
                        // Flag 1 means a zlib-compressed body; any other value is read as is.
                        if (len == 1)
                        {
                            partStream = DecompressStream(bodymem);
                        }
                        else
                        {
                            partStream = bodymem;
                        }
                        try
                        {
                            partStream.Position = 0;
                            // The command id picks the generated type, e.g. id 1001 resolves
                            // pb.sc_1001; an unknown id is logged and its bytes are still
                            // consumed.
                            string classname = "pb.sc_" + pkgId;
                            Type t = Assembly.GetCallingAssembly().GetType(classname);
                            if (t != null)
                            {
                                // Deserialize<T> is built by reflection because the type is known
                                // only at run time.
                                MethodInfo method = typeof(ProtoBuf.Serializer).GetMethod("Deserialize", new Type[] { typeof(Stream) });
                                MethodInfo generic = method.MakeGenericMethod(new Type[] { t });
                                object retObj = generic.Invoke(null, new object[] { partStream });
                                if (!NetworkMessageFilter.isFilter(pkgId))
                                {
                                    DebugUtil.Log("receive pkg " + retObj.ToString());
                                }
                                PackageIn input = new PackageIn();
                                input.cmd = pkgId;
                                input.data = retObj;
                                // Locked because this runs on a socket callback thread while
                                // Update dequeues.
                                lock (this.mHandleQueue) { this.mHandleQueue.Enqueue(input); }
                            }
                            else
                            {
                                DebugUtil.Log(classname + " can't find !");
                            }
                            bodymem.Close();
                            partStream.Close();
                        }
                        catch (Exception e)
                        {
                            DebugUtil.Log(e.ToString());
                        }
                    }
                    // Bytes after this frame move into a fresh stream so the next pass and the
                    // next read start at a frame boundary.
                    total -= 2 + packlen;

                    if (total > 0)
                    {
                        int remainCount = Convert.ToInt32(total);
                        partTmp = new byte[remainCount];
                        memStream.Read(partTmp, 0, remainCount);
                        state.MS = new MemoryStream();
                        state.MS.Write(partTmp, 0, remainCount);
                        pos = remainCount;
                    }
                    else
                    {
                        state.MS = new MemoryStream();
                        pos = 0;
                    }
                }
                else
                {
                    break;
                }
            }
            // Leaves Position after the kept bytes so the next Write in ReceiveCallback appends;
            // when no frame was cut, pos is the original position.
            state.MS.Position = pos;
        }

        /// <summary>
        /// Each call advances the connect timeout, then does one unit of work: dispatch one
        /// received message or, only when none waits and the socket is connected, send one queued
        /// message; a timeout skips both for that call. Error codes are shown and cleared at the
        /// end.
        /// </summary>
        public void Update(int count, float deltaTime)
        {
            bool timeout = false;
            if (this.connecting)
            {
                 this.connectTime += deltaTime;
                // After more than 4 units of summed deltaTime the attempt is dropped: Close resets
                // isConnect, the callback gets false and errorCode becomes 1.
                if (this.connectTime > 4)
                {
                    this.connecting = false;
                    Close();
                    if (this.connectCallBack != null)
                    {
                        this.connectCallBack(isConnect);
                        this.connectCallBack = null;
                    }
                    this.errorCode = 1;
                    timeout = true;
                }
            }
            if (!timeout && mIsActive && mHandleQueue.Count > 0)
            {
                PackageIn input;
                lock (this.mHandleQueue) { input = mHandleQueue.Dequeue(); }
                int cmd = input.cmd;
                object data = input.data;
                if (callBacks.ContainsKey(cmd))
                {
                    try
                    {
                        // A handler exception is logged and that message dropped; later messages
                        // still flow.
                        callBacks[cmd].handleSocketMsg(cmd, data);
                    }
                    catch (Exception e)
                    {
                        DebugUtil.LogError(cmd + " Socket Handle : "+ e);
                    }
                }
            }
            else if (!timeout && mIsActive && Connected())
            {
                if (sendQuene.Count > 0)
                {
                    PackageOut output = sendQuene.Dequeue();
                    short cmd = output.cmd;
                    object obj = output.data;
                    MemoryStream partStream = new MemoryStream();
                    try
                    {
                        // Outgoing frames mirror incoming ones: length is body plus 3, flag byte 0
                        // (uncompressed), then command id and body.
                        Serializer.Serialize<object>(partStream, @obj);
                        byte[] content = partStream.ToArray();
                        short datalen = (short)(content.Length + 3);
                        byte[] lenByteArray = TypeConvert.getBytes(datalen, true);

                        byte[] cmdByteArray = TypeConvert.getBytes(cmd, true);
                        byte agen = 0;
                        if (!NetworkMessageFilter.isFilter(cmd))
                        {
                            DebugUtil.Log("Sent pb" + cmd + " to server.");
                        }
                        // The message also goes to PacketSenderManager.PushMsg before its bytes
                        // are sent.
                        Battle.Singleton<PacketSenderManager>.inst.PushMsg(obj,cmd);

                        MemoryStream s = new MemoryStream();
                        try
                        {
                            s.Write(lenByteArray, 0, lenByteArray.Length);
                            s.WriteByte(agen);
                            s.Write(cmdByteArray, 0, cmdByteArray.Length);
                            s.Write(content, 0, content.Length);
                            byte[] sendBytes = s.ToArray();

                            try
                            {
                                // Send failures are only logged; the message is already off the
                                // queue and is not retried.
                                this.mSocket.BeginSend(sendBytes, 0, sendBytes.Length, SocketFlags.None, new AsyncCallback(SendCallback), this.mSocket);
                            }
                            catch (Exception e)
                            {
                                DebugUtil.LogWarning(e.Message + "\n" + e.StackTrace);
                            }
                            s.Close();
                        }
                        finally
                        {
                            if (s != null)
                                s.Dispose();
                        }
                    }
                    finally
                    {
                        if (partStream != null)
                            partStream.Dispose();
                    }
                }
            }
            // Code 2 shows the failed-connect message and code 1 the timeout message.
            if (this.errorCode != 0)
            {
                if (this.errorCode == 2)
                {
                    GameUITools.ShowMsg("连接错误，请重试");
                }
                else if (this.errorCode == 1)
                {
                    GameUITools.ShowMsg("连接超时，请重试");
                }
                this.errorCode = 0;
            }

        }

        /// <summary>
        /// Update sends at most one queued message per call, only while connected and active.
        /// </summary>
        public void Send(short cmdCode, object proto)
        {
            PackageOut output = new PackageOut();
            output.cmd = cmdCode;
            output.data = proto;
            this.sendQuene.Enqueue(output);
        }

        /// <summary>
        /// Completes the send and logs any error; the sent count is not checked.
        /// </summary>
        private static void SendCallback(IAsyncResult ar)
        {
            try
            {
                Socket client = (Socket)ar.AsyncState;
                int bytesSent = client.EndSend(ar);
            }
            catch (Exception e)
            {
                DebugUtil.Log(e.ToString());
            }
        }

        public bool Connected()
        {
            return mSocket != null && mSocket.Connected;
        }
    }

    /// <summary>
    /// A received message: the frame's command id and its deserialized protobuf object.
    /// </summary>
    public class PackageIn
    {
        public int cmd;
        public object data;
    }

    /// <summary>
    /// An outgoing message: cmd is written as the 2-byte id and data is serialized with protobuf.
    /// </summary>
    public class PackageOut
    {
        public short cmd;
        public object data;
    }
}
