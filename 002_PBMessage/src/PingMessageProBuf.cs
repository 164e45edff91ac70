/*
 * Protobuf-net contract whose only field is an optional MessageHead under tag 1. With messageHead
 * left null, the message writes nothing but any stored extension fields.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace PBMessage
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PingMessageProBuf")]
public partial class PingMessageProBuf : global::ProtoBuf.IExtensible
{
	private MessageHead _messageHead;
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"messageHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue(null)]
	public MessageHead messageHead
	{
		get { return _messageHead; }
		set { _messageHead = value; }
	}
	private ProtoBuf.IExtension extensionObject;
	/// <summary>
	/// Returns the lazily created store for unknown fields; passing false returns whatever store
	/// exists, or null if none has been made.
	/// </summary>
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
}
