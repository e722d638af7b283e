#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

/// <summary>Holder for reflection information generated from common.proto</summary>
public static class CommonReflection {

  #region Descriptor
  /// <summary>
  /// Returns the field set by the static constructor. The CLR runs that constructor before the
  /// first access, so callers get a built descriptor or, if building failed, a
  /// TypeInitializationException.
  /// </summary>
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  /// <summary>
  /// Assigned exactly once, in the static constructor, and never replaced afterwards.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Runs once per app domain, and the CLR guards it against concurrent first use. Any exception
  /// thrown here makes every later touch of the class fail with TypeInitializationException.
  /// </summary>
  static CommonReflection() {
    // The chunks are concatenated into one base64 text and decoded into the serialized descriptor
    // bytes. A malformed chunk makes FromBase64String throw FormatException, which surfaces
    // through the static-constructor failure described above.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "Cgxjb21tb24ucHJvdG8ipQEKC0lQdXNoTVFEYXRhEhEKCWNoYW5uZWxJZBgB",
          "IAEoBRIQCghzZXJ2ZXJJZBgCIAEoBRIRCglhY2NvdW50SWQYAyABKAUSDAoE",
          "Y29kZRgEIAEoBRIKCgJpZBgFIAEoAxISCgppc0NhbGxiYWNrGAYgASgIEhEK",
          "CWVycm9yQ29kZRgHIAEoBRIPCgdtZXNzYWdlGAggASgJEgwKBGRhdGEYCSAB",
          "KAwiBwoFRW1wdHkiLAoIR2FtZUluZm8SDgoGcm9vbUlkGAEgASgJEhAKCHNl",
          "cnZlcklkGAIgASgFIiQKE0dhbWVVc2VySW5mb1JlcXVlc3QSDQoFdG9rZW4Y",
          "ASABKAkiVQoMR2FtZVVzZXJJbmZvEgsKA3VpZBgBIAEoBRIOCgZhdmF0YXIY",
          "AiABKAkSEAoIbmlja25hbWUYAyABKAkSFgoOaGVhZEJveEljb25VUkwYBCAB",
          "KAkiMAoQTWFza1dvcmRDaGVja0FzaxIMCgR3b3JkGAEgASgJEg4KBnVzZXJJ",
          "ZBgCIAEoBSIlChBNYXNrV29yZENoZWNrQW5zEhEKCWlzU3VjY2VzcxgBIAEo",
          "CCJECghFdmVudE1zZxIOCgZ1c2VySWQYASABKAUSEQoJZXZlbnRUeXBlGAIg",
          "ASgJEhUKDWpzb25FdmVudERhdGEYAyABKAwiTwoUU1lOQ19ST09NVVNFUl9T",
          "VEFUVVMSEQoJcGxheWVyVUlEGAEgASgFEhQKDHBsYXllclN0YXR1cxgCIAEo",
          "BRIOCgZyb29taWQYAyABKAkiSgoSU1lOQ19VU0VSX1BBWV9ST0xFEhEKCXBs",
          "YXllclVJRBgBIAEoBRIQCghnYW1lVHlwZRgCIAEoBRIPCgdwYXlSb2xlGAMg",
          "ASgFIiwKC1NDRXJyb3JDb2RlEgwKBGNvZGUYASABKAUSDwoHbWVzc2FnZRgC",
          "IAEoCSJQChpDU1BsYXRmb3JtSGVhcnRiZWF0UmVxdWVzdBIOCgZyb29tSWQY",
          "ASABKAUSEAoIZ2FtZVR5cGUYAiABKAUSEAoIY21kRXZlbnQYAyABKAkiZAob",
          "U0NQbGF0Zm9ybUhlYXJ0YmVhdFJlc3BvbnNlEg4KBnJvb21JZBgBIAEoBRIQ",
          "CghnYW1lVHlwZRgCIAEoBRIQCghjbWRFdmVudBgDIAEoCRIRCgl0aW1lc3Rh",
          "bXAYBCABKAMi1wEKGlNDR2FtZU92ZXJCYXRjaFVwZGF0ZVNjb3JlEg8KB3Jv",
          "b21OdW0YASABKAUSDgoGZ2FtZUlkGAMgASgJEh0KBHR5cGUYBCABKA4yDy5H",
          "YW1lUmF0aW5nVHlwZRI1CgV1c2VycxgFIAMoCzImLlNDR2FtZU92ZXJCYXRj",
          "aFVwZGF0ZVNjb3JlLlVzZXJzRW50cnkSFAoMYmF0dGxlUmVjb3JkGAYgASgJ",
          "GiwKClVzZXJzRW50cnkSCwoDa2V5GAEgASgFEg0KBXZhbHVlGAIgASgFOgI4",
          "ASJaCg9DcmVkaXRDaGFuZ2VNc2cSDwoHcm9vbU51bRgBIAEoBRIOCgZnYW1l",
          "SWQYAiABKAMSJgoLY2hhbmdlSW5mb3MYAyADKAsyES5DcmVkaXRDaGFuZ2VJ",
          "bmZvIlMKEENyZWRpdENoYW5nZUluZm8SDgoGdXNlcklkGAEgASgFEiAKBmNy",
          "ZWRpdBgCIAMoCzIQLkNyZWRpdE9yZGVySW5mbxINCgV0b2tlbhgDIAEoCSIu",
          "Cg9DcmVkaXRPcmRlckluZm8SCwoDZGVjGAEgASgFEg4KBnJlYXNvbhgCIAEo",
          "BSImChNVc2VyTWF4TGV2ZWxSZXF1ZXN0Eg8KB3VzZXJJZHMYASABKAUiMQoM",
          "VXNlck1heExldmVsEg8KB3VzZXJJZHMYASABKAUSEAoIbWF4TGV2ZWwYAiAB",
          "KAUqwAEKCUVycm9yQ29kZRILCgdERUZBVUxUEAASEgoOU0lFX0RPV05fRVJS",
          "T1IQARIRCg1TVEFORFVQX0VSUk9SEAISDAoIQkFOX1JPT00QAxIUChBNT05F",
          "WV9OT1RfRU5PVUdIEAQSDQoJUEFSQU1fSUxMEAUSFAoQQ1JFRElUX09VVF9M",
          "SU1JVBAKEiIKHkNSRURJVF9EQUlMWV9DQU5fQlVZX09VVF9MSU1JVBALEhIK",
          "DVVOX0tOT1dfRVJST1IQ5wcqhAEKDkdhbWVSYXRpbmdUeXBlEgsKB1VQX05P",
          "TkUQABIPCgtVUF9HQU1FX0VORBABEg8KC1VQX01WUF9MSUtFEAMSEAoMVVBf",
          "R0FNRV9UQVNLEAQSFQoRVVBfU0VBU09OX0lOSEVSSVQQBRIaChZVUF9RVUVT",
          "VElPTl9BTkRfQU5TV0VSEAZCPwojY29tLnR1d2FuLnNvY2tldC5zZXJ2ZXIu",
          "Y29udHJhY3QucGJaGG1zZy9wcm90by9zcGFjZUtpbGxQcm90b2IGcHJvdG8z"));
    // The empty array means this descriptor imports no other proto files. In the type-info tree,
    // the enum array and the message list must follow the declaration order inside the descriptor,
    // and each name array maps fields, in order, to CLR properties. SCGameOverBatchUpdateScore
    // alone carries a nested array holding a single null, meaning one nested message descriptor
    // under it has no CLR class bound to it.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(new[] {typeof(global::ErrorCode), typeof(global::GameRatingType), }, null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::IPushMQData), global::IPushMQData.Parser, new[]{ "ChannelId", "ServerId", "AccountId", "Code", "Id", "IsCallback", "ErrorCode", "Message", "Data" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Empty), global::Empty.Parser, null, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::GameInfo), global::GameInfo.Parser, new[]{ "RoomId", "ServerId" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::GameUserInfoRequest), global::GameUserInfoRequest.Parser, new[]{ "Token" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::GameUserInfo), global::GameUserInfo.Parser, new[]{ "Uid", "Avatar", "Nickname", "HeadBoxIconURL" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::MaskWordCheckAsk), global::MaskWordCheckAsk.Parser, new[]{ "Word", "UserId" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::MaskWordCheckAns), global::MaskWordCheckAns.Parser, new[]{ "IsSuccess" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::EventMsg), global::EventMsg.Parser, new[]{ "UserId", "EventType", "JsonEventData" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::SYNC_ROOMUSER_STATUS), global::SYNC_ROOMUSER_STATUS.Parser, new[]{ "PlayerUID", "PlayerStatus", "Roomid" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::SYNC_USER_PAY_ROLE), global::SYNC_USER_PAY_ROLE.Parser, new[]{ "PlayerUID", "GameType", "PayRole" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::SCErrorCode), global::SCErrorCode.Parser, new[]{ "Code", "Message" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::CSPlatformHeartbeatRequest), global::CSPlatformHeartbeatRequest.Parser, new[]{ "RoomId", "GameType", "CmdEvent" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::SCPlatformHeartbeatResponse), global::SCPlatformHeartbeatResponse.Parser, new[]{ "RoomId", "GameType", "CmdEvent", "Timestamp" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::SCGameOverBatchUpdateScore), global::SCGameOverBatchUpdateScore.Parser, new[]{ "RoomNum", "GameId", "Type", "Users", "BattleRecord" }, null, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
          new pbr::GeneratedClrTypeInfo(typeof(global::CreditChangeMsg), global::CreditChangeMsg.Parser, new[]{ "RoomNum", "GameId", "ChangeInfos" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::CreditChangeInfo), global::CreditChangeInfo.Parser, new[]{ "UserId", "Credit", "Token" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::CreditOrderInfo), global::CreditOrderInfo.Parser, new[]{ "Dec", "Reason" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::UserMaxLevelRequest), global::UserMaxLevelRequest.Parser, new[]{ "UserIds" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::UserMaxLevel), global::UserMaxLevel.Parser, new[]{ "UserIds", "MaxLevel" }, null, null, null, null)
        }));
  }
  #endregion
}

#endregion Designer generated code
