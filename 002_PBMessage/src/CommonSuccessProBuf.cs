/*
 * Protobuf-net contract carrying an optional MessageHead under tag 1 and a 64-bit seqNo under tag
 * 2. The extension object keeps any fields with other tags read during deserialization, so they
 * survive a read-and-rewrite.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace PBMessage
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CommonSuccessProBuf")]
public partial class CommonSuccessProBuf : global::ProtoBuf.IExtensible
{
	private MessageHead _messageHead;
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"messageHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue(null)]
	public MessageHead messageHead
	{
		get { return _messageHead; }
		set { _messageHead = value; }
	}

	private long _seqNo;
	/// <summary>
	/// A seqNo of 0 equals the DefaultValue and is not written, so a receiver cannot tell it from a
	/// missing one.
	/// </summary>
	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"seqNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(default(long))]
	public long seqNo
	{
		get { return _seqNo; }
		set { _seqNo = value; }
	}
	private ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
}
