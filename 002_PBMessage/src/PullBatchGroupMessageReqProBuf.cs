/*
 * Protobuf-net contract for a request holding an optional MessageHead, a repeated string jidList
 * and a 64-bit endTime. jidList is read-only and created with the object, so callers fill it with
 * Add, and deserialization appends to that same list instead of replacing it.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace PBMessage
{

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PullBatchGroupMessageReqProBuf")]
public partial class PullBatchGroupMessageReqProBuf : global::ProtoBuf.IExtensible
{
	private MessageHead _messageHead;
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"messageHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue(null)]
	public MessageHead messageHead
	{
		get { return _messageHead; }
		set { _messageHead = value; }
	}
	private readonly global::System.Collections.Generic.List<string> _jidList = new global::System.Collections.Generic.List<string>();
	/// <summary>
	/// No DefaultValue or IsRequired here: each string is written as its own tag-2 entry, and an
	/// empty list writes nothing.
	/// </summary>
	[global::ProtoBuf.ProtoMember(2, Name=@"jidList", DataFormat = global::ProtoBuf.DataFormat.Default)]
	public global::System.Collections.Generic.List<string> jidList
	{
		get { return _jidList; }
	}

	private long _endTime;
	[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(default(long))]
	public long endTime
	{
		get { return _endTime; }
		set { _endTime = value; }
	}
	private ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
}
