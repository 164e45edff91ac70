using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using PBMessage;

namespace WinFrmTalk.socket
{
    /// <summary>
    /// 长连接: the connection of one user (resource "pc") to the chat socket. Start connects,
    /// authenticates with the access token and reads on its own thread; it pings every 30 s and, until
    /// Stop, connects again after a drop, waiting 1 s, 2 s, 4 s ... up to 30 s between tries. A refused
    /// sign-in or a login conflict (the same user signed in again elsewhere) ends it. Events are raised
    /// on the reading thread.
    /// </summary>
    public class SocketCore
    {
        private const int PING_INTERVAL = 30000;
        private const int MAX_DELAY = 30000;

        private readonly object writeLock = new object();
        private readonly AutoResetEvent wake = new AutoResetEvent(false);
        /// <summary>Joined room relays (jid), joined again after a reconnect.</summary>
        private readonly HashSet<string> rooms = new HashSet<string>();
        private TcpClient client;
        private Stream stream;
        private Timer pingTimer;
        /// <summary>Changed by Start and Stop; a reading thread of an older value ends.</summary>
        private int generation;
        private string host, userId, token;
        private int port;

        public SocketConnectionState State { get; private set; } = SocketConnectionState.Disconnected;

        /// <summary>userId/pc</summary>
        public string Jid => userId + "/pc";

        public event Action<SocketConnectionState> StateChanged;
        public event Action<ChatMessage> MessageReceived;
        /// <summary>The server's receipt of a sent chat message (status 1).</summary>
        public event Action<MessageReceiptStatusProBuf> ReceiptReceived;

        public void Start(string host, int port, string userId, string token)
        {
            Stop();
            this.host = host;
            this.port = port;
            this.userId = userId;
            this.token = token;
            int gen = generation;
            new Thread(() => Run(gen)) { IsBackground = true, Name = "chat socket" }.Start();
            pingTimer = new Timer(_ => Ping(), null, PING_INTERVAL, PING_INTERVAL);
        }

        public void Stop()
        {
            Interlocked.Increment(ref generation);
            pingTimer?.Dispose();
            pingTimer = null;
            lock (writeLock)
            {
                client?.Close();
                client = null;
                stream = null;
            }
            lock (rooms)
            {
                rooms.Clear();
            }
            wake.Set();
            SetState(generation, SocketConnectionState.Disconnected);
        }

        private void Run(int gen)
        {
            int delay = 1000;
            while (gen == generation)
            {
                var tcp = new TcpClient();
                bool retry = true;
                try
                {
                    SetState(gen, SocketConnectionState.Connecting);
                    tcp.Connect(host, port);
                    tcp.NoDelay = true;
                    lock (writeLock)
                    {
                        if (gen != generation)
                        {
                            return;
                        }
                        client = tcp;
                        stream = tcp.GetStream();
                    }
                    SetState(gen, SocketConnectionState.Connected);
                    SetState(gen, SocketConnectionState.Authenticating);
                    Send(SocketFrame.Auth, new AuthMessage { messageHead = Head("server"), token = token, deviceId = "pc" });
                    while (retry && gen == generation)
                    {
                        object message = SocketFrame.Read(tcp.GetStream(), out byte command);
                        retry = OnFrame(gen, command, message, ref delay);
                    }
                }
                catch (Exception e)
                {
                    LogUtils.LogSerial("socket " + host + ":" + port + ": " + e.Message);
                }
                finally
                {
                    lock (writeLock)
                    {
                        if (client == tcp)
                        {
                            client = null;
                            stream = null;
                        }
                    }
                    tcp.Close();
                }
                if (!retry)
                {
                    if (State != SocketConnectionState.LoginConflict)
                    {
                        SetState(gen, SocketConnectionState.Disconnected);
                    }
                    return;
                }
                SetState(gen, SocketConnectionState.Disconnected);
                wake.WaitOne(delay);
                delay = Math.Min(delay * 2, MAX_DELAY);
            }
        }

        /// <summary>Handles one frame; false when the connection must end for good.</summary>
        private bool OnFrame(int gen, byte command, object message, ref int delay)
        {
            if (gen != generation)
            {
                return false;
            }
            try
            {
                switch (message)
                {
                    case AuthRespMessageProBuf resp when resp.status == 1:
                        delay = 1000;
                        SetState(gen, SocketConnectionState.Authenticated);
                        List<string> joined;
                        lock (rooms)
                        {
                            joined = new List<string>(rooms);
                        }
                        joined.ForEach(jid => Send(SocketFrame.JoinGroup, new JoinGroupMessageProBuf { messageHead = Head(jid), jid = jid }));
                        return true;
                    case AuthRespMessageProBuf resp:
                        LogUtils.Log("socket sign-in refused: " + resp.arg);
                        return false;
                    case CommonErrorProBuf error when error.code == 1030102:
                        SetState(gen, SocketConnectionState.LoginConflict);
                        return false;
                    case CommonErrorProBuf error:
                        LogUtils.Log("socket error " + error.code + ": " + error.arg);
                        return true;
                    case ChatMessage chat:
                        MessageReceived?.Invoke(chat);
                        return true;
                    case MessageReceiptStatusProBuf receipt when command == SocketFrame.Receipt:
                        ReceiptReceived?.Invoke(receipt);
                        return true;
                }
            }
            catch (Exception e)
            {
                // a failing handler must not end the connection
                LogUtils.Error("socket frame " + command + ": " + e);
            }
            return true;
        }

        private void SetState(int gen, SocketConnectionState state)
        {
            if (gen != generation || State == state)
            {
                return;
            }
            State = state;
            StateChanged?.Invoke(state);
        }

        private MessageHead Head(string to)
        {
            return new MessageHead { from = Jid, to = to, messageId = Guid.NewGuid().ToString("N") };
        }

        /// <summary>Writes one frame; false when there is no connection or the write failed (the connection is then closed and made again).</summary>
        public bool Send(byte command, object message)
        {
            byte[] frame = SocketFrame.Encode(command, message);
            lock (writeLock)
            {
                if (stream == null)
                {
                    return false;
                }
                try
                {
                    stream.Write(frame, 0, frame.Length);
                    return true;
                }
                catch (Exception e)
                {
                    LogUtils.LogSerial("socket write: " + e.Message);
                    client?.Close();
                    return false;
                }
            }
        }

        /// <summary>Sends a chat message when signed in; the server answers with a receipt.</summary>
        public bool SendChat(ChatMessage message)
        {
            return State == SocketConnectionState.Authenticated && Send(SocketFrame.Chat, message);
        }

        public void Ping()
        {
            if (State == SocketConnectionState.Authenticated)
            {
                Send(SocketFrame.Ping, new PingMessageProBuf { messageHead = Head("server") });
            }
        }

        /// <summary>
        /// Makes a room's relay (a new random jid when none is given) and joins it; name and desc are
        /// registered with the server over HTTP by the caller. Returns the jid.
        /// </summary>
        public string CreateGroup(string name, string desc, string jid)
        {
            jid = UIUtils.IsNull(jid) ? Guid.NewGuid().ToString("N") : jid;
            JoinRoom(jid, 0);
            return jid;
        }

        /// <summary>Joins a room's relay (a group or a meeting); seconds: how far back the room's history is wanted.</summary>
        public void JoinRoom(string jid, long seconds)
        {
            lock (rooms)
            {
                rooms.Add(jid);
            }
            Send(SocketFrame.JoinGroup, new JoinGroupMessageProBuf { messageHead = Head(jid), jid = jid, seconds = seconds });
        }

        public void ExitRoom(string jid)
        {
            lock (rooms)
            {
                rooms.Remove(jid);
            }
            Send(SocketFrame.ExitGroup, new ExitGroupMessageProBuf { messageHead = Head(jid), jid = jid });
        }
    }
}
