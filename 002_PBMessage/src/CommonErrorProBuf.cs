/*
 * Defines a protobuf-net contract with an optional nested MessageHead, an integer code and a
 * string arg, under tags 1 to 3. A field still holding its DefaultValue (null, 0 or an empty
 * string) is left out when writing, and a reader then sees that same default.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace PBMessage
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CommonErrorProBuf")]
public partial class CommonErrorProBuf : global::ProtoBuf.IExtensible
{
	private MessageHead _messageHead;
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"messageHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue(null)]
	public MessageHead messageHead
	{
		get { return _messageHead; }
		set { _messageHead = value; }
	}
	private int _code;
	/// <summary>
	/// TwosComplement writes code as a plain varint, so a negative code costs ten bytes on the
	/// wire.
	/// </summary>
	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(default(int))]
	public int code
	{
		get { return _code; }
		set { _code = value; }
	}
	private string _arg = "";
	[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"arg", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue("")]
	public string arg
	{
		get { return _arg; }
		set { _arg = value; }
	}
	private ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
}
