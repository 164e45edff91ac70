// Replacement of SocketLibrary, the UDP client of the direct file send: only the members the app calls. It speaks UDP on 127.0.0.1 to the server replacement (stubs/server/FileSendApi.cs), which is the rendezvous (sign-in, finding a user's address) and the relay when hole punching fails.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SocketLibrary
{
    /// <summary>Ready, then Logining (Start sent the sign-in), Logined (the server answered), Punching, WaitingSend (a peer answered the punch), TransferringData.</summary>
    public enum ClientState
    {
        Ready,
        Logining,
        Logined,
        Punching,
        WaitingSend,
        TransferringData
    }

    /// <summary>A signed-in user's UDP address, as the server saw it.</summary>
    public class User
    {
        public string UserId;
        public string Address;
        public int Port;
    }

    /// <summary>
    /// Packets: a kind byte, then strings (BinaryWriter, UTF-8). To the server: 1 sign-in (userId; it
    /// answers 2), 3 find (userId; it answers 4 with userId, address, port: "" when unknown), 8 sign-out.
    /// Between peers: 5 punch (userId), answered by 6. 7 data (toId, fromId, bytes) goes to a peer, or to
    /// the server, which passes it unchanged to toId's address.
    /// </summary>
    public class Client
    {
        public const byte SignIn = 1, SignedIn = 2, Find = 3, Found = 4, Punch = 5, PunchAck = 6, Data = 7, SignOut = 8;

        private readonly BlockingCollection<(IPEndPoint From, string FromId, byte[] Payload)> received = new BlockingCollection<(IPEndPoint, string, byte[])>();
        private readonly object findLock = new object();
        private UdpClient udp;
        private string userId;
        private ClientState state;
        private User found;
        private string finding;

        /// <summary>The server replacement's rendezvous (the app sets it: the HTTP API's host and port number, over UDP).</summary>
        public static IPEndPoint ServerPoint = new IPEndPoint(IPAddress.Loopback, 8092);

        public Client()
        {
            HostPoint = ServerPoint;
        }

        public Action<string> OnWriteMessage;

        /// <summary>The server: where a relayed transfer sends its data.</summary>
        public IPEndPoint HostPoint { get; }

        /// <summary>Bytes of the current file sent (or received) and acknowledged; the transfer sets it.</summary>
        public long FileOffset { get; set; }

        /// <summary>The peer that answered the punch.</summary>
        public IPEndPoint PeerPoint { get; private set; }

        /// <summary>
        /// The state only moves forward through this setter: a caller's Logining after Start does not undo
        /// the Logined that the server's fast answer already set.
        /// </summary>
        public ClientState clientState
        {
            get { return state; }
            set
            {
                lock (received)
                {
                    state = value > state ? value : state;
                }
            }
        }

        public void Login(string userId, string password)
        {
            this.userId = userId;
        }

        /// <summary>Opens the UDP socket on 127.0.0.1 and signs in to the server.</summary>
        public void Start()
        {
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            clientState = ClientState.Logining;
            new Thread(ReceiveLoop) { IsBackground = true, Name = "udp " + userId }.Start();
            SendPacket(HostPoint, SignIn, userId);
            Write("udp: sign-in as " + userId + " from " + udp.Client.LocalEndPoint);
        }

        /// <summary>Asks the server for a signed-in user's address; null when the user is not signed in (or no answer in 2 s).</summary>
        public User FindUser(string id)
        {
            lock (findLock)
            {
                lock (received)
                {
                    found = null;
                    finding = id;
                }
                SendPacket(HostPoint, Find, id);
                DateTime end = DateTime.UtcNow.AddSeconds(2);
                lock (received)
                {
                    while (found == null && DateTime.UtcNow < end)
                    {
                        Monitor.Wait(received, 100);
                    }
                    return found != null && found.Address.Length > 0 ? found : null;
                }
            }
        }

        /// <summary>Punches toward user every 300 ms for 8 s; its answer sets WaitingSend. A null user is never answered.</summary>
        public void HolePunching(User user)
        {
            clientState = ClientState.Punching;
            if (user == null)
            {
                return;
            }
            var to = new IPEndPoint(IPAddress.Parse(user.Address), user.Port);
            new Thread(() =>
            {
                for (int i = 0; i < 26 && state == ClientState.Punching && udp != null; i++)
                {
                    SendPacket(to, Punch, userId);
                    Thread.Sleep(300);
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Sends payload to toId through remote (the peer itself, or HostPoint to relay).</summary>
        public void Send(IPEndPoint remote, string toId, byte[] payload)
        {
            SendPacket(remote, Data, toId, userId, payload);
        }

        /// <summary>The next data that came (from where, from whom, what), or null after timeout ms or once closed.</summary>
        public (IPEndPoint From, string FromId, byte[] Payload)? Receive(int timeout)
        {
            try
            {
                return received.TryTake(out var item, timeout) ? item : ((IPEndPoint, string, byte[])?)null;
            }
            catch (ObjectDisposedException)
            {
                return null;
            }
        }

        public bool IsClosed => udp == null;

        /// <summary>Signs out and closes the socket; the client is done.</summary>
        public void SendCloseUdp()
        {
            UdpClient old = udp;
            if (old == null)
            {
                return;
            }
            SendPacket(HostPoint, SignOut, userId ?? "");
            udp = null;
            old.Close();
            received.CompleteAdding();
            Write("udp: closed " + userId);
        }

        private void ReceiveLoop()
        {
            UdpClient socket = udp;
            while (true)
            {
                IPEndPoint from = null;
                byte[] packet;
                try
                {
                    packet = socket.Receive(ref from);
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                    if (udp != socket)
                    {
                        return; // closed
                    }
                    continue; // an earlier packet was refused (ICMP), keep listening
                }
                try
                {
                    OnPacket(from, packet);
                }
                catch (Exception e) when (e is IOException || e is InvalidOperationException)
                {
                    Write("udp: bad packet from " + from + ": " + e.Message);
                }
            }
        }

        private void OnPacket(IPEndPoint from, byte[] packet)
        {
            if (packet.Length == 0)
            {
                return;
            }
            var reader = new BinaryReader(new MemoryStream(packet, 1, packet.Length - 1), Encoding.UTF8);
            switch (packet[0])
            {
                case SignedIn:
                    clientState = ClientState.Logined;
                    break;
                case Found:
                    var user = new User { UserId = reader.ReadString(), Address = reader.ReadString(), Port = reader.ReadInt32() };
                    lock (received)
                    {
                        if (user.UserId == finding)
                        {
                            found = user;
                            Monitor.PulseAll(received);
                        }
                    }
                    break;
                case Punch:
                    SendPacket(from, PunchAck, userId);
                    break;
                case PunchAck:
                    lock (received)
                    {
                        if (state == ClientState.Punching)
                        {
                            PeerPoint = from;
                            state = ClientState.WaitingSend;
                        }
                    }
                    break;
                case Data:
                    reader.ReadString();
                    string fromId = reader.ReadString();
                    byte[] payload = reader.ReadBytes(packet.Length);
                    if (!received.IsAddingCompleted)
                    {
                        received.Add((from, fromId, payload));
                    }
                    break;
            }
        }

        private void SendPacket(IPEndPoint to, byte kind, params object[] fields)
        {
            var buffer = new MemoryStream();
            var writer = new BinaryWriter(buffer, Encoding.UTF8);
            writer.Write(kind);
            foreach (object field in fields)
            {
                if (field is byte[] bytes)
                {
                    writer.Write(bytes);
                }
                else
                {
                    writer.Write((string)field ?? "");
                }
            }
            writer.Flush();
            try
            {
                udp?.Send(buffer.GetBuffer(), (int)buffer.Length, to);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                Write("udp: send to " + to + " failed: " + e.Message);
            }
        }

        private void Write(string text)
        {
            OnWriteMessage?.Invoke(text);
        }
    }
}
