/*
 * Protobuf-net contract for a response carrying a messageId, a jid, a 64-bit count and a repeated
 * list of OffChatMessage entries. It has no MessageHead, so tag 1 is the messageId string. Scalar
 * fields are skipped on write while they equal their defaults.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace PBMessage
{

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PullGroupMessageRespProBuf")]
public partial class PullGroupMessageRespProBuf : global::ProtoBuf.IExtensible
{
	private string _messageId = "";
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"messageId", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue("")]
	public string messageId
	{
		get { return _messageId; }
		set { _messageId = value; }
	}
	private string _jid = "";
	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"jid", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue("")]
	public string jid
	{
		get { return _jid; }
		set { _jid = value; }
	}
	private long _count;
	/// <summary>
	/// count is a separate field from messageList and is not computed from it, so whoever fills the
	/// message must keep the two consistent.
	/// </summary>
	[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(default(long))]
	public long count
	{
		get { return _count; }
		set { _count = value; }
	}
	/// <summary>
	/// Each OffChatMessage is written as a length-prefixed nested message under tag 4, one entry
	/// per list item.
	/// </summary>
	private readonly global::System.Collections.Generic.List<OffChatMessage> _messageList = new global::System.Collections.Generic.List<OffChatMessage>();
	[global::ProtoBuf.ProtoMember(4, Name=@"messageList", DataFormat = global::ProtoBuf.DataFormat.Default)]
	public global::System.Collections.Generic.List<OffChatMessage> messageList
	{
		get { return _messageList; }
	}
	private ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
}
