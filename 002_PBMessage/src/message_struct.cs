/*
 * Defines the protobuf-net message contracts for chat, offline delivery, login, delivery receipts
 * and group join or exit. Each class other than MessageHead carries a MessageHead at field 1 as a
 * nested, length-prefixed sub-message, followed by its own numbered fields. Class names never
 * travel on the wire, so sender and receiver must agree by other means which class a byte stream
 * holds. All members are optional and declare a default, so protobuf-net leaves out any value
 * equal to that default and a decoder falls back to the field initializer. Each class keeps field
 * numbers it does not declare in a private extension object, so extra fields survive a decode and
 * re-encode.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace PBMessage
{
  /// <summary>
  /// 消息头
  /// 用于put数据和返回数据时传输【字段都有对应的意思】
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageHead")]
  public class MessageHead : global::ProtoBuf.IExtensible
  {
    //from发送方
    private string _from = "";
    /// <summary>
    /// Field number 1 is what goes on the wire; the Name is not written, so renumbering breaks
    /// peers while renaming does not. A string with the default format is written length-prefixed
    /// in UTF-8 under key byte 0x0A ((1 &lt;&lt; 3) | 2). For from = "ab" the bytes are 0A 02 61
    /// 62. An empty string equals the declared default and is left out entirely.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"from", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string from
    {
      get { return _from; }
      // A null assigned here is skipped when encoding, so a receiver reads the field back as the
      // empty initializer.
      set { _from = value; }
    }
    //with接收方
    private string _to = "";
    /// <summary>
    /// Tag 2 is encoded under key byte 0x12. Because the default is empty, a head built without a
    /// receiver costs no bytes for this field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"to", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string to
    {
      get { return _to; }
      set { _to = value; }
    }
    //消息唯一标识id（更新好友状态的时候 发送空，随机生成）
    private string _messageId = "";
    /// <summary>
    /// Tag 3 within the head. MessageReceiptStatusProBuf has its own messageId at tag 3. The two
    /// sit at different nesting levels and are decoded independently, so one can be set without the
    /// other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"messageId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string messageId
    {
      get { return _messageId; }
      set { _messageId = value; }
    }
    //chat type : 1 single, 3 group
    private int _chatType = default(int);
    /// <summary>
    /// Written as a plain varint under key byte 0x20 ((4 &lt;&lt; 3) | 0), so chatType 3 becomes 20
    /// 03. Zero matches the default and is omitted. TwosComplement does not zigzag, so a negative
    /// value would take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"chatType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int chatType
    {
      get { return _chatType; }
      set { _chatType = value; }
    }
    /// <summary>
    /// Holds fields read from the wire whose numbers this class does not declare. It stays null
    /// until protobuf-net asks for it with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// protobuf-net calls this while reading to store unknown fields and while writing to emit them
    /// again. With createIfMissing false it returns whatever is stored, which may be null. This
    /// lets a head carrying a field number above 4 survive being decoded here and re-encoded.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


  //消息体
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ChatMessage")]
  public class ChatMessage : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starts null, and DefaultValue(null) matches, so a message sent without a head carries no
    /// field 1. A decoded message then has messageHead == null, so code reading from, to or
    /// messageId through it must check for that first.
    /// </summary>
    private MessageHead _messageHead = null;
    /// <summary>
    /// Nested message at tag 1, key byte 0x0A, written as a length prefix followed by the
    /// MessageHead's own encoded fields. An empty but non-null head still writes 0A 00, which
    /// differs from null on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"messageHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MessageHead messageHead
    {
      get { return _messageHead; }
      set { _messageHead = value; }
    }
    //消息发送方用户Id
    private string _fromUserId = "";
    /// <summary>
    /// Holds the sender as a top-level field independent of messageHead.from. Nothing in this class
    /// keeps the two equal, so the sender must fill whichever one the receiver reads.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fromUserId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fromUserId
    {
      get { return _fromUserId; }
      set { _fromUserId = value; }
    }
    //消息发送方用户名
    private string _fromUserName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"fromUserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fromUserName
    {
      get { return _fromUserName; }
      set { _fromUserName = value; }
    }
    //消息接收方用户id 群组共用用户id 好友共用用户id
    private string _toUserId = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"toUserId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string toUserId
    {
      get { return _toUserId; }
      set { _toUserId = value; }
    }
    //消息接收方用户名【本机可不包含此项】
    private string _toUserName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"toUserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string toUserName
    {
      get { return _toUserName; }
      set { _toUserName = value; }
    }
    //【秒】long
    private long _timeSend = default(long);
    /// <summary>
    /// A varint long under key byte 0x30. Zero is treated as unset and not sent, so a receiver
    /// cannot tell a zero timestamp from a missing one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"timeSend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long timeSend
    {
      get { return _timeSend; }
      set { _timeSend = value; }
    }
    //消息类型 Txt = 1 Image = 2 Audio Location = 3 Image = 3 Doc = 4 video = 5 Doc = 6  ChatOnlineFlag = 30,ChatOfflineFlag = 31
    private int _type = default(int);
    /// <summary>
    /// Nothing in this class checks that content, objectId or the location fields agree with this
    /// kind code, and any int is accepted. It is written under key byte 0x38 as a varint, and 0 is
    /// not sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    //文本类消息 txt
    private string _content = "";
    /// <summary>
    /// Tag 8, key byte 0x42. A long body is still one length-prefixed field whose length varint
    /// grows by one byte per seven bits. For example, 200 bytes of UTF-8 need the two-byte length
    /// C8 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    //文件类消息 objectId  objectId用于向服务接收文件 和下载文件
    private string _objectId = "";
    /// <summary>
    /// Tag 9, key byte 0x4A. Empty means no file reference is sent. Nothing here forces it to be
    /// set for file kinds, so the sender must fill it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string objectId
    {
      get { return _objectId; }
      set { _objectId = value; }
    }
    //文件名
    private string _fileName = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"fileName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fileName
    {
      get { return _fileName; }
      set { _fileName = value; }
    }
    //是否加密
    private bool _isEncrypt = default(bool);
    /// <summary>
    /// Bools travel as varint 0 or 1. False equals the default and is omitted, so only true ever
    /// appears on the wire, as key 0x58 followed by 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"isEncrypt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isEncrypt
    {
      get { return _isEncrypt; }
      set { _isEncrypt = value; }
    }
    //删除时间
    private long _deleteTime = default(long);
    /// <summary>
    /// Tag 12 long, key byte 0x60. Zero is the default and reads back the same as an absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"deleteTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long deleteTime
    {
      get { return _deleteTime; }
      set { _deleteTime = value; }
    }
    //是否现实完即删
    private bool _isReadDel = default(bool);
    /// <summary>
    /// Tag 13, key byte 0x68. Like isEncrypt, it is only present on the wire when true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"isReadDel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isReadDel
    {
      get { return _isReadDel; }
      set { _isReadDel = value; }
    }
    //文件size
    private long _fileSize = default(long);
    /// <summary>
    /// Size as a varint long under key 0x70. For example, 1000 encodes as 70 E8 07 (1000 &amp; 127
    /// = 104, with the continuation bit giving E8, then 1000 &gt;&gt; 7 = 7).
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"fileSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long fileSize
    {
      get { return _fileSize; }
      set { _fileSize = value; }
    }
    //视频，语音文件时间
    private long _fileTime = default(long);
    /// <summary>
    /// Tag 15 varint long. This class fixes no unit for it, and 0 is not transmitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"fileTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long fileTime
    {
      get { return _fileTime; }
      set { _fileTime = value; }
    }

    //经度
    private double _location_x = default(double);
    /// <summary>
    /// Tag 16 is the first tag whose key no longer fits in one byte. Since 16 &lt;&lt; 3 = 128, the
    /// key needs a two-byte varint, so each of tags 16 to 23 costs one extra byte when present. A
    /// coordinate of exactly 0.0 equals the default and is not sent, so it reads back the same as
    /// an absent one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"location_x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(double))]
    public double location_x
    {
      get { return _location_x; }
      set { _location_x = value; }
    }
    //纬度
    private double _location_y = default(double);
    /// <summary>
    /// Stored independently of location_x. A receiver gets whichever of the two was non-zero, with
    /// the other left at 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"location_y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(double))]
    public double location_y
    {
      get { return _location_y; }
      set { _location_y = value; }
    }
    //encryptType 加密类型【暂时没有用】
    private int _encryptType = default(int);
    /// <summary>
    /// Tag 18 varint int. As with the other numeric members here, 0 is not transmitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"encryptType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int encryptType
    {
      get { return _encryptType; }
      set { _encryptType = value; }
    }
    //signature 数字签名【暂时没有用】
    private string _signature = "";
    /// <summary>
    /// Carried as an opaque string at tag 19. Nothing in this class computes or checks it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"signature", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string signature
    {
      get { return _signature; }
      set { _signature = value; }
    }
    //other 其他信息 不用解析 存储即可【暂时没有用】
    private string _other = "";
    /// <summary>
    /// Forwarded as an opaque string at tag 20. It is dropped from the wire only when empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"other", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string other
    {
      get { return _other; }
      set { _other = value; }
    }
    //subType 子类型【暂时没有用】
    private int _subType = default(int);
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int subType
    {
      get { return _subType; }
      set { _subType = value; }
    }
    //消息的序列号码，每次加1，主要目的是排序【暂时没有用】
    private long _seqNo = default(long);
    /// <summary>
    /// Tag 22. This class neither assigns nor increments it, so any ordering depends on the sender
    /// filling it in.
    /// </summary>
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"seqNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long seqNo
    {
      get { return _seqNo; }
      set { _seqNo = value; }
    }
    //srv_id 消息唯一标识
    private long _srvId = default(long);
    /// <summary>
    /// Identifier as a varint long at tag 23, separate from messageHead.messageId, which is a
    /// string. A value of 0 is not sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"srvId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long srvId
    {
      get { return _srvId; }
      set { _srvId = value; }
    }
    /// <summary>
    /// Unknown fields land here. For example, if OffChatMessage bytes are decoded as ChatMessage,
    /// its tag 24 offend flag is kept in this object and written back out on re-encoding instead of
    /// being dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


  //离线消息【OffChatMessage】
  //指服务端调用SN_DELIVER接口发送给锁定的离线好友的信息。
  //如果离线好友未再设置的SN_LOCK_TIME时间内上线【SN_UNLOCK】，
  //消息服务器会将消息发送给离线好友邮箱服务器。
  //然后发送好友登陆后可以通过SN_DELIVER_WAIT接口取回保存的消息。
  //多条消息里的最后一条消息的nOffend为真，这样好友才知道哪些人的存在，消息才停止发送。
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"OffChatMessage")]
  public class OffChatMessage : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// OffChatMessage repeats ChatMessage's field numbers 1 to 23 with the same types, so bytes
    /// from either class decode into the other, and only tag 24 is extra. A null head here is
    /// likewise absent from the wire.
    /// </summary>
    private MessageHead _messageHead = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"messageHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MessageHead messageHead
    {
      get { return _messageHead; }
      set { _messageHead = value; }
    }
    //消息发送方用户Id
    private string _fromUserId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fromUserId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fromUserId
    {
      get { return _fromUserId; }
      set { _fromUserId = value; }
    }
    //消息发送方用户名
    private string _fromUserName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"fromUserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fromUserName
    {
      get { return _fromUserName; }
      set { _fromUserName = value; }
    }
    //消息接收方用户id 群组共用用户id 好友共用用户id
    private string _toUserId = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"toUserId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string toUserId
    {
      get { return _toUserId; }
      set { _toUserId = value; }
    }
    //消息接收方用户名【本机可不包含此项】
    private string _toUserName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"toUserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string toUserName
    {
      get { return _toUserName; }
      set { _toUserName = value; }
    }
    //【秒】long
    private long _timeSend = default(long);
    /// <summary>
    /// Same key byte 0x30 and slot as ChatMessage.timeSend. Keeping the numbers identical is what
    /// makes the two classes wire-compatible, so a change to one must be mirrored in the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"timeSend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long timeSend
    {
      get { return _timeSend; }
      set { _timeSend = value; }
    }
    //消息类型 Txt = 1 Image = 2 Audio Location = 3 Image = 3 Doc = 4 video = 5 Doc = 6  ChatOnlineFlag = 30,ChatOfflineFlag = 31
    private int _type = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    //文本类消息 txt
    private string _content = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    //文件类消息 objectId  objectId用于向服务接收文件 和下载文件
    private string _objectId = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string objectId
    {
      get { return _objectId; }
      set { _objectId = value; }
    }
    //文件名
    private string _fileName = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"fileName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fileName
    {
      get { return _fileName; }
      set { _fileName = value; }
    }
    //是否加密
    private bool _isEncrypt = default(bool);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"isEncrypt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isEncrypt
    {
      get { return _isEncrypt; }
      set { _isEncrypt = value; }
    }
    //删除时间
    private long _deleteTime = default(long);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"deleteTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long deleteTime
    {
      get { return _deleteTime; }
      set { _deleteTime = value; }
    }
    //是否现实完即删
    private bool _isReadDel = default(bool);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"isReadDel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isReadDel
    {
      get { return _isReadDel; }
      set { _isReadDel = value; }
    }
    //文件size
    private long _fileSize = default(long);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"fileSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long fileSize
    {
      get { return _fileSize; }
      set { _fileSize = value; }
    }
    //视频，语音文件时间
    private long _fileTime = default(long);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"fileTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long fileTime
    {
      get { return _fileTime; }
      set { _fileTime = value; }
    }

    //经度
    private double _location_x = default(double);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"location_x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(double))]
    public double location_x
    {
      get { return _location_x; }
      set { _location_x = value; }
    }
    //纬度
    private double _location_y = default(double);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"location_y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(double))]
    public double location_y
    {
      get { return _location_y; }
      set { _location_y = value; }
    }
    //encryptType 加密类型【暂时没有用】
    private int _encryptType = default(int);
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"encryptType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int encryptType
    {
      get { return _encryptType; }
      set { _encryptType = value; }
    }
    //signature 数字签名【暂时没有用】
    private string _signature = "";
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"signature", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string signature
    {
      get { return _signature; }
      set { _signature = value; }
    }
    //other 其他信息 不用解析 存储即可【暂时没有用】
    private string _other = "";
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"other", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string other
    {
      get { return _other; }
      set { _other = value; }
    }
    //subType 子类型【暂时没有用】
    private int _subType = default(int);
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int subType
    {
      get { return _subType; }
      set { _subType = value; }
    }
    //消息的序列号码，每次加1，主要目的是排序【暂时没有用】
    private long _seqNo = default(long);
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"seqNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long seqNo
    {
      get { return _seqNo; }
      set { _seqNo = value; }
    }
    //srv_id 消息唯一标识
    private long _srvId = default(long);
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"srvId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long srvId
    {
      get { return _srvId; }
      set { _srvId = value; }
    }
    //offend 如果服务端在2中发往所有离线用户消息时按以下规则处理 1:服务端在发往离线环用户的第一端消息时noffend置0
    //2:当服务端发往离线用户最后一端消息时，noffend设置为1
    private bool _offend = default(bool);
    /// <summary>
    /// Tag 24 has key bytes C0 01, since (24 &lt;&lt; 3) = 192 as a varint. Only true is
    /// transmitted. A message decoded from ChatMessage bytes, or any message with offend false,
    /// carries no tag 24 and reads back false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"offend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool offend
    {
      get { return _offend; }
      set { _offend = value; }
    }
    /// <summary>
    /// Same unknown-field store as the other classes. With tags 1 to 24 declared, only numbers
    /// outside that set end up here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// ***********************************账户处理相关消息status
  /// </summary>
 [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AuthMessage")]
  public class AuthMessage : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Head at tag 1, as in the chat classes. A null head means no field 1 is sent.
    /// </summary>
    private MessageHead _messageHead = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"messageHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MessageHead messageHead
    {
      get { return _messageHead; }
      set { _messageHead = value; }
    }
    /// <summary>
    /// Tag 2 string. An empty token is not transmitted, so a receiver sees the same empty
    /// initializer whether it was omitted or never set.
    /// </summary>
    private string _token = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string token
    {
      get { return _token; }
      set { _token = value; }
    }
    //password 备用字段
    private string _password = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string password
    {
      get { return _password; }
      set { _password = value; }
    }
    //device id
    private string _deviceId = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"deviceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string deviceId
    {
      get { return _deviceId; }
      set { _deviceId = value; }
    }
    //version 备用字段
    private int _version = default(int);
    /// <summary>
    /// Varint int at tag 5. A version of 0 equals the default and is left off the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int version
    {
      get { return _version; }
      set { _version = value; }
    }
    //apikey 备用字段
    private string _apiKey = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"apiKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string apiKey
    {
      get { return _apiKey; }
      set { _apiKey = value; }
    }
    //appname 备用字段
    private string _appName = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"appName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string appName
    {
      get { return _appName; }
      set { _appName = value; }
    }
    //company name 备用字段
    private string _companyName = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"companyName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string companyName
    {
      get { return _companyName; }
      set { _companyName = value; }
    }
    /// <summary>
    /// Tag 9, key byte 0x4A. It is left out when empty, like the other strings.
    /// </summary>
    private string _secret = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"secret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string secret
    {
      get { return _secret; }
      set { _secret = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Pairs a head with a status code and several optional strings. Same-named members use different
  /// field numbers than in AuthMessage: apiKey is tag 8 here but 6 there, and version is 6 versus
  /// 5. Values must therefore be copied between the two by property, not by tag.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AuthRespMessageProBuf")]
  public class AuthRespMessageProBuf : global::ProtoBuf.IExtensible
  {
    private MessageHead _messageHead = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"messageHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MessageHead messageHead
    {
      get { return _messageHead; }
      set { _messageHead = value; }
    }
    /// <summary>
    /// Varint int at tag 2, with no values defined in this class. A value of 0 equals the default
    /// and is not sent, so a decoded 0 also stands for a missing status.
    /// </summary>
    private int _status = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    //arg 备用字段,为https 登录的动态密码
    private string _arg = "";
    /// <summary>
    /// Length-prefixed string at tag 3, key byte 0x1A. It is omitted when empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"arg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string arg
    {
      get { return _arg; }
      set { _arg = value; }
    }
    //token 备用字段
    private string _token = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string token
    {
      get { return _token; }
      set { _token = value; }
    }
    //resources 备用字段  存储账户资源，最大配额等信息
    private string _resources = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"resources", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string resources
    {
      get { return _resources; }
      set { _resources = value; }
    }
    //version 备用字段
    private int _version = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int version
    {
      get { return _version; }
      set { _version = value; }
    }
    //mcode 备用字段【2 为用户请求发送端口，反之20000】
    private string _mcode = "";
    /// <summary>
    /// Declared as a string even though its note speaks of numbers, so any numeric value must be
    /// formatted and parsed by the caller. Tag 7, key byte 0x3A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"mcode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mcode
    {
      get { return _mcode; }
      set { _mcode = value; }
    }
    //apikey 备用字段
    private string _apiKey = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"apiKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string apiKey
    {
      get { return _apiKey; }
      set { _apiKey = value; }
    }
    //appname 备用字段
    private string _appName = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"appName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string appName
    {
      get { return _appName; }
      set { _appName = value; }
    }
    //company name 备用字段
    private string _companyName = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"companyName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string companyName
    {
      get { return _companyName; }
      set { _companyName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


  /// <summary>
  /// ***********************************消息回执相关
  /// </summary>
  //消息回执 status
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageReceiptStatusProBuf")]
  public class MessageReceiptStatusProBuf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Head at tag 1, with the receipt status and a message id following as plain fields.
    /// </summary>
    private MessageHead _messageHead = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"messageHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MessageHead messageHead
    {
      get { return _messageHead; }
      set { _messageHead = value; }
    }
    //status  1 send ,2 sended ，3 receive，4 read，5 delete
    private int _status = default(int);
    /// <summary>
    /// Varint at tag 2. A value of 0 is not transmitted, so a receiver cannot distinguish an
    /// explicit 0 from an absent status.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    //messageId
    private string _messageId = "";
    /// <summary>
    /// Top-level id at tag 3, distinct from messageHead.messageId. A receipt can carry both, and
    /// this class neither copies one to the other nor requires either.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"messageId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string messageId
    {
      get { return _messageId; }
      set { _messageId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


  /// <summary>
  /// ***********************************群处理相关
  /// </summary>
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"JoinGroupMessageProBuf")]
  public class JoinGroupMessageProBuf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds the head, a group id at tag 2 and a seconds value at tag 3.
    /// </summary>
    private MessageHead _messageHead = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"messageHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MessageHead messageHead
    {
      get { return _messageHead; }
      set { _messageHead = value; }
    }
    /// <summary>
    /// String at tag 2, key byte 0x12. An empty value is not sent.
    /// </summary>
    private string _jid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"jid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string jid
    {
      get { return _jid; }
      set { _jid = value; }
    }
    /// <summary>
    /// Varint long at tag 3, key byte 0x18. For example, 300 encodes as 18 AC 02 (300 &amp; 127 =
    /// 44, with the continuation bit giving AC, then 300 &gt;&gt; 7 = 2). A value of 0 is omitted.
    /// </summary>
    private long _seconds = default(long);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"seconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long seconds
    {
      get { return _seconds; }
      set { _seconds = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

/// <summary>
/// Shares tags 1 and 2 with JoinGroupMessageProBuf. Join bytes decode here with seconds kept only
/// in the extension object, and exit bytes decode as a join with seconds 0.
/// </summary>
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ExitGroupMessageProBuf")]
  public class ExitGroupMessageProBuf : global::ProtoBuf.IExtensible
  {
    private MessageHead _messageHead = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"messageHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MessageHead messageHead
    {
      get { return _messageHead; }
      set { _messageHead = value; }
    }
    /// <summary>
    /// Same tag as JoinGroupMessageProBuf.jid. Renumbering one without the other would break that
    /// overlap.
    /// </summary>
    private string _jid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"jid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string jid
    {
      get { return _jid; }
      set { _jid = value; }
    }
    /// <summary>
    /// Unknown-field store. Tag 3 from a join message ends up here and is written back out on
    /// re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
