#pragma warning disable 1591, 0612

using System;
using ProtoBuf;
using PBMessage;
using System.Collections.Generic;


/// <summary>
/// The int key that links GetKeyImpl, Serialize and Deserialize is purely positional: no attribute
/// or map ties a type to its number, so the order of knownTypes and the case numbers in both
/// switches have to be edited together.
/// </summary>
public sealed class PBMessageSerializer : ProtoBuf.Meta.TypeModel {
  /// <summary>
  /// Position is the key: AuthMessage is 0, ChatMessage 2, MessageHead 8, OffChatMessage 10 and
  /// ServerReqMessageProBuf 17. Inserting or removing an entry anywhere but at the end shifts every
  /// later key by one. After that, Serialize and Deserialize would cast objects to the wrong type
  /// unless their cases are renumbered to match.
  /// </summary>
  private static readonly System.Type[] knownTypes =
    new System.Type[] {
      typeof(PBMessage.AuthMessage),
      typeof(PBMessage.AuthRespMessageProBuf),
      typeof(PBMessage.ChatMessage),
      typeof(PBMessage.CommonErrorProBuf),
      typeof(PBMessage.CommonSuccessProBuf),
      typeof(PBMessage.ExitGroupMessageProBuf),
      typeof(PBMessage.GroupMessageRespProBuf),
      typeof(PBMessage.JoinGroupMessageProBuf),
      typeof(PBMessage.MessageHead),
      typeof(PBMessage.MessageReceiptStatusProBuf),
      typeof(PBMessage.OffChatMessage),
      typeof(PBMessage.PingMessageProBuf),
      typeof(PBMessage.PullBatchGroupMessageReqProBuf),
      typeof(PBMessage.PullGroupMessageRespProBuf),
      typeof(PBMessage.PullMessageHistoryRecordReqProBuf),
      typeof(PBMessage.PullMessageHistoryRecordRespProBuf),
      typeof(PBMessage.RoomMsgReadMessage),
      typeof(PBMessage.ServerReqMessageProBuf)
  };
  /// <summary>
  /// Array.IndexOf compares Type objects for equality, so only an exact listed type gets a key; a
  /// subclass or any unrelated type yields -1, and neither switch below has a case for -1.
  /// </summary>
  protected override int GetKeyImpl(System.Type type) {
    // Example: typeof(PBMessage.PullGroupMessageRespProBuf) sits at index 13, so Serialize case 13
    // and Deserialize case 13 handle it.
    return System.Array.IndexOf(knownTypes, type);
  }
  // write
  private static void Write(PBMessage.AuthMessage obj, ProtoBuf.ProtoWriter writer) {
    // Exact-type guard repeated at the top of every Write: ThrowUnexpectedSubtype throws when obj
    // is a subclass, because the fields written below are only AuthMessage's own layout. It runs
    // before any byte is written.
    if (obj.GetType() != typeof(PBMessage.AuthMessage)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.AuthMessage), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      // WireType.String is protobuf's length-delimited wire type 2, used here for a nested
      // message; the header byte for field 1 is (1 << 3) | 2 = 0x0A.
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      // StartSubItem opens a length-prefixed region and returns a token; EndSubItem with the same
      // token writes the nested message's byte count once it is known. Tokens must be closed in
      // reverse order of opening, which this straight-line code keeps.
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      // Overload resolution picks Write(MessageHead). Example: a head with only chatType = 1 has
      // the 2-byte body 0x20 0x01, so field 1 costs 0x0A 0x02 0x20 0x01, four bytes in total.
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    // obj.token
    if (obj.token != null && obj.token != "") {
      // Null and empty tokens are both omitted by the check above, so a reader cannot tell them
      // apart; after Read the property keeps whatever value the target already had.
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      // WriteString emits the UTF-8 byte length as a varint followed by the bytes; a 5-character
      // ASCII token therefore takes 0x12, 0x05 and 5 bytes, 7 in all.
      ProtoBuf.ProtoWriter.WriteString(obj.token, writer);
    }
    
    // obj.password
    if (obj.password != null && obj.password != "") {
      // Header for field 3, length-delimited, is (3 << 3) | 2 = 0x1A; the same null-or-empty skip
      // applies as for token.
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.password, writer);
    }
    
    // obj.deviceId
    if (obj.deviceId != null && obj.deviceId != "") {
      // Field 4 header is 0x22; an empty deviceId is treated exactly like a missing one.
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.deviceId, writer);
    }
    
    // obj.version
    if (obj.version != default(int)) {
      // Variant is wire type 0, a base-128 varint; field 5 gives header (5 << 3) | 0 = 40. Because
      // 0 is skipped above, a version of 0 and an absent version read back identically.
      ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
      // Varint size grows with magnitude: 1 takes one byte, 300 takes two (0xAC 0x02), and any
      // negative int32 is sign-extended to 64 bits and takes ten bytes.
      ProtoBuf.ProtoWriter.WriteInt32(obj.version, writer);
    }
    
    // obj.apiKey
    if (obj.apiKey != null && obj.apiKey != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.apiKey, writer);
    }
    
    // obj.appName
    if (obj.appName != null && obj.appName != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.appName, writer);
    }
    
    // obj.companyName
    if (obj.companyName != null && obj.companyName != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.companyName, writer);
    }
    
    // obj.secret
    if (obj.secret != null && obj.secret != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.secret, writer);
    }
    
    // Replays unknown fields that an earlier Read stored on obj, after all known fields; without
    // this, a read-modify-write pass would drop fields this model has no case for.
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes AuthRespMessageProBuf fields 1 to 10 in ascending order: the nested head, status and
  /// version as varints, and the remaining seven members as length-delimited strings, each omitted
  /// when null, empty or zero.
  /// </summary>
  private static void Write(PBMessage.AuthRespMessageProBuf obj, ProtoBuf.ProtoWriter writer) {
    // Same exact-type guard as the AuthMessage writer; a derived instance throws before any
    // output.
    if (obj.GetType() != typeof(PBMessage.AuthRespMessageProBuf)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.AuthRespMessageProBuf), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    // obj.status
    if (obj.status != default(int)) {
      // A status of 0 is never put on the wire, so on reading, status keeps the target's existing
      // value (for a fresh object, its constructor default) rather than receiving a 0 from the
      // sender.
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(obj.status, writer);
    }
    
    // obj.arg
    if (obj.arg != null && obj.arg != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.arg, writer);
    }
    
    // obj.token
    if (obj.token != null && obj.token != "") {
      // token sits at field 4 here but at field 2 in AuthMessage; numbers are per message type, so
      // bytes written for one type must be read with that same type's reader.
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.token, writer);
    }
    
    // obj.resources
    if (obj.resources != null && obj.resources != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.resources, writer);
    }
    
    // obj.version
    if (obj.version != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(obj.version, writer);
    }
    
    // obj.mcode
    if (obj.mcode != null && obj.mcode != "") {
      // Field 7 length-delimited header is (7 << 3) | 2 = 58.
      ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.mcode, writer);
    }
    
    // obj.apiKey
    if (obj.apiKey != null && obj.apiKey != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.apiKey, writer);
    }
    
    // obj.appName
    if (obj.appName != null && obj.appName != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.appName, writer);
    }
    
    // obj.companyName
    if (obj.companyName != null && obj.companyName != "") {
      // Field 10 is the highest number in this type and still fits a one-byte header, 0x52,
      // because field numbers up to 15 need only one header byte.
      ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.companyName, writer);
    }
    
    // Extension data goes after field 10 even if those unknown fields originally came earlier,
    // which protobuf readers accept since field order on the wire is not significant.
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes ChatMessage fields 1 to 23: the nested head, strings, int and long varints, bools, and
  /// two doubles as fixed 64-bit values. Numbers 1 to 23 match the OffChatMessage writer, which
  /// adds only field 24.
  /// </summary>
  private static void Write(PBMessage.ChatMessage obj, ProtoBuf.ProtoWriter writer) {
    // Exact-type guard; like the others it runs before any output.
    if (obj.GetType() != typeof(PBMessage.ChatMessage)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.ChatMessage), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      // The head comes first only because field 1 is the lowest number; a reader accepts it at any
      // position.
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    // obj.fromUserId
    if (obj.fromUserId != null && obj.fromUserId != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      // A 3-character ASCII fromUserId costs 0x12, 0x03 and 3 bytes.
      ProtoBuf.ProtoWriter.WriteString(obj.fromUserId, writer);
    }
    
    // obj.fromUserName
    if (obj.fromUserName != null && obj.fromUserName != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.fromUserName, writer);
    }
    
    // obj.toUserId
    if (obj.toUserId != null && obj.toUserId != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.toUserId, writer);
    }
    
    // obj.toUserName
    if (obj.toUserName != null && obj.toUserName != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.toUserName, writer);
    }
    
    // obj.timeSend
    if (obj.timeSend != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
      // timeSend is a plain varint long, not zigzag: each 7 bits of magnitude adds a byte, so a
      // positive value below 2^35 fits in five bytes, while a negative one always takes ten.
      ProtoBuf.ProtoWriter.WriteInt64(obj.timeSend, writer);
    }
    
    // obj.type
    if (obj.type != default(int)) {
      // type is an int32 varint at field 7, header 56.
      ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(obj.type, writer);
    }
    
    // obj.content
    if (obj.content != null && obj.content != "") {
      // Field 8 header is (8 << 3) | 2 = 0x42; any string of 128 or more UTF-8 bytes needs a
      // two-byte length prefix, for example 200 bytes gives 0xC8 0x01.
      ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.content, writer);
    }
    
    // obj.objectId
    if (obj.objectId != null && obj.objectId != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.objectId, writer);
    }
    
    // obj.fileName
    if (obj.fileName != null && obj.fileName != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.fileName, writer);
    }
    
    // obj.isEncrypt
    if (obj.isEncrypt) {
      // Bools are written only when true, as header 88 then 0x01, two bytes; false is never sent,
      // so a reader sees absent and false the same way.
      ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteBoolean(obj.isEncrypt, writer);
    }
    
    // obj.deleteTime
    if (obj.deleteTime != default(long)) {
      // deleteTime follows the same zero-skip rule as the other longs.
      ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt64(obj.deleteTime, writer);
    }
    
    // obj.isReadDel
    if (obj.isReadDel) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteBoolean(obj.isReadDel, writer);
    }
    
    // obj.fileSize
    if (obj.fileSize != default(long)) {
      // A fileSize of 0 is omitted like every default long.
      ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt64(obj.fileSize, writer);
    }
    
    // obj.fileTime
    if (obj.fileTime != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt64(obj.fileTime, writer);
    }
    
    // num holds each coordinate once so the zero test and the write use the same value.
    double num;
    // obj.location_x
    num = obj.location_x;
    // Double comparison: 0.0 and -0.0 are equal, so negative zero is not written and reads back as
    // absent; NaN is unequal to everything, including 0.0, so NaN is written.
    if (num != default(double)) {
      // Fixed64 is wire type 1 with exactly 8 little-endian bytes; field 16's header is (16 << 3)
      // | 1 = 129, the varint 0x81 0x01, so each set coordinate costs 10 bytes.
      ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Fixed64, writer);
      ProtoBuf.ProtoWriter.WriteDouble(num, writer);
    }
    // obj.location_y
    num = obj.location_y;
    if (num != default(double)) {
      // Field 17's header is 137, the varint 0x89 0x01; from field 16 on, every header needs two
      // bytes.
      ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Fixed64, writer);
      ProtoBuf.ProtoWriter.WriteDouble(num, writer);
    }
    
    // obj.encryptType
    if (obj.encryptType != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, writer);
      // Field 18 header is 144, sent as 0x90 0x01.
      ProtoBuf.ProtoWriter.WriteInt32(obj.encryptType, writer);
    }
    
    // obj.signature
    if (obj.signature != null && obj.signature != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.String, writer);
      // Field 19 length-delimited header is 154, sent as 0x9A 0x01.
      ProtoBuf.ProtoWriter.WriteString(obj.signature, writer);
    }
    
    // obj.other
    if (obj.other != null && obj.other != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.String, writer);
      // Field 20 header is 162, sent as 0xA2 0x01.
      ProtoBuf.ProtoWriter.WriteString(obj.other, writer);
    }
    
    // obj.subType
    if (obj.subType != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, writer);
      // subType shares the int32 varint rule with type: a negative value costs ten payload bytes.
      ProtoBuf.ProtoWriter.WriteInt32(obj.subType, writer);
    }
    
    // obj.seqNo
    if (obj.seqNo != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, writer);
      // Field 22 header is (22 << 3) | 0 = 176, the two bytes 0xB0 0x01; a seqNo of 0 is not
      // written.
      ProtoBuf.ProtoWriter.WriteInt64(obj.seqNo, writer);
    }
    
    // obj.srvId
    if (obj.srvId != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, writer);
      // srvId is the last ChatMessage field, number 23, header 0xB8 0x01.
      ProtoBuf.ProtoWriter.WriteInt64(obj.srvId, writer);
    }
    
    // Unknown fields read into this ChatMessage, such as a field 24 arriving from an
    // OffChatMessage payload, are written back here after field 23.
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes CommonErrorProBuf: head at 1, code as an int32 varint at 2, arg as a string at 3. With
  /// no head, code 0, empty arg and no stored unknown fields, the body is zero bytes long.
  /// </summary>
  private static void Write(PBMessage.CommonErrorProBuf obj, ProtoBuf.ProtoWriter writer) {
    if (obj.GetType() != typeof(PBMessage.CommonErrorProBuf)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.CommonErrorProBuf), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    // obj.code
    if (obj.code != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
      // A code of 0 is never sent; a negative code takes ten varint bytes since int32 is not
      // zigzag encoded.
      ProtoBuf.ProtoWriter.WriteInt32(obj.code, writer);
    }
    
    // obj.arg
    if (obj.arg != null && obj.arg != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
      // arg uses header 0x1A.
      ProtoBuf.ProtoWriter.WriteString(obj.arg, writer);
    }
    
    // Unknown fields stored by an earlier Read follow arg.
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes CommonSuccessProBuf: the head at field 1 and seqNo as a varint long at field 2, header
  /// 16.
  /// </summary>
  private static void Write(PBMessage.CommonSuccessProBuf obj, ProtoBuf.ProtoWriter writer) {
    if (obj.GetType() != typeof(PBMessage.CommonSuccessProBuf)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.CommonSuccessProBuf), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    // obj.seqNo
    if (obj.seqNo != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
      // seqNo 150 is encoded as 0x10 0x96 0x01, three bytes.
      ProtoBuf.ProtoWriter.WriteInt64(obj.seqNo, writer);
    }
    
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes ExitGroupMessageProBuf: the head at field 1 and jid as a string at field 2; a null and
  /// an empty jid are both omitted.
  /// </summary>
  private static void Write(PBMessage.ExitGroupMessageProBuf obj, ProtoBuf.ProtoWriter writer) {
    if (obj.GetType() != typeof(PBMessage.ExitGroupMessageProBuf)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.ExitGroupMessageProBuf), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    // obj.jid
    if (obj.jid != null && obj.jid != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.jid, writer);
    }
    
    // Unknown fields come last, after jid.
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes GroupMessageRespProBuf: head at 1, jid at 2, status at 3 as an int32 varint, and isExit
  /// at 4 only when true.
  /// </summary>
  private static void Write(PBMessage.GroupMessageRespProBuf obj, ProtoBuf.ProtoWriter writer) {
    if (obj.GetType() != typeof(PBMessage.GroupMessageRespProBuf)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.GroupMessageRespProBuf), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    // obj.jid
    if (obj.jid != null && obj.jid != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.jid, writer);
    }
    
    // obj.status
    if (obj.status != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
      // status header is (3 << 3) | 0 = 24.
      ProtoBuf.ProtoWriter.WriteInt32(obj.status, writer);
    }
    
    // obj.isExit
    if (obj.isExit) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
      // isExit true adds the two bytes 0x20 0x01; false adds none.
      ProtoBuf.ProtoWriter.WriteBoolean(obj.isExit, writer);
    }
    
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes JoinGroupMessageProBuf: head at 1, jid at 2, and seconds at 3 as a varint long.
  /// </summary>
  private static void Write(PBMessage.JoinGroupMessageProBuf obj, ProtoBuf.ProtoWriter writer) {
    if (obj.GetType() != typeof(PBMessage.JoinGroupMessageProBuf)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.JoinGroupMessageProBuf), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    // obj.jid
    if (obj.jid != null && obj.jid != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.jid, writer);
    }
    
    // obj.seconds
    if (obj.seconds != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
      // seconds = 300 encodes as header 0x18 then 0xAC 0x02.
      ProtoBuf.ProtoWriter.WriteInt64(obj.seconds, writer);
    }
    
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes the nested MessageHead body shared by most other writers. It has no message-typed
  /// fields, so recursion ends here. Its field numbers 1 to 4 count only inside its own sub-item
  /// and do not collide with the enclosing message's numbers.
  /// </summary>
  private static void Write(PBMessage.MessageHead obj, ProtoBuf.ProtoWriter writer) {
    // Exact-type guard; it also fires when a MessageHead subclass is reached through a parent
    // writer, which aborts the whole outer write.
    if (obj.GetType() != typeof(PBMessage.MessageHead)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.MessageHead), obj.GetType());
    
    // obj.from
    if (obj.from != null && obj.from != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      // from is written as header 0x0A, a length, and its UTF-8 bytes.
      ProtoBuf.ProtoWriter.WriteString(obj.from, writer);
    }
    
    // obj.to
    if (obj.to != null && obj.to != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.to, writer);
    }
    
    // obj.messageId
    if (obj.messageId != null && obj.messageId != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
      // messageId is field 3 here; PullGroupMessageRespProBuf and the history response put their
      // own messageId at field 1.
      ProtoBuf.ProtoWriter.WriteString(obj.messageId, writer);
    }
    
    // obj.chatType
    if (obj.chatType != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
      // chatType 1 yields 0x20 0x01; chatType 0 leaves this field out of the head body.
      ProtoBuf.ProtoWriter.WriteInt32(obj.chatType, writer);
    }
    
    // Extension data on the head is kept apart from that of the enclosing message and stays inside
    // the head's length prefix.
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes MessageReceiptStatusProBuf: head at 1, status at 2 as an int32 varint, messageId at 3
  /// as a string.
  /// </summary>
  private static void Write(PBMessage.MessageReceiptStatusProBuf obj, ProtoBuf.ProtoWriter writer) {
    if (obj.GetType() != typeof(PBMessage.MessageReceiptStatusProBuf)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.MessageReceiptStatusProBuf), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    // obj.status
    if (obj.status != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(obj.status, writer);
    }
    
    // obj.messageId
    if (obj.messageId != null && obj.messageId != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.messageId, writer);
    }
    
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes OffChatMessage with the same fields 1 to 23 and encodings as ChatMessage, plus offend
  /// at field 24; it is also the element writer for PullGroupMessageRespProBuf.messageList.
  /// </summary>
  private static void Write(PBMessage.OffChatMessage obj, ProtoBuf.ProtoWriter writer) {
    // Exact-type guard, run before any output.
    if (obj.GetType() != typeof(PBMessage.OffChatMessage)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.OffChatMessage), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    // obj.fromUserId
    if (obj.fromUserId != null && obj.fromUserId != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.fromUserId, writer);
    }
    
    // obj.fromUserName
    if (obj.fromUserName != null && obj.fromUserName != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.fromUserName, writer);
    }
    
    // obj.toUserId
    if (obj.toUserId != null && obj.toUserId != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.toUserId, writer);
    }
    
    // obj.toUserName
    if (obj.toUserName != null && obj.toUserName != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.toUserName, writer);
    }
    
    // obj.timeSend
    if (obj.timeSend != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt64(obj.timeSend, writer);
    }
    
    // obj.type
    if (obj.type != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(obj.type, writer);
    }
    
    // obj.content
    if (obj.content != null && obj.content != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.content, writer);
    }
    
    // obj.objectId
    if (obj.objectId != null && obj.objectId != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.objectId, writer);
    }
    
    // obj.fileName
    if (obj.fileName != null && obj.fileName != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.fileName, writer);
    }
    
    // obj.isEncrypt
    if (obj.isEncrypt) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteBoolean(obj.isEncrypt, writer);
    }
    
    // obj.deleteTime
    if (obj.deleteTime != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt64(obj.deleteTime, writer);
    }
    
    // obj.isReadDel
    if (obj.isReadDel) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteBoolean(obj.isReadDel, writer);
    }
    
    // obj.fileSize
    if (obj.fileSize != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt64(obj.fileSize, writer);
    }
    
    // obj.fileTime
    if (obj.fileTime != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt64(obj.fileTime, writer);
    }
    
    // Same single-read use of num as in the ChatMessage writer.
    double num;
    // obj.location_x
    num = obj.location_x;
    // Negative zero is skipped and NaN is written, by the same double comparison as in
    // ChatMessage.
    if (num != default(double)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Fixed64, writer);
      // 8-byte payload after the two-byte header 0x81 0x01.
      ProtoBuf.ProtoWriter.WriteDouble(num, writer);
    }
    // obj.location_y
    num = obj.location_y;
    if (num != default(double)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Fixed64, writer);
      // Header 0x89 0x01, then 8 bytes.
      ProtoBuf.ProtoWriter.WriteDouble(num, writer);
    }
    
    // obj.encryptType
    if (obj.encryptType != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(obj.encryptType, writer);
    }
    
    // obj.signature
    if (obj.signature != null && obj.signature != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.signature, writer);
    }
    
    // obj.other
    if (obj.other != null && obj.other != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.other, writer);
    }
    
    // obj.subType
    if (obj.subType != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(obj.subType, writer);
    }
    
    // obj.seqNo
    if (obj.seqNo != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt64(obj.seqNo, writer);
    }
    
    // obj.srvId
    if (obj.srvId != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, writer);
      // srvId at field 23, header 0xB8 0x01.
      ProtoBuf.ProtoWriter.WriteInt64(obj.srvId, writer);
    }
    
    // obj.offend
    if (obj.offend) {
      // offend true writes header 192 as 0xC0 0x01 followed by 0x01, three bytes; this field
      // exists only on OffChatMessage.
      ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteBoolean(obj.offend, writer);
    }
    
    // Extension data follows field 24.
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes PingMessageProBuf, which carries only the head; with a null head and no extension data
  /// the body is empty, which is still a valid protobuf message.
  /// </summary>
  private static void Write(PBMessage.PingMessageProBuf obj, ProtoBuf.ProtoWriter writer) {
    if (obj.GetType() != typeof(PBMessage.PingMessageProBuf)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.PingMessageProBuf), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      // Example: a head with from = "a" has the body 0x0A 0x01 0x61, so the whole ping body is
      // 0x0A 0x03 followed by those 3 bytes, 5 bytes in all.
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes PullBatchGroupMessageReqProBuf: head at 1, each jidList entry as a separate field 2,
  /// and endTime at 3 as a varint long.
  /// </summary>
  private static void Write(PBMessage.PullBatchGroupMessageReqProBuf obj, ProtoBuf.ProtoWriter writer) {
    if (obj.GetType() != typeof(PBMessage.PullBatchGroupMessageReqProBuf)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.PullBatchGroupMessageReqProBuf), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    // obj.jidList
    if (obj.jidList != null) {
      // Unpacked repeated layout: every element gets its own 0x12 header, in list order. A null
      // list and an empty list both write nothing, so a reader cannot tell them apart.
      foreach (string obj_jidList_elem_loopVar in obj.jidList) {
        string obj_jidList_elem = obj_jidList_elem_loopVar;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
        // Elements skip the empty check used for single strings: an empty entry is still written
        // as 0x12 0x00, two bytes, so it keeps its place in the sequence.
        ProtoBuf.ProtoWriter.WriteString(obj_jidList_elem, writer);
      }
    }
    
    // obj.endTime
    if (obj.endTime != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
      // endTime follows the list; its header is 0x18.
      ProtoBuf.ProtoWriter.WriteInt64(obj.endTime, writer);
    }
    
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes PullGroupMessageRespProBuf, which has no head: messageId at 1, jid at 2, count at 3 as
  /// a varint long, and messageList entries at 4.
  /// </summary>
  private static void Write(PBMessage.PullGroupMessageRespProBuf obj, ProtoBuf.ProtoWriter writer) {
    if (obj.GetType() != typeof(PBMessage.PullGroupMessageRespProBuf)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.PullGroupMessageRespProBuf), obj.GetType());
    
    // obj.messageId
    if (obj.messageId != null && obj.messageId != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.messageId, writer);
    }
    
    // obj.jid
    if (obj.jid != null && obj.jid != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.jid, writer);
    }
    
    // obj.count
    if (obj.count != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
      // count is written with WriteInt64; the matching Read uses ReadInt64, so the full long range
      // round-trips.
      ProtoBuf.ProtoWriter.WriteInt64(obj.count, writer);
    }
    
    // obj.messageList
    if (obj.messageList != null) {
      // Each element is an OffChatMessage in its own length-delimited field 4 with header 0x22, so
      // offend travels with every element.
      foreach (PBMessage.OffChatMessage obj_messageList_elem_loopVar in obj.messageList) {
        PBMessage.OffChatMessage obj_messageList_elem = obj_messageList_elem_loopVar;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
        // One token per element; each element's length prefix is completed before the next element
        // begins.
        ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj_messageList_elem, writer);
        // Calls Write(OffChatMessage), including its exact-type guard, so one derived element
        // aborts the whole list.
        Write(obj_messageList_elem, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
      }
    }
    
    // Unknown fields follow the last element.
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes PullMessageHistoryRecordReqProBuf: head at 1, jid at 2, size at 3 as an int32 varint,
  /// and startTime at 4 and endTime at 5 as varint longs.
  /// </summary>
  private static void Write(PBMessage.PullMessageHistoryRecordReqProBuf obj, ProtoBuf.ProtoWriter writer) {
    if (obj.GetType() != typeof(PBMessage.PullMessageHistoryRecordReqProBuf)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.PullMessageHistoryRecordReqProBuf), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    // obj.jid
    if (obj.jid != null && obj.jid != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.jid, writer);
    }
    
    // obj.size
    if (obj.size != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
      // A size of 0 is omitted, so it is indistinguishable from no size after reading.
      ProtoBuf.ProtoWriter.WriteInt32(obj.size, writer);
    }
    
    // obj.startTime
    if (obj.startTime != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt64(obj.startTime, writer);
    }
    
    // obj.endTime
    if (obj.endTime != default(long)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
      // endTime header is (5 << 3) | 0 = 40.
      ProtoBuf.ProtoWriter.WriteInt64(obj.endTime, writer);
    }
    
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes PullMessageHistoryRecordRespProBuf without a head: messageId at 1, jid at 2, chatType
  /// at 3, ChatMessage elements at 4, and count at 5 as an int32.
  /// </summary>
  private static void Write(PBMessage.PullMessageHistoryRecordRespProBuf obj, ProtoBuf.ProtoWriter writer) {
    if (obj.GetType() != typeof(PBMessage.PullMessageHistoryRecordRespProBuf)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.PullMessageHistoryRecordRespProBuf), obj.GetType());
    
    // obj.messageId
    if (obj.messageId != null && obj.messageId != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.messageId, writer);
    }
    
    // obj.jid
    if (obj.jid != null && obj.jid != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.jid, writer);
    }
    
    // obj.chatType
    if (obj.chatType != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(obj.chatType, writer);
    }
    
    // obj.messageList
    if (obj.messageList != null) {
      // Elements are ChatMessage, not OffChatMessage, so each carries fields 1 to 23 plus whatever
      // extension data it holds.
      foreach (PBMessage.ChatMessage obj_messageList_elem_loopVar in obj.messageList) {
        PBMessage.ChatMessage obj_messageList_elem = obj_messageList_elem_loopVar;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj_messageList_elem, writer);
        Write(obj_messageList_elem, writer);
        // EndSubItem closes this element's length before the next field-4 header is written.
        ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
      }
    }
    
    // obj.count
    if (obj.count != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
      // count is written after the list only because it is field 5; ascending order puts it last.
      ProtoBuf.ProtoWriter.WriteInt32(obj.count, writer);
    }
    
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes RoomMsgReadMessage: head at 1, jid at 2, content at 3, with the strings omitted when
  /// null or empty.
  /// </summary>
  private static void Write(PBMessage.RoomMsgReadMessage obj, ProtoBuf.ProtoWriter writer) {
    if (obj.GetType() != typeof(PBMessage.RoomMsgReadMessage)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.RoomMsgReadMessage), obj.GetType());
    
    // obj.messageHead
    if (obj.messageHead != null) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoWriter.StartSubItem(obj.messageHead, writer);
      Write(obj.messageHead, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
    }
    
    // obj.jid
    if (obj.jid != null && obj.jid != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.jid, writer);
    }
    
    // obj.content
    if (obj.content != null && obj.content != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
      // content uses header 0x1A.
      ProtoBuf.ProtoWriter.WriteString(obj.content, writer);
    }
    
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Writes ServerReqMessageProBuf, which has no head: type at field 1 as an int32 varint and
  /// content at field 2 as a string.
  /// </summary>
  private static void Write(PBMessage.ServerReqMessageProBuf obj, ProtoBuf.ProtoWriter writer) {
    if (obj.GetType() != typeof(PBMessage.ServerReqMessageProBuf)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(PBMessage.ServerReqMessageProBuf), obj.GetType());
    
    // obj.type
    if (obj.type != default(int)) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      // Header for field 1 as a varint is 0x08; a type of 0 is omitted.
      ProtoBuf.ProtoWriter.WriteInt32(obj.type, writer);
    }
    
    // obj.content
    if (obj.content != null && obj.content != "") {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(obj.content, writer);
    }
    
    // Unknown fields follow content.
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  // read
  private static PBMessage.AuthMessage Read(PBMessage.AuthMessage obj, ProtoBuf.ProtoReader reader) {
    // Reads an AuthMessage body until ReadFieldHeader returns 0. When obj is non-null the fields
    // merge into it. When it is null, the instance is created on the first field, or after the
    // loop if the body was empty, so the result is never null.
    int num;
    // ReadFieldHeader yields the next field number, or 0 at the end of the current region; inside
    // a sub-item, the length limit set by StartSubItem makes it return 0 at the end of that nested
    // message.
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          // The null check repeats in every case so the object is created only when a field
          // actually arrives; NoteObject records the new instance with the reader right away,
          // before any nested Read runs.
          if (obj == null) { obj = new PBMessage.AuthMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          // The existing head, possibly null, is passed in so a repeated field 1 merges into the
          // first head instead of replacing it: heads with from = "a" and then to = "b" end up as
          // one head holding both.
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            // StartSubItem reads the length prefix and narrows the reader to those bytes;
            // EndSubItem, given the same token, checks the nested read ended there and restores
            // the outer limit.
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          // Read(MessageHead) ends by creating an instance if none exists, so value is non-null
          // whenever it returns; the object cast keeps the test a reference comparison.
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.AuthMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          // A later field 2 overwrites an earlier one, so the last token in the stream wins; a
          // null result would leave the earlier value.
          string value = reader.ReadString();
          if (value != null) {
            obj.token = value;
          }
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.AuthMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.password = value;
          }
          break;
        }
        case 4: {
          if (obj == null) { obj = new PBMessage.AuthMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.deviceId = value;
          }
          break;
        }
        case 5: {
          if (obj == null) { obj = new PBMessage.AuthMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          // Scalar ints are assigned unconditionally; as with strings, the last occurrence of
          // field 5 wins.
          int value = reader.ReadInt32();
          obj.version = value;
          break;
        }
        case 6: {
          if (obj == null) { obj = new PBMessage.AuthMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.apiKey = value;
          }
          break;
        }
        case 7: {
          if (obj == null) { obj = new PBMessage.AuthMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.appName = value;
          }
          break;
        }
        case 8: {
          if (obj == null) { obj = new PBMessage.AuthMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.companyName = value;
          }
          break;
        }
        case 9: {
          if (obj == null) { obj = new PBMessage.AuthMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.secret = value;
          }
          break;
        }
        // Any number without a case, such as a field added by a newer sender, is stored in obj's
        // extension data instead of being dropped, so Write(AuthMessage) can emit it again.
        default: {
          if (obj == null) { obj = new PBMessage.AuthMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          // The reader consumes the field's payload here according to its wire type, which keeps
          // the loop aligned on the next header.
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    // Covers an empty body, for example a zero-length sub-item or an AuthMessage written with
    // every field at its default; the caller still gets an instance.
    if (obj == null) { obj = new PBMessage.AuthMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads AuthRespMessageProBuf fields 1 to 10 with the same lazy creation, merge and last-wins
  /// rules as the AuthMessage reader.
  /// </summary>
  private static PBMessage.AuthRespMessageProBuf Read(PBMessage.AuthRespMessageProBuf obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.AuthRespMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          // Passing the current head lets repeated field-1 occurrences merge into one MessageHead.
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.AuthRespMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          // status is read as a signed int32 varint, matching WriteInt32, so a ten-byte negative
          // encoding comes back as the same negative number.
          int value = reader.ReadInt32();
          obj.status = value;
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.AuthRespMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.arg = value;
          }
          break;
        }
        case 4: {
          if (obj == null) { obj = new PBMessage.AuthRespMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.token = value;
          }
          break;
        }
        case 5: {
          if (obj == null) { obj = new PBMessage.AuthRespMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.resources = value;
          }
          break;
        }
        case 6: {
          if (obj == null) { obj = new PBMessage.AuthRespMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.version = value;
          break;
        }
        case 7: {
          if (obj == null) { obj = new PBMessage.AuthRespMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.mcode = value;
          }
          break;
        }
        case 8: {
          if (obj == null) { obj = new PBMessage.AuthRespMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.apiKey = value;
          }
          break;
        }
        case 9: {
          if (obj == null) { obj = new PBMessage.AuthRespMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.appName = value;
          }
          break;
        }
        case 10: {
          if (obj == null) { obj = new PBMessage.AuthRespMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.companyName = value;
          }
          break;
        }
        // Unrecognised numbers, such as anything above 10, are kept as extension data on obj.
        default: {
          if (obj == null) { obj = new PBMessage.AuthRespMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    // An empty body still produces a fresh AuthRespMessageProBuf here.
    if (obj == null) { obj = new PBMessage.AuthRespMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads ChatMessage fields 1 to 23. Field 24, which OffChatMessage defines, has no case here and
  /// is kept as extension data, so an OffChatMessage payload read as ChatMessage keeps offend only
  /// in that form.
  /// </summary>
  private static PBMessage.ChatMessage Read(PBMessage.ChatMessage obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          // Head merge as in the other readers: the current head is the starting point for the
          // nested Read.
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.fromUserId = value;
          }
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.fromUserName = value;
          }
          break;
        }
        case 4: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.toUserId = value;
          }
          break;
        }
        case 5: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.toUserName = value;
          }
          break;
        }
        case 6: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          // ReadInt64 decodes the varint written by WriteInt64, so timeSend round-trips for any
          // long value, negative ones included.
          long value = reader.ReadInt64();
          obj.timeSend = value;
          break;
        }
        case 7: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.type = value;
          break;
        }
        case 8: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.content = value;
          }
          break;
        }
        case 9: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.objectId = value;
          }
          break;
        }
        case 10: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.fileName = value;
          }
          break;
        }
        case 11: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          // ReadBoolean decodes the varint written by WriteBoolean; since Write never sends false,
          // isEncrypt only changes when field 11 is present.
          bool value = reader.ReadBoolean();
          obj.isEncrypt = value;
          break;
        }
        case 12: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          obj.deleteTime = value;
          break;
        }
        case 13: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          bool value = reader.ReadBoolean();
          obj.isReadDel = value;
          break;
        }
        case 14: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          obj.fileSize = value;
          break;
        }
        case 15: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          obj.fileTime = value;
          break;
        }
        case 16: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          // ReadDouble consumes the 8 Fixed64 bytes; 0.0 and -0.0 never arrive from Write, because
          // it skips them, but NaN can.
          double value = reader.ReadDouble();
          obj.location_x = value;
          break;
        }
        case 17: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          double value = reader.ReadDouble();
          obj.location_y = value;
          break;
        }
        case 18: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.encryptType = value;
          break;
        }
        case 19: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.signature = value;
          }
          break;
        }
        case 20: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.other = value;
          }
          break;
        }
        case 21: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.subType = value;
          break;
        }
        case 22: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          // seqNo from field 22, decoded after its two-byte header.
          obj.seqNo = value;
          break;
        }
        case 23: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          obj.srvId = value;
          break;
        }
        // Field 24 lands here for ChatMessage, along with any other unknown number.
        default: {
          if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    // Zero-length ChatMessage bodies yield a fresh instance here.
    if (obj == null) { obj = new PBMessage.ChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads CommonErrorProBuf: head, code and arg, with unknown fields kept as extension data.
  /// </summary>
  private static PBMessage.CommonErrorProBuf Read(PBMessage.CommonErrorProBuf obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.CommonErrorProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.CommonErrorProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          // A negative code round-trips because ReadInt32 reverses the 64-bit sign extension done
          // by WriteInt32.
          obj.code = value;
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.CommonErrorProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.arg = value;
          }
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.CommonErrorProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    // An error message written with no fields set arrives as a zero-length body and is returned as
    // a fresh instance from this line.
    if (obj == null) { obj = new PBMessage.CommonErrorProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads CommonSuccessProBuf: head at 1 and seqNo at 2.
  /// </summary>
  private static PBMessage.CommonSuccessProBuf Read(PBMessage.CommonSuccessProBuf obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.CommonSuccessProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.CommonSuccessProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          // seqNo 150 arrives as 0x96 0x01 and is decoded back to 150.
          obj.seqNo = value;
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.CommonSuccessProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    if (obj == null) { obj = new PBMessage.CommonSuccessProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads ExitGroupMessageProBuf: head at 1 and jid at 2.
  /// </summary>
  private static PBMessage.ExitGroupMessageProBuf Read(PBMessage.ExitGroupMessageProBuf obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.ExitGroupMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.ExitGroupMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.jid = value;
          }
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.ExitGroupMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    if (obj == null) { obj = new PBMessage.ExitGroupMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads GroupMessageRespProBuf: head, jid, status and isExit.
  /// </summary>
  private static PBMessage.GroupMessageRespProBuf Read(PBMessage.GroupMessageRespProBuf obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.GroupMessageRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.GroupMessageRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.jid = value;
          }
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.GroupMessageRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.status = value;
          break;
        }
        case 4: {
          if (obj == null) { obj = new PBMessage.GroupMessageRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          bool value = reader.ReadBoolean();
          // isExit is assigned only when field 4 is present, which Write sends only for true.
          obj.isExit = value;
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.GroupMessageRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    if (obj == null) { obj = new PBMessage.GroupMessageRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads JoinGroupMessageProBuf: head, jid and seconds.
  /// </summary>
  private static PBMessage.JoinGroupMessageProBuf Read(PBMessage.JoinGroupMessageProBuf obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.JoinGroupMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.JoinGroupMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.jid = value;
          }
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.JoinGroupMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          // seconds is decoded as a long, matching WriteInt64.
          obj.seconds = value;
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.JoinGroupMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    if (obj == null) { obj = new PBMessage.JoinGroupMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads a MessageHead body; called by every head-carrying reader with the enclosing message's
  /// current head, and by Deserialize key 8 for a top-level head.
  /// </summary>
  private static PBMessage.MessageHead Read(PBMessage.MessageHead obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          // When the caller passes an existing head this branch is skipped and fields go into that
          // instance, which is how two field-1 occurrences merge.
          if (obj == null) { obj = new PBMessage.MessageHead(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.from = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.MessageHead(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.to = value;
          }
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.MessageHead(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.messageId = value;
          }
          break;
        }
        case 4: {
          if (obj == null) { obj = new PBMessage.MessageHead(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          // chatType is read as an int32 varint; a later field 4 overwrites an earlier one.
          obj.chatType = value;
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.MessageHead(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          // Unknown fields inside the head are stored on the head, not on the enclosing message.
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    // A zero-length head sub-item still yields a new MessageHead, which the caller then assigns.
    if (obj == null) { obj = new PBMessage.MessageHead(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads MessageReceiptStatusProBuf: head, status and messageId.
  /// </summary>
  private static PBMessage.MessageReceiptStatusProBuf Read(PBMessage.MessageReceiptStatusProBuf obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.MessageReceiptStatusProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.MessageReceiptStatusProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.status = value;
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.MessageReceiptStatusProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.messageId = value;
          }
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.MessageReceiptStatusProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    if (obj == null) { obj = new PBMessage.MessageReceiptStatusProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads OffChatMessage fields 1 to 24: the same cases as the ChatMessage reader plus offend at
  /// 24. It is also the element reader for PullGroupMessageRespProBuf.messageList.
  /// </summary>
  private static PBMessage.OffChatMessage Read(PBMessage.OffChatMessage obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          // Head merge, starting from the current messageHead.
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.fromUserId = value;
          }
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.fromUserName = value;
          }
          break;
        }
        case 4: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.toUserId = value;
          }
          break;
        }
        case 5: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.toUserName = value;
          }
          break;
        }
        case 6: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          obj.timeSend = value;
          break;
        }
        case 7: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.type = value;
          break;
        }
        case 8: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.content = value;
          }
          break;
        }
        case 9: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.objectId = value;
          }
          break;
        }
        case 10: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.fileName = value;
          }
          break;
        }
        case 11: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          bool value = reader.ReadBoolean();
          obj.isEncrypt = value;
          break;
        }
        case 12: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          obj.deleteTime = value;
          break;
        }
        case 13: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          bool value = reader.ReadBoolean();
          obj.isReadDel = value;
          break;
        }
        case 14: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          obj.fileSize = value;
          break;
        }
        case 15: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          obj.fileTime = value;
          break;
        }
        case 16: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          double value = reader.ReadDouble();
          // location_x comes from 8 fixed bytes after header 0x81 0x01.
          obj.location_x = value;
          break;
        }
        case 17: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          double value = reader.ReadDouble();
          obj.location_y = value;
          break;
        }
        case 18: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.encryptType = value;
          break;
        }
        case 19: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.signature = value;
          }
          break;
        }
        case 20: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.other = value;
          }
          break;
        }
        case 21: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.subType = value;
          break;
        }
        case 22: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          obj.seqNo = value;
          break;
        }
        case 23: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          obj.srvId = value;
          break;
        }
        case 24: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          bool value = reader.ReadBoolean();
          // offend is set only when field 24 is present, which Write sends only for true.
          obj.offend = value;
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    // Empty OffChatMessage bodies produce a fresh instance here.
    if (obj == null) { obj = new PBMessage.OffChatMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads PingMessageProBuf; apart from the head, every field is kept as extension data.
  /// </summary>
  private static PBMessage.PingMessageProBuf Read(PBMessage.PingMessageProBuf obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.PingMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.PingMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    // An empty ping body ends here with a fresh instance.
    if (obj == null) { obj = new PBMessage.PingMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads PullBatchGroupMessageReqProBuf: head at 1, jidList entries at 2, endTime at 3.
  /// </summary>
  private static PBMessage.PullBatchGroupMessageReqProBuf Read(PBMessage.PullBatchGroupMessageReqProBuf obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.PullBatchGroupMessageReqProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.PullBatchGroupMessageReqProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          var newList0 = obj.jidList ?? new System.Collections.Generic.List<string>();
          // reader.FieldNumber is the number of the header just consumed, 2, and is kept to
          // recognise further entries of the same list.
          int nextField0 = reader.FieldNumber;
          // do/while takes the value for the header already read first; TryReadFieldHeader then
          // consumes the next header only if it is also field 2, and leaves any other number for
          // the outer loop. Three consecutive jid entries are thus read in one pass of this case.
          do {
            newList0.Add(reader.ReadString());
          } while (reader.TryReadFieldHeader(nextField0));
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.PullBatchGroupMessageReqProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          // endTime is decoded as a long.
          long value = reader.ReadInt64();
          obj.endTime = value;
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.PullBatchGroupMessageReqProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    if (obj == null) { obj = new PBMessage.PullBatchGroupMessageReqProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads PullGroupMessageRespProBuf: messageId at 1, jid at 2, count at 3 as a long, and
  /// OffChatMessage elements at 4; it has no head case.
  /// </summary>
  private static PBMessage.PullGroupMessageRespProBuf Read(PBMessage.PullGroupMessageRespProBuf obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.PullGroupMessageRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.messageId = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.PullGroupMessageRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.jid = value;
          }
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.PullGroupMessageRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          obj.count = value;
          break;
        }
        case 4: {
          if (obj == null) { obj = new PBMessage.PullGroupMessageRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          var newList0 = obj.messageList ?? new System.Collections.Generic.List<PBMessage.OffChatMessage>();
          // Field number 4, saved to match later element headers.
          int nextField0 = reader.FieldNumber;
          do {
            // Each element is its own length-delimited region, opened and closed around one Read.
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            // The element Read starts from null, so each element is a fresh OffChatMessage rather
            // than a merge into the previous one.
            var newElem0 = Read((PBMessage.OffChatMessage)null, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            newList0.Add(newElem0);
          } while (reader.TryReadFieldHeader(nextField0));
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.PullGroupMessageRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    // A zero-length body yields a fresh instance here.
    if (obj == null) { obj = new PBMessage.PullGroupMessageRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads PullMessageHistoryRecordReqProBuf: head, jid, size, startTime and endTime.
  /// </summary>
  private static PBMessage.PullMessageHistoryRecordReqProBuf Read(PBMessage.PullMessageHistoryRecordReqProBuf obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordReqProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordReqProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.jid = value;
          }
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordReqProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          // size is an int32; a later field 3 overwrites an earlier one.
          obj.size = value;
          break;
        }
        case 4: {
          if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordReqProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          obj.startTime = value;
          break;
        }
        case 5: {
          if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordReqProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          // endTime is decoded as a long from field 5.
          obj.endTime = value;
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordReqProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordReqProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads PullMessageHistoryRecordRespProBuf: messageId, jid, chatType, ChatMessage elements at 4,
  /// and count at 5 as an int.
  /// </summary>
  private static PBMessage.PullMessageHistoryRecordRespProBuf Read(PBMessage.PullMessageHistoryRecordRespProBuf obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.messageId = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.jid = value;
          }
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.chatType = value;
          break;
        }
        case 4: {
          if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          var newList0 = obj.messageList ?? new System.Collections.Generic.List<PBMessage.ChatMessage>();
          // Field number 4, saved so consecutive element headers are read in one pass.
          int nextField0 = reader.FieldNumber;
          do {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            // Elements are read with the ChatMessage reader starting from null, so each is a new
            // instance, and an element carrying field 24 keeps it as extension data.
            var newElem0 = Read((PBMessage.ChatMessage)null, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            newList0.Add(newElem0);
          } while (reader.TryReadFieldHeader(nextField0));
          break;
        }
        case 5: {
          if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          // count is read as an int32 here, matching WriteInt32 in this type's writer.
          obj.count = value;
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    if (obj == null) { obj = new PBMessage.PullMessageHistoryRecordRespProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads RoomMsgReadMessage: head at 1, jid at 2, content at 3.
  /// </summary>
  private static PBMessage.RoomMsgReadMessage Read(PBMessage.RoomMsgReadMessage obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.RoomMsgReadMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          PBMessage.MessageHead tmpField0 = obj.messageHead;
          PBMessage.MessageHead value;
          {
            ProtoBuf.SubItemToken token_ = ProtoBuf.ProtoReader.StartSubItem(reader);
            var newField0 = Read(tmpField0, reader);
            ProtoBuf.ProtoReader.EndSubItem(token_, reader);
            value = newField0;
          }
          if ((object)value != null) {
            obj.messageHead = value;
          }
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.RoomMsgReadMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.jid = value;
          }
          break;
        }
        case 3: {
          if (obj == null) { obj = new PBMessage.RoomMsgReadMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.content = value;
          }
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.RoomMsgReadMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    if (obj == null) { obj = new PBMessage.RoomMsgReadMessage(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Reads ServerReqMessageProBuf: type at 1 and content at 2. Field 1 here is an int32 varint, not
  /// the nested head used by most other types.
  /// </summary>
  private static PBMessage.ServerReqMessageProBuf Read(PBMessage.ServerReqMessageProBuf obj, ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new PBMessage.ServerReqMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.type = value;
          break;
        }
        case 2: {
          if (obj == null) { obj = new PBMessage.ServerReqMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          if (value != null) {
            obj.content = value;
          }
          break;
        }
        default: {
          if (obj == null) { obj = new PBMessage.ServerReqMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        }
      }
    }
    
    if (obj == null) { obj = new PBMessage.ServerReqMessageProBuf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Called with the key from GetKeyImpl. Each case number is the knownTypes index, so the casts
  /// are valid only while the two orders match.
  /// </summary>
  protected override void Serialize(int key, object value, ProtoWriter writer){
    switch(key) {
      // Key 0 is AuthMessage because it is first in knownTypes; each case follows the same rule.
      case 0: Write((PBMessage.AuthMessage)value, writer); break;
      case 1: Write((PBMessage.AuthRespMessageProBuf)value, writer); break;
      case 2: Write((PBMessage.ChatMessage)value, writer); break;
      case 3: Write((PBMessage.CommonErrorProBuf)value, writer); break;
      case 4: Write((PBMessage.CommonSuccessProBuf)value, writer); break;
      case 5: Write((PBMessage.ExitGroupMessageProBuf)value, writer); break;
      case 6: Write((PBMessage.GroupMessageRespProBuf)value, writer); break;
      case 7: Write((PBMessage.JoinGroupMessageProBuf)value, writer); break;
      case 8: Write((PBMessage.MessageHead)value, writer); break;
      case 9: Write((PBMessage.MessageReceiptStatusProBuf)value, writer); break;
      case 10: Write((PBMessage.OffChatMessage)value, writer); break;
      case 11: Write((PBMessage.PingMessageProBuf)value, writer); break;
      case 12: Write((PBMessage.PullBatchGroupMessageReqProBuf)value, writer); break;
      case 13: Write((PBMessage.PullGroupMessageRespProBuf)value, writer); break;
      case 14: Write((PBMessage.PullMessageHistoryRecordReqProBuf)value, writer); break;
      case 15: Write((PBMessage.PullMessageHistoryRecordRespProBuf)value, writer); break;
      case 16: Write((PBMessage.RoomMsgReadMessage)value, writer); break;
      case 17: Write((PBMessage.ServerReqMessageProBuf)value, writer); break;
      // Unmatched keys, -1 included, write nothing and raise no error here.
      default: break;
    }
  }
  /// <summary>
  /// value is the existing instance to merge into, or null for a fresh one; the key picks the Read
  /// overload by the same index rule as Serialize.
  /// </summary>
  protected override object Deserialize(int key, object value, ProtoReader reader){
    switch(key) {
      // A null value stays null through the cast, which makes the Read overload create a new
      // instance.
      case 0: return Read((PBMessage.AuthMessage)value, reader);
      case 1: return Read((PBMessage.AuthRespMessageProBuf)value, reader);
      case 2: return Read((PBMessage.ChatMessage)value, reader);
      case 3: return Read((PBMessage.CommonErrorProBuf)value, reader);
      case 4: return Read((PBMessage.CommonSuccessProBuf)value, reader);
      case 5: return Read((PBMessage.ExitGroupMessageProBuf)value, reader);
      case 6: return Read((PBMessage.GroupMessageRespProBuf)value, reader);
      case 7: return Read((PBMessage.JoinGroupMessageProBuf)value, reader);
      case 8: return Read((PBMessage.MessageHead)value, reader);
      case 9: return Read((PBMessage.MessageReceiptStatusProBuf)value, reader);
      case 10: return Read((PBMessage.OffChatMessage)value, reader);
      case 11: return Read((PBMessage.PingMessageProBuf)value, reader);
      case 12: return Read((PBMessage.PullBatchGroupMessageReqProBuf)value, reader);
      case 13: return Read((PBMessage.PullGroupMessageRespProBuf)value, reader);
      case 14: return Read((PBMessage.PullMessageHistoryRecordReqProBuf)value, reader);
      case 15: return Read((PBMessage.PullMessageHistoryRecordRespProBuf)value, reader);
      case 16: return Read((PBMessage.RoomMsgReadMessage)value, reader);
      case 17: return Read((PBMessage.ServerReqMessageProBuf)value, reader);
      // Unknown keys return null instead of throwing.
      default: return null;
    }
  }
}

#pragma warning restore 1591, 0612
