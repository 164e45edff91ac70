/*
 * Protobuf-net contract for a request with an optional MessageHead, a jid string, an integer size
 * and a pair of 64-bit startTime and endTime values, under tags 1 to 5. Each field is left out
 * when it holds its default, so a reader gets 0 for an unsent size or time and an empty string for
 * an unsent jid.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace PBMessage
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PullMessageHistoryRecordReqProBuf")]
public partial class PullMessageHistoryRecordReqProBuf : global::ProtoBuf.IExtensible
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
	private int _size;
	/// <summary>
	/// size uses TwosComplement, so a value such as 20 takes one byte after its tag, while any
	/// negative value takes ten.
	/// </summary>
	[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(default(int))]
	public int size
	{
		get { return _size; }
		set { _size = value; }
	}
	private long _startTime;
	/// <summary>
	/// Zero is the default for both time fields, so a request that sends 0 cannot be told apart
	/// from one that omits the bound.
	/// </summary>
	[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValue(default(long))]
	public long startTime
	{
		get { return _startTime; }
		set { _startTime = value; }
	}
	private long _endTime;
	[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
