/*
 * Protobuf-net contract with only an integer type under tag 1 and a string content under tag 2,
 * and no MessageHead. Both fields are optional and are skipped when they hold their defaults.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace PBMessage
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ServerReqMessageProBuf")]
public partial class ServerReqMessageProBuf : global::ProtoBuf.IExtensible
{
	private int _type;
	/// <summary>
	/// type is a raw int, and a 0 equals the default and is dropped on write, so the reader sees 0
	/// either way.
	/// </summary>
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(default(int))]
	public int type
	{
		get { return _type; }
		set { _type = value; }
	}
	private string _content = "";
	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue("")]
	public string content
	{
		get { return _content; }
		set { _content = value; }
	}
	private ProtoBuf.IExtension extensionObject;
	/// <summary>
	/// Exposes the unknown-field store so protobuf-net can keep tags this contract does not
	/// declare.
	/// </summary>
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
}
