/*
 * Protobuf-net contract for a response listing ChatMessage entries for one jid, together with a
 * messageId, an integer chatType and an integer count. It has no MessageHead, and messageId takes
 * tag 1. messageList has no setter, so deserialization adds into the list built with the object,
 * and reading into an instance that already holds entries appends to them.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace PBMessage
{

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PullMessageHistoryRecordRespProBuf")]
public partial class PullMessageHistoryRecordRespProBuf : global::ProtoBuf.IExtensible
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
	private int _chatType;
	/// <summary>
	/// chatType is a plain int, not an enum, so any value round-trips unchanged and nothing here
	/// checks its range.
	/// </summary>
	[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"chatType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(default(int))]
	public int chatType
	{
		get { return _chatType; }
		set { _chatType = value; }
	}
	private readonly global::System.Collections.Generic.List<ChatMessage> _messageList = new global::System.Collections.Generic.List<ChatMessage>();
	[global::ProtoBuf.ProtoMember(4, Name=@"messageList", DataFormat = global::ProtoBuf.DataFormat.Default)]
	public global::System.Collections.Generic.List<ChatMessage> messageList
	{
		get { return _messageList; }
	}

	/// <summary>
	/// count sits at tag 5 after the list. Member order in the class does not affect reading,
	/// because protobuf fields are matched by tag and may arrive in any order.
	/// </summary>
	private int _count;
	[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(default(int))]
	public int count
	{
		get { return _count; }
		set { _count = value; }
	}
	private ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
}
