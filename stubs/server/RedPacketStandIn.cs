// Stand-in for the phone app and the payment service, through which red packets and transfers are sent and paid (neither can be had), a path of the replacement of the chat service's server:
//   stub/redPacket/send?userId=20002&to=room1|20001&money=10&count=3[&type=1|2|3][&greetings=...]  a red packet from userId into a group or to a contact (type 1 equal, 2 random, 3 password = greetings);
//   stub/transfer/send?userId=20002&to=20001&money=12.5[&remark=...]  a transfer to a contact;
//   stub/transfer/receive?userId=20001&id=...  the receiver takes the transfer on the phone.
// Each sends the chat message the app shows (RedPacket: content the greeting, fileName the type, objectId the packet; TRANSFER: content the amount, fileName the remark, objectId the transfer) and replies with what it made.
using System;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace ImServer
{
    public static class RedPacketStandIn
    {
        public const int RedPacketType = 40, TransferType = 41;
        private static readonly Random random = new Random();

        public static void Register(Server server)
        {
            server.Public("stub/redPacket/send", SendPacket);
            server.Public("stub/transfer/send", SendTransfer);
            server.Public("stub/transfer/receive", r =>
            {
                lock (r.Store.Sync)
                {
                    if (!r.Store.Transfers.TryGetValue(r.Need("id"), out Transfer transfer) || transfer.toUserId != r.Need("userId"))
                    {
                        throw new ApiError(1040301, "no such transfer to this user");
                    }
                    if (transfer.status == 1)
                    {
                        transfer.status = 2;
                        transfer.receiptTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    }
                    return JObject.FromObject(transfer);
                }
            });
        }

        private static object SendPacket(Request r)
        {
            User from = Sender(r);
            string to = r.Need("to");
            bool group = PhoneStandIn.IsRoom(r, from.userId, to);
            int type = int.TryParse(r["type"], out int t) && t >= 1 && t <= 3 ? t : 1;
            int count = int.TryParse(r["count"], out int c) ? c : 1;
            long total = Cents(r);
            if (count < 1 || total < count || (!group && count != 1))
            {
                throw new ApiError(1010101, "at least one cent for each of count (1 to a contact) shares");
            }
            var packet = new RedPacket
            {
                Id = Store.NewId(),
                UserId = from.userId,
                UserName = from.nickname,
                Greetings = r["greetings"] ?? "恭喜发财，万事如意",
                Type = type,
                RoomJid = group ? to : "",
                ToUserId = group ? "" : to,
                SendTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                Total = total,
                Count = count
            };
            lock (random)
            {
                packet.Shares.AddRange(RedPacket.Split(total, count, type, random));
            }
            lock (r.Store.Sync)
            {
                r.Store.RedPackets[packet.Id] = packet;
            }
            VoteApi.SendAs(r.Server, from.userId, to, group, RedPacketType, packet.Greetings, packet.Id, type.ToString());
            lock (r.Store.Sync)
            {
                return RedPacketApi.Json(packet);
            }
        }

        private static object SendTransfer(Request r)
        {
            User from = Sender(r);
            User to = r.Store.FindUser(r.Need("to")) ?? throw new ApiError(1040305, "no such user");
            var transfer = new Transfer
            {
                id = Store.NewId(),
                userId = from.userId,
                userName = from.nickname,
                toUserId = to.userId,
                toUserName = to.nickname,
                money = Cents(r) / 100.0,
                remark = r["remark"] ?? "",
                createTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds()
            };
            lock (r.Store.Sync)
            {
                r.Store.Transfers[transfer.id] = transfer;
            }
            VoteApi.SendAs(r.Server, from.userId, to.userId, false, TransferType, transfer.money.ToString("0.##", CultureInfo.InvariantCulture), transfer.id, transfer.remark);
            return JObject.FromObject(transfer);
        }

        private static User Sender(Request r)
        {
            return r.Store.FindUser(r.Need("userId")) ?? throw new ApiError(1040305, "no such user");
        }

        // money in yuan, as cents (more than 0)
        private static long Cents(Request r)
        {
            if (!decimal.TryParse(r.Need("money"), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal money) || money < 0.01m)
            {
                throw new ApiError(1010101, "money must be at least 0.01");
            }
            return (long)Math.Round(money * 100);
        }
    }
}
