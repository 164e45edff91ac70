/*
 * Protobuf-net contract pairing an optional MessageHead with a jid string, an integer status and
 * an isExit flag under tags 2 to 4. protobuf-net reads and writes through the attributed public
 * properties. Each private backing field starts at the value named in its DefaultValue attribute,
 * so an unset field is skipped when writing and reads back unchanged.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace PBMessage
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GroupMessageRespProBuf")]
public partial class GroupMessageRespProBuf : global::ProtoBuf.IExtensible
{
	private MessageHead _messageHead;
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"messageHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue(null)]
	public MessageHead messageHead
	{
		get { return _messageHead; }
		set { _messageHead = value; }
	}
	private string _jid = "";
	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"jid", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue("")]
	public string jid
	{
		get { return _jid; }
		set { _jid = value; }
	}
	private int _status;
	[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(default(int))]
	public int status
	{
		get { return _status; }
		set { _status = value; }
	}
	private bool _isExit;
	/// <summary>
	/// A false isExit is the default and is omitted, so only true appears on the wire.
	/// </summary>
	[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"isExit", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue(default(bool))]
	public bool isExit
	{
		get { return _isExit; }
		set { _isExit = value; }
	}
	private ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
}
