// Replacement of the chat service's server: the rendezvous and relay of the direct file send, over UDP on 127.0.0.1 at the HTTP port's number. The packets are SocketLibrary's (stubs/lib/SocketLibrary/Client.cs): 1 sign-in -> 2, 3 find -> 4 (userId, address, port), 7 data passed on unchanged to its receiver's address, 8 sign-out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ImServer
{
    public static class FileSendApi
    {
        private const byte SignIn = 1, SignedIn = 2, Find = 3, Found = 4, Data = 7, SignOut = 8;

        public static void Register(Server server)
        {
            UdpClient udp;
            try
            {
                udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, server.HttpPort));
            }
            catch (SocketException e)
            {
                Server.Log("UDP rendezvous off, port " + server.HttpPort + ": " + e.Message);
                return;
            }
            // where each signed-in user's client is, as seen here
            var users = new Dictionary<string, IPEndPoint>();
            new Thread(() => Serve(udp, users)) { IsBackground = true, Name = "udp rendezvous" }.Start();
        }

        private static void Serve(UdpClient udp, Dictionary<string, IPEndPoint> users)
        {
            while (true)
            {
                IPEndPoint from = null;
                byte[] packet;
                try
                {
                    packet = udp.Receive(ref from);
                }
                catch (SocketException)
                {
                    continue; // a client went away
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                try
                {
                    Handle(udp, users, from, packet);
                }
                catch (Exception e) when (e is IOException || e is SocketException || e is IndexOutOfRangeException)
                {
                    Server.Log("UDP bad packet from " + from + ": " + e.Message);
                }
            }
        }

        private static void Handle(UdpClient udp, Dictionary<string, IPEndPoint> users, IPEndPoint from, byte[] packet)
        {
            var reader = new BinaryReader(new MemoryStream(packet, 1, packet.Length - 1), Encoding.UTF8);
            string userId = reader.ReadString();
            switch (packet[0])
            {
                case SignIn:
                    users[userId] = from;
                    Reply(udp, from, SignedIn);
                    Server.Log("UDP " + userId + " signed in from " + from);
                    break;
                case Find:
                    users.TryGetValue(userId, out IPEndPoint at);
                    Reply(udp, from, Found, userId, at?.Address.ToString() ?? "", at?.Port ?? 0);
                    break;
                case Data:
                    // userId is the receiver here
                    if (users.TryGetValue(userId, out IPEndPoint to))
                    {
                        udp.Send(packet, packet.Length, to);
                    }
                    break;
                case SignOut:
                    if (users.TryGetValue(userId, out IPEndPoint known) && known.Equals(from))
                    {
                        users.Remove(userId);
                        Server.Log("UDP " + userId + " signed out");
                    }
                    break;
            }
        }

        private static void Reply(UdpClient udp, IPEndPoint to, byte kind, params object[] fields)
        {
            var buffer = new MemoryStream();
            var writer = new BinaryWriter(buffer, Encoding.UTF8);
            writer.Write(kind);
            foreach (object field in fields)
            {
                if (field is int number)
                {
                    writer.Write(number);
                }
                else
                {
                    writer.Write((string)field);
                }
            }
            writer.Flush();
            udp.Send(buffer.GetBuffer(), (int)buffer.Length, to);
        }
    }
}
