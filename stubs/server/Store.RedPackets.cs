// Replacement of the chat service's server: red packets' and transfers' state (RedPacketApi.cs, RedPacketStandIn.cs). Amounts are kept in cents.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ImServer
{
    /// <summary>A red packet: type 1 equal shares, 2 random shares, 3 equal shares opened with its greeting as password.</summary>
    public class RedPacket
    {
        public const long Lifetime = 24 * 3600;

        public string Id;
        public string UserId;
        public string UserName;
        public string Greetings;
        public int Type;
        /// <summary>The group's jid, or "" for a packet to one contact (ToUserId).</summary>
        public string RoomJid = "";
        public string ToUserId = "";
        public long SendTime;
        /// <summary>The shares not taken yet, taken in order; their sum is what is left.</summary>
        public readonly List<long> Shares = new List<long>();
        public long Total;
        public int Count;
        public readonly List<PacketReceiver> Receivers = new List<PacketReceiver>();

        public bool Expired => DateTimeOffset.UtcNow.ToUnixTimeSeconds() - SendTime > Lifetime;

        public bool Received(string userId) => Receivers.Any(x => x.userId == userId);

        /// <summary>
        /// total cents into count shares of at least one cent: equal (the first total % count one
        /// cent more), or for type 2 each a random part of at most twice the average of what is left.
        /// </summary>
        public static List<long> Split(long total, int count, int type, Random random)
        {
            var shares = new List<long>();
            long left = total;
            for (int n = count; n > 0; n--)
            {
                long share = n == 1 ? left
                    : type == 2 ? 1 + (long)(random.NextDouble() * Math.Min(left / n * 2, left - n))
                    : total / count + (count - n < total % count ? 1 : 0);
                shares.Add(share);
                left -= share;
            }
            return shares;
        }
    }

    /// <summary>One receiver of a red packet, as the app reads them (Receivers).</summary>
    public class PacketReceiver
    {
        public string userId;
        public string userName;
        public double money;
        public long time;
    }

    /// <summary>A money transfer to one contact: status 1 waiting, 2 received, -1 returned.</summary>
    public class Transfer
    {
        public string id;
        public string userId;
        public string userName;
        public string toUserId;
        public string toUserName;
        public double money;
        public string remark;
        public int status = 1;
        public long createTime;
        public long receiptTime;
    }

    public partial class Store
    {
        public readonly Dictionary<string, RedPacket> RedPackets = new Dictionary<string, RedPacket>();
        public readonly Dictionary<string, Transfer> Transfers = new Dictionary<string, Transfer>();
    }
}
