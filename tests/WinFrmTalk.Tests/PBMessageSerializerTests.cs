/*
 * Checks that PBMessageSerializer, a protobuf-net TypeModel, writes a ChatMessage to the same
 * bytes as protobuf-net's default runtime model and reads every asserted field back. It also
 * checks that the serializer throws InvalidOperationException both for a subclass of ChatMessage
 * and for a type it is not given.
 */
using System;
using System.IO;
using PBMessage;
using ProtoBuf.Meta;
using Xunit;

namespace WinFrmTalk.Tests
{
    public class PBMessageSerializerTests
    {
        /// <summary>
        /// Every field the round trip asserts is set here, including Chinese name and content text
        /// and a millisecond timestamp above int's range, so both UTF-8 strings and 64-bit integers
        /// are exercised.
        /// </summary>
        private static ChatMessage NewMessage() => new ChatMessage
        {
            messageHead = new MessageHead { from = "20001/pc", to = "20002", messageId = "m-1", chatType = 1 },
            fromUserId = "20001",
            fromUserName = "张三",
            toUserId = "20002",
            type = 1,
            content = "你好",
            timeSend = 1700000000123L,
        };

        /// <summary>
        /// Both models serialize through this same helper into a fresh buffer, so their byte arrays
        /// can be compared directly.
        /// </summary>
        private static byte[] Bytes(TypeModel model, object value)
        {
            using (var ms = new MemoryStream()) { model.Serialize(ms, value); return ms.ToArray(); }
        }

        [Fact]
        public void ChatMessageRoundTripsAndMatchesProtobufNetModel()
        {
            var model = new PBMessageSerializer();
            var msg = NewMessage();
            byte[] bytes = Bytes(model, msg);
            // Equal bytes with RuntimeTypeModel.Default tie this serializer's wire format to the
            // one protobuf-net itself produces for the same message.
            Assert.Equal(Bytes(RuntimeTypeModel.Default, msg), bytes);

            ChatMessage back;
            using (var ms = new MemoryStream(bytes))
                back = (ChatMessage)model.Deserialize(ms, null, typeof(ChatMessage));
            Assert.Equal("20001/pc", back.messageHead.from);
            Assert.Equal("20002", back.messageHead.to);
            Assert.Equal("m-1", back.messageHead.messageId);
            Assert.Equal(1, back.messageHead.chatType);
            Assert.Equal("张三", back.fromUserName);
            Assert.Equal("你好", back.content);
            Assert.Equal(1, back.type);
            Assert.Equal(1700000000123L, back.timeSend);
        }

        private class DerivedChatMessage : ChatMessage { }

        [Fact]
        public void SubclassAndUnlistedTypeAreRefused()
        {
            var model = new PBMessageSerializer();
            Assert.Throws<InvalidOperationException>(() => Bytes(model, new DerivedChatMessage { messageHead = new MessageHead() }));
            Assert.Throws<InvalidOperationException>(() => Bytes(model, new Version(1, 0)));
        }
    }
}
