/*
 * Protobuf-net contract holding an optional MessageHead, a jid string and a content string under
 * tags 1 to 3. content is opaque to this class, which neither checks nor imposes any format on it.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace PBMessage
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoomMsgReadMessage")]
public partial class RoomMsgReadMessage : global::ProtoBuf.IExtensible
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
	private string _content = "";
	/// <summary>
	/// Strings are written as UTF-8 length-prefixed fields, and an empty content equals the default
	/// and is not written.
	/// </summary>
	[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValue("")]
	public string content
	{
		get { return _content; }
		set { _content = value; }
	}
	private ProtoBuf.IExtension extensionObject;
	/// <summary>
	/// Keeps unrecognised tags read from the wire, so serializing the object again writes them
	/// back.
	/// </summary>
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{
		return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
}
