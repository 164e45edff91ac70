// Replacement of the chat service's server: the chat socket on 127.0.0.1. Frame: 4-byte big-endian length N, then N bytes = 1 command byte + the PBMessage message written with PBMessageSerializer. It authenticates (1 -> 2), answers pings (3), stamps, stores and relays chat messages (10) with a receipt to the sender (11), keeps them for users with no connection until their next sign-in, and joins connections to a room's relay (20/21); errors go out as 30.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PBMessage;

namespace ImServer
{
    public class ChatSocket
    {
        public const byte Auth = 1, AuthResp = 2, Ping = 3, Chat = 10, Receipt = 11, ClientReceipt = 12, JoinGroup = 20, ExitGroup = 21, Error = 30;

        private static readonly PBMessageSerializer Serializer = new PBMessageSerializer();

        private readonly Server server;
        private TcpListener listener;
        // Guards both maps (the signed-in connections of each user, the connections joined to a room's
        // relay): the store's lock, so that sign-in, relay and offline queue change together.
        private readonly object sync;
        private readonly Dictionary<string, List<Connection>> online = new Dictionary<string, List<Connection>>();
        private readonly Dictionary<string, HashSet<Connection>> joined = new Dictionary<string, HashSet<Connection>>();

        private ChatSocket(Server server)
        {
            this.server = server;
            sync = server.Store.Sync;
        }

        public static ChatSocket Start(Server server, int port)
        {
            var socket = new ChatSocket(server) { listener = new TcpListener(IPAddress.Loopback, port) };
            socket.listener.Start();
            new Thread(socket.Accept) { IsBackground = true, Name = "socket" }.Start();
            return socket;
        }

        public void Stop()
        {
            listener.Stop();
            ConnectionsOf(null).ForEach(c => c.Close());
        }

        /// <summary>The user has a signed-in connection now.</summary>
        public bool IsOnline(string userId) => ConnectionsOf(userId).Count > 0;

        /// <summary>Sends a chat message to every connection of the user (none when offline); returns how many got it.</summary>
        public int SendToUser(string userId, ChatMessage message)
        {
            int sent = ConnectionsOf(userId).Count(c => c.Send(Chat, message));
            Server.Log("SOCK -> " + userId + " Chat type " + message.type + " to " + sent + " connection(s)");
            return sent;
        }

        // The signed-in connections of a user (null: of everyone).
        private List<Connection> ConnectionsOf(string userId)
        {
            lock (sync)
            {
                return online.Where(p => userId == null || p.Key == userId).SelectMany(p => p.Value).ToList();
            }
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                var connection = new Connection(client);
                new Thread(() => Read(connection)) { IsBackground = true, Name = "socket client" }.Start();
            }
        }

        private void Read(Connection c)
        {
            try
            {
                while (true)
                {
                    byte[] head = ReadExactly(c.Stream, 4);
                    int length = head[0] << 24 | head[1] << 16 | head[2] << 8 | head[3];
                    byte[] frame = ReadExactly(c.Stream, length);
                    using (var payload = new MemoryStream(frame, 1, length - 1))
                    {
                        string what = Dispatch(c, frame[0], payload);
                        Server.Log("SOCK " + (c.Jid ?? c.Remote) + " " + what);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException || e is EndOfStreamException)
            {
                // closed
            }
            catch (Exception e)
            {
                Server.Log("SOCK " + (c.Jid ?? c.Remote) + " bad frame: " + e.Message);
            }
            Drop(c);
        }

        private string Dispatch(Connection c, byte command, Stream payload)
        {
            if (command == Auth)
            {
                return OnAuth(c, Read<AuthMessage>(payload));
            }
            if (command == Ping)
            {
                c.Send(Ping, new PingMessageProBuf { messageHead = new MessageHead { from = "server", to = c.Jid ?? "", messageId = Store.NewId() } });
                return "Ping";
            }
            if (c.UserId == null)
            {
                c.Send(Error, new CommonErrorProBuf { code = 1030101, arg = "not authenticated" });
                return "command " + command + " before auth: refused";
            }
            switch (command)
            {
                case Chat:
                    return OnChat(c, Read<ChatMessage>(payload));
                case ClientReceipt:
                    var receipt = Read<MessageReceiptStatusProBuf>(payload);
                    return "Receipt " + receipt.messageId + " status " + receipt.status;
                case JoinGroup:
                    return Relay(c, Read<JoinGroupMessageProBuf>(payload).jid, true);
                case ExitGroup:
                    return Relay(c, Read<ExitGroupMessageProBuf>(payload).jid, false);
                default:
                    return "unknown command " + command;
            }
        }

        // A connection joins or leaves a room's relay (meetings, live rooms: jids that need not be stored rooms).
        private string Relay(Connection c, string jid, bool join)
        {
            lock (sync)
            {
                if (!joined.TryGetValue(jid, out HashSet<Connection> set))
                {
                    joined[jid] = set = new HashSet<Connection>();
                }
                if (join)
                {
                    set.Add(c);
                }
                else
                {
                    set.Remove(c);
                }
            }
            return (join ? "JoinGroup " : "ExitGroup ") + jid;
        }

        // from = userId/resource and a token issued to that user. A second sign-in of the same
        // user and resource replaces the first; the messages kept meanwhile follow the reply.
        private string OnAuth(Connection c, AuthMessage auth)
        {
            string from = auth.messageHead?.from ?? "";
            int slash = from.IndexOf('/');
            string userId = slash < 0 ? from : from.Substring(0, slash);
            string resource = slash < 0 ? (string.IsNullOrEmpty(auth.deviceId) ? "pc" : auth.deviceId) : from.Substring(slash + 1);
            var head = new MessageHead { from = "server", to = from, messageId = auth.messageHead?.messageId ?? "" };
            if (c.UserId != null || userId.Length == 0 || server.Store.UserOfToken(auth.token) != userId)
            {
                c.Send(AuthResp, new AuthRespMessageProBuf { messageHead = head, status = 0, arg = "token invalid" });
                c.Close();
                return "Auth " + from + " refused";
            }
            Connection old;
            int queued;
            lock (c.WriteLock)
            {
                List<ChatMessage> kept;
                lock (sync)
                {
                    if (!online.TryGetValue(userId, out List<Connection> list))
                    {
                        online[userId] = list = new List<Connection>();
                    }
                    old = list.FirstOrDefault(x => x.Resource == resource);
                    list.Remove(old);
                    c.UserId = userId;
                    c.Resource = resource;
                    list.Add(c);
                    kept = server.Store.TakeQueue(userId);
                }
                c.Send(AuthResp, new AuthRespMessageProBuf { messageHead = head, status = 1, token = auth.token, resources = resource });
                queued = kept.Count;
                foreach (ChatMessage message in kept)
                {
                    c.Send(Chat, message);
                }
            }
            if (old != null)
            {
                old.Send(Error, new CommonErrorProBuf { messageHead = head, code = 1030102, arg = "login conflict" });
                old.Close();
            }
            return "Auth " + from + " ok, " + queued + " kept message(s) delivered" + (old != null ? ", replaced the earlier connection" : "");
        }

        // Stamps the seqNo, stores, answers the sender with a receipt, and relays to the peer
        // (chatType 1) or to the room's other members and the connections joined to its relay
        // (chatType 3); a user with no connection gets it after the next sign-in.
        private string OnChat(Connection c, ChatMessage message)
        {
            message.messageHead = message.messageHead ?? new MessageHead();
            bool isGroup = message.messageHead.chatType == 3;
            string to = string.IsNullOrEmpty(message.messageHead.to) ? message.toUserId : message.messageHead.to;
            if (string.IsNullOrEmpty(to))
            {
                c.Send(Error, new CommonErrorProBuf { messageHead = message.messageHead, code = 1010101, arg = "no receiver" });
                return "Chat without receiver: refused";
            }
            message.fromUserId = c.UserId;
            message.toUserId = string.IsNullOrEmpty(message.toUserId) ? to : message.toUserId;
            if (message.timeSend == 0)
            {
                message.timeSend = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            }
            string id = message.messageHead.messageId;
            string relayed = Deliver(message, to, isGroup, c.UserId);
            if (isGroup && message.type == PhoneStandIn.FileType)
            {
                NetDiskApi.OnGroupFile(server, message, to);
            }
            c.Send(Receipt, new MessageReceiptStatusProBuf
            {
                messageHead = new MessageHead { from = "server", to = c.Jid, messageId = id, chatType = message.messageHead.chatType },
                status = 1,
                messageId = id
            });
            return "Chat " + id + " type " + message.type + " -> " + to + " seqNo " + message.seqNo + ", " + relayed;
        }

        /// <summary>
        /// Stamps and stores a chat message (from a user, or made by the server's own paths), then
        /// relays it to the peer or to the room's members other than sender, keeping it for those
        /// who are offline; a message id taken before is neither stored nor relayed again.
        /// </summary>
        public string Deliver(ChatMessage message, string to, bool isGroup, string sender)
        {
            if (server.Store.Record(message, to, isGroup) == null)
            {
                return "taken before: not stored nor relayed again";
            }
            List<string> users = isGroup ? server.Store.MembersOf(to).Where(u => u != sender).ToList() : new List<string> { to };
            var targets = new HashSet<Connection>();
            var queued = new List<string>();
            lock (sync)
            {
                foreach (string user in users)
                {
                    if (online.TryGetValue(user, out List<Connection> list))
                    {
                        targets.UnionWith(list);
                    }
                    else
                    {
                        server.Store.Queue(user, message);
                        queued.Add(user);
                    }
                }
                if (isGroup && joined.TryGetValue(to, out HashSet<Connection> listeners))
                {
                    targets.UnionWith(listeners.Where(l => l.UserId != sender));
                }
            }
            int sent = targets.Count(t => t.Send(Chat, message));
            return "relayed to " + sent + " connection(s)" + (queued.Count > 0 ? ", kept for " + string.Join(",", queued) : "");
        }

        private void Drop(Connection c)
        {
            lock (sync)
            {
                if (c.UserId != null && online.TryGetValue(c.UserId, out List<Connection> list) && list.Remove(c) && list.Count == 0)
                {
                    online.Remove(c.UserId);
                }
                foreach (HashSet<Connection> set in joined.Values)
                {
                    set.Remove(c);
                }
            }
            c.Close();
            Server.Log("SOCK " + (c.Jid ?? c.Remote) + " closed");
        }

        private static T Read<T>(Stream payload)
        {
            return (T)Serializer.Deserialize(payload, null, typeof(T));
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int done = 0;
            while (done < count)
            {
                int n = stream.Read(buffer, done, count - done);
                if (n <= 0)
                {
                    throw new EndOfStreamException();
                }
                done += n;
            }
            return buffer;
        }

        /// <summary>One client connection; writes are serialized by WriteLock.</summary>
        private class Connection
        {
            public readonly object WriteLock = new object();
            public readonly TcpClient Client;
            public readonly NetworkStream Stream;
            public readonly string Remote;
            public string UserId;
            public string Resource;
            private bool closed;

            public Connection(TcpClient client)
            {
                Client = client;
                Stream = client.GetStream();
                Remote = client.Client.RemoteEndPoint.ToString();
            }

            public string Jid => UserId == null ? null : UserId + "/" + Resource;

            /// <summary>Writes one frame; false when the connection is gone.</summary>
            public bool Send(byte command, object message)
            {
                byte[] payload;
                using (var buffer = new MemoryStream())
                {
                    Serializer.Serialize(buffer, message);
                    payload = buffer.ToArray();
                }
                int n = payload.Length + 1;
                byte[] frame = new byte[n + 4];
                frame[0] = (byte)(n >> 24);
                frame[1] = (byte)(n >> 16);
                frame[2] = (byte)(n >> 8);
                frame[3] = (byte)n;
                frame[4] = command;
                Array.Copy(payload, 0, frame, 5, payload.Length);
                lock (WriteLock)
                {
                    if (closed)
                    {
                        return false;
                    }
                    try
                    {
                        Stream.Write(frame, 0, frame.Length);
                        return true;
                    }
                    catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                    {
                        return false;
                    }
                }
            }

            public void Close()
            {
                lock (WriteLock)
                {
                    closed = true;
                }
                Client.Close();
            }
        }
    }
}
