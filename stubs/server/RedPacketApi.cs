// Replacement of the chat service's server: red packets and transfers as the app reads them (they are sent from the phone and paid through a payment service, neither of which can be had: RedPacketStandIn.cs sends them). A packet and its receivers (redPacket/getRedPacket: resultCode 1 while the caller may still open it, else a code saying why not, with the packet either way); opening it takes the caller's share (redPacket/openRedPacket); a group's packets the caller may still open, not counting password packets (redPacket/getRoomUnclaimed), and opening all of them (redPacket/openRoomManyRedPacket); a transfer's details for its sender or receiver (transfer/get).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ImServer
{
    public static class RedPacketApi
    {
        public const int AllTaken = 1040310, Expired = 1040311, AlreadyReceived = 1040312, NotYours = 1040302;

        public static void Register(Server server)
        {
            server.Route("redPacket/getRedPacket", r => Locked(r, () =>
            {
                RedPacket packet = Find(r);
                // (the sender of a packet to one contact gets 1 while it is not taken, and is shown its receivers)
                int code = Refusal(r, packet);
                return new RawReply(new JObject { ["resultCode"] = code == 0 ? 1 : code, ["data"] = Json(packet) });
            }));
            server.Route("redPacket/openRedPacket", r => Locked(r, () =>
            {
                RedPacket packet = Find(r);
                if (packet.RoomJid == "" && packet.UserId == r.UserId)
                {
                    throw new ApiError(NotYours, "不能领取自己发给好友的红包");
                }
                Open(r, packet);
                return Json(packet);
            }));
            server.Route("redPacket/getRoomUnclaimed", r => Locked(r, () =>
            {
                List<RedPacket> open = Unclaimed(r);
                return new JObject
                {
                    ["count"] = open.Count,
                    ["total"] = open.Sum(p => p.Shares.Sum()) / 100.0,
                    ["data"] = new JArray(open.Select(p => Json(p)["packet"]))
                };
            }));
            server.Route("redPacket/openRoomManyRedPacket", r => Locked(r, () =>
            {
                List<RedPacket> open = Unclaimed(r);
                double money = open.Sum(p => Open(r, p));
                return new JObject { ["count"] = open.Count, ["money"] = money };
            }));
            server.Route("transfer/get", r => Locked(r, () =>
            {
                Transfer transfer = r.Store.Transfers.TryGetValue(r.Need("id"), out Transfer t) ? t : throw new ApiError(1040301, "转账不存在");
                if (transfer.userId != r.UserId && transfer.toUserId != r.UserId)
                {
                    throw new ApiError(NotYours, "不是你的转账");
                }
                return JObject.FromObject(transfer);
            }));
        }

        /// <summary>Why the caller may not open the packet now (0: may open it).</summary>
        private static int Refusal(Request r, RedPacket packet)
        {
            if (packet.RoomJid == "" ? packet.ToUserId != r.UserId && packet.UserId != r.UserId : r.Store.FindRoom(packet.RoomJid)?.FindMember(r.UserId) == null)
            {
                return NotYours;
            }
            return packet.Received(r.UserId) ? AlreadyReceived : packet.Shares.Count == 0 ? AllTaken : packet.Expired ? Expired : 0;
        }

        /// <summary>Takes the caller's share; returns it (yuan).</summary>
        private static double Open(Request r, RedPacket packet)
        {
            int code = Refusal(r, packet);
            if (code != 0)
            {
                throw new ApiError(code, code == AlreadyReceived ? "你已经领过这个红包了" : code == AllTaken ? "红包已领完" : code == Expired ? "红包已过期" : "不是你的红包");
            }
            long share = packet.Shares[0];
            packet.Shares.RemoveAt(0);
            packet.Receivers.Add(new PacketReceiver { userId = r.UserId, userName = r.Store.FindUser(r.UserId)?.nickname, money = share / 100.0, time = DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
            return share / 100.0;
        }

        // The group's packets the caller may open without a password, oldest first.
        private static List<RedPacket> Unclaimed(Request r)
        {
            string jid = r.Need("roomJid");
            if (r.Store.FindRoom(jid)?.FindMember(r.UserId) == null)
            {
                throw new ApiError(1040303, "你不在此群组中");
            }
            return r.Store.RedPackets.Values.Where(p => p.RoomJid == jid && p.Type != 3 && Refusal(r, p) == 0).OrderBy(p => p.SendTime).ToList();
        }

        private static RedPacket Find(Request r)
        {
            return r.Store.RedPackets.TryGetValue(r.Need("id"), out RedPacket packet) ? packet : throw new ApiError(1040301, "红包不存在");
        }

        /// <summary>{packet, list}: the packet as the app reads it (Redpackges) and its receivers.</summary>
        internal static JObject Json(RedPacket p)
        {
            return new JObject
            {
                ["packet"] = new JObject
                {
                    ["id"] = p.Id, ["userId"] = p.UserId, ["userName"] = p.UserName, ["greetings"] = p.Greetings, ["type"] = p.Type,
                    ["money"] = p.Total / 100.0, ["count"] = p.Count, ["remainMoney"] = p.Shares.Sum() / 100.0, ["receiveCount"] = p.Receivers.Count,
                    ["sendTime"] = p.SendTime, ["roomJid"] = p.RoomJid, ["toUserId"] = p.ToUserId
                },
                ["list"] = JArray.FromObject(p.Receivers)
            };
        }

        private static object Locked(Request r, Func<object> read)
        {
            lock (r.Store.Sync)
            {
                return read();
            }
        }
    }
}
