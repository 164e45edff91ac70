using System;
using System.Collections.Generic;
using System.IO;
using PBMessage;

namespace WinFrmTalk.socket
{
    /// <summary>
    /// The chat socket's frame: a 4-byte big-endian length N, then N bytes = one command byte and the
    /// PBMessage message written with PBMessageSerializer. The command tells the message's type.
    /// </summary>
    public static class SocketFrame
    {
        public const byte Auth = 1, AuthResp = 2, Ping = 3, Chat = 10, Receipt = 11, ClientReceipt = 12, JoinGroup = 20, ExitGroup = 21, Error = 30;

        private static readonly PBMessageSerializer Serializer = new PBMessageSerializer();

        private static readonly Dictionary<byte, Type> Types = new Dictionary<byte, Type>
        {
            { Auth, typeof(AuthMessage) },
            { AuthResp, typeof(AuthRespMessageProBuf) },
            { Ping, typeof(PingMessageProBuf) },
            { Chat, typeof(ChatMessage) },
            { Receipt, typeof(MessageReceiptStatusProBuf) },
            { ClientReceipt, typeof(MessageReceiptStatusProBuf) },
            { JoinGroup, typeof(JoinGroupMessageProBuf) },
            { ExitGroup, typeof(ExitGroupMessageProBuf) },
            { Error, typeof(CommonErrorProBuf) },
        };

        public static byte[] Encode(byte command, object message)
        {
            using (var buffer = new MemoryStream())
            {
                buffer.Write(new byte[5], 0, 5);
                Serializer.Serialize(buffer, message);
                byte[] frame = buffer.ToArray();
                int n = frame.Length - 4;
                frame[0] = (byte)(n >> 24);
                frame[1] = (byte)(n >> 16);
                frame[2] = (byte)(n >> 8);
                frame[3] = (byte)n;
                frame[4] = command;
                return frame;
            }
        }

        /// <summary>
        /// Reads one frame (blocking); the message is null for an unknown command. Throws
        /// EndOfStreamException when the stream ends.
        /// </summary>
        public static object Read(Stream stream, out byte command)
        {
            byte[] head = ReadExactly(stream, 4);
            int n = head[0] << 24 | head[1] << 16 | head[2] << 8 | head[3];
            byte[] body = ReadExactly(stream, n);
            command = body[0];
            if (!Types.TryGetValue(command, out Type type))
            {
                return null;
            }
            using (var payload = new MemoryStream(body, 1, n - 1))
            {
                return Serializer.Deserialize(payload, null, type);
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int done = 0; done < count;)
            {
                int read = stream.Read(buffer, done, count - done);
                if (read <= 0)
                {
                    throw new EndOfStreamException();
                }
                done += read;
            }
            return buffer;
        }
    }
}
