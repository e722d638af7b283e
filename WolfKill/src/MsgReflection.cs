#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

/// <summary>Holder for reflection information generated from msg.proto</summary>
public static class MsgReflection {

  #region Descriptor
  /// <summary>File descriptor for msg.proto</summary>
  public static pbr::FileDescriptor Descriptor {
    // The getter takes no lock and never rebuilds. Safety on the first call comes from the runtime
    // rule that a static constructor runs once, before any static member is accessed. Every call
    // returns the same instance, so callers can compare descriptors by reference. If the static
    // constructor threw, each access raises TypeInitializationException rather than returning
    // null.
    get { return descriptor; }
  }
  /// <summary>
  /// Only the static constructor assigns this field. It is null just until that constructor
  /// completes, and no read through Descriptor can happen before that point.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// The steps run in a fixed order: the text is decoded, the bytes are parsed, and only then is
  /// the field assigned. If decoding or parsing fails, the exception escapes the static constructor
  /// and type initialization fails. The type then stays unusable instead of exposing a half-built
  /// descriptor.
  /// </summary>
  static MsgReflection() {
    // string.Concat joins the literal chunks into one base64 string before decoding. The chunk
    // boundaries only keep lines short and carry no meaning. Any edit must leave the joined text
    // valid base64, meaning a length that is a multiple of four and '=' padding only at the very
    // end. Otherwise Convert.FromBase64String throws FormatException, which callers see as
    // TypeInitializationException. The decoded bytes are the serialized descriptor data that
    // FromGeneratedCode expects.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "Cgltc2cucHJvdG8qyjEKBU1zZ0lkEg4KCk1zZ0lkX05vbmUQABIKCgZDU0F1",
          "dGgQARIKCgZTQ0F1dGgQAhISCg5TQ1NuYXBzaG90RGF0YRADEg8KC1NDVGFi",
          "bGVJbmZvEAQSEwoPU0NUaW1lU3RhZ2VJbmZvEAUSGQoVU0NBbGxvd1VzZVNr",
          "aWxsTm90aWNlEAYSEgoOU0NSb2xlQnVmZkluZm8QBxIVChFDU1VzZVNraWxs",
          "UmVxdWVzdBAIEhYKElNDVXNlU2tpbGxSZXNwb25zZRAJEhkKFVNDUm9sZVNr",
          "aWxsRWZmZWN0SW5mbxAKEg4KClNDR2FtZU92ZXIQCxIWChJTQ1NlbGVjdFJv",
          "bGVOb3RpY2UQDBIXChNDU1NlbGVjdFJvbGVSZXF1ZXN0EA0SGAoUU0NTZWxl",
          "Y3RSb2xlUmVzcG9uc2UQDhIRCg1DU1ZvdGVSZXF1ZXN0EA8SFgoSU0NWb3Rl",
          "UmVzdWx0Tm90aWNlEBASDwoLU0NQaGFzZUluZm8QERIRCg1TQ1NwZWFrTm90",
          "aWNlEBISDwoLQ1NIZWFydGJlYXQQExIPCgtTQ0hlYXJ0YmVhdBAUEhQKEFND",
          "TGFzdFdvcmROb3RpY2UQFRIbChdDU1NraWxsU2VsZWN0VGFyZ2V0U0hvdxAW",
          "EhsKF1NDU2tpbGxTZWxlY3RUYXJnZXRTSG93EBcSFQoRU0NSb2xlRGVhdGhO",
          "b3RpY2UQGhIeChpTQ1BoYXNlRW5kVGltZU1vZGlmeU5vdGljZRAbEhQKEFND",
          "Vm90YWJsZVNlYXRJRHMQHBIOCgpTQ1JvbGVJbmZvEB0SEQoNQ1NFbmRPZlNw",
          "ZWVjaBAeEhEKDUNTQWJhbmRvblZvdGUQHxIcChhTQ1BoYXNlU3RyRGljdGlv",
          "bmFyeUluZm8QIBIXChNEYW1hZ2VDb25kaXRpb25TaG93ECESEgoOQ1NTbmFw",
          "c2hvdERhdGEQIhIRCg1TQ0VuZE9mU3BlZWNoECMSEwoPU0NTcGVlY2hDaGFu",
          "bmVsECQSGwoXU0NTdHJEaWN0aW9uYXJ5SGludEluZm8QJRIYChRTQ1ZvdGVU",
          "aWNrZXRUeXBlU2hvdxAmEhIKDlNDUGhhc2VFbmRJbmZvECcSEgoOQ1NCYXR0",
          "bGVSZWNvcmQQKBISCg5TQ0JhdHRsZVJlY29yZBApEhIKDlNDRHJhd1JvbGVJ",
          "bmZvECoSGQoVQ1NTZW5kQmFycmFnZTJSb29tUmVxECsSGgoWU0NTZW5kQmFy",
          "cmFnZTJSb29tUmVzcBAsEhgKFENTR2l2ZVVwU2tpbGxSZXF1ZXN0EC0SGQoV",
          "U0NHaXZlVXBTa2lsbFJlc3BvbnNlEC4SHAoYQ1NQb2xpY2VTZWxlY3RTcGVh",
          "a09yZGVyEC8SHAoYU0NQb2xpY2VTZWxlY3RTcGVha09yZGVyEDASFgoSU0NO",
          "b3RpZnlQb2xpY2VJbmZvEDESFgoSQ1NQb2xpY2VXYXRlckJyZWFrEDISFgoS",
          "U0NQb2xpY2VXYXRlckJyZWFrEDMSEgoOU0NQb2xpY2VQS0luZm8QNBIUChBD",
          "U1N1cGVyaW9yUG9saWNlEDUSFAoQU0NTdXBlcmlvclBvbGljZRA2EhcKE1ND",
          "UHVibGlzaFBvbGljZUluZm8QNxITCg9TQ0JhZGdlTG9zc0luZm8QOBIUChBD",
          "U1R1cm5PdmVyUG9saWNlEDkSFAoQU0NUdXJuT3ZlclBvbGljZRA6EhIKDkNT",
          "Q29tcGVsUG9saWNlEDsSEgoOU0NDb21wZWxQb2xpY2UQPBIRCg1TQ1VzZXJM",
          "aW5lTnRmED0SEQoNQ1NDb3VuY2lsSW5mbxA+EhEKDVNDQ291bmNpbEluZm8Q",
          "PxIWChJDU1Jvb21Db21wbGFpbnRSZXEQQBIXChNTQ1Jvb21Db21wbGFpbnRS",
          "ZXNwEEESHwobQ1NSb29tVG9FeGFtaW5lQ29tcGxhaW50UmVxEEISIAocU0NS",
          "b29tVG9FeGFtaW5lQ29tcGxhaW50UmVzcBBDEhkKFU5URkNvbXBsYWludFRv",
          "RXhhbWluZRBEEhUKEUNTSW5jclRpbWVSZXF1ZXN0EEUSFgoSU0NJbmNyVGlt",
          "ZVJlc3BvbnNlEEYSGQoVU0NUYWJsZVJvbGVJbmZvVG9Xb2xmEEcSEwoPQ1NT",
          "cGVha1N0YXJ0UmVxEEgSFAoQU0NTcGVha1N0YXJ0UmVzcBBJEhkKFVNDUm9s",
          "ZURlYXRoTm90aWNlTGlzdBBKEhEKDVNDUmFua0xldmVsVXAQSxIYChRTQ1Nw",
          "ZWVjaENoYW5uZWxDb2NvcxBMEhMKD0NTQ2xpY2tTcGVha1JlcRBNEhQKEFND",
          "Q2xpY2tTcGVha1Jlc3AQThIVChFDU1NldFNwZWFrVHlwZVJlcRBPEhYKElND",
          "U2V0U3BlYWtUeXBlUmVzcBBQEhIKDlNDU2Vhc29uUmV3YXJkEFESGQoVU0NU",
          "cmlhbFZvdGFibGVTZWF0SURzEFISFgoSQ1NUcmlhbFZvdGVSZXF1ZXN0EFMS",
          "FgoSQ1NUcmlhbEFiYW5kb25Wb3RlEFQSGwoXU0NUcmlhbFZvdGVSZXN1bHRO",
          "b3RpY2UQVRIdChlTQ1RyaWFsVm90ZVRpY2tldFR5cGVTaG93EFYSEAoMQ1NQ",
          "bGF5ZXJBbmltEFcSEAoMU0NQbGF5ZXJBbmltEFgSGQoVQ1NDb250ZXN0Q29t",
          "cGxhaW50UmVxEFkSGgoWU0NDb250ZXN0Q29tcGxhaW50UmVzcBBaEhEKDUNT",
          "Tm9taW5hdGVSZXEQWxISCg5TQ05vbWluYXRlUmVzcBBcEhYKElNDTm90aWZ5",
          "RnJlZVNwZWVjaBBdEhMKD1NDRW5kRnJlZVNwZWVjaBBeEhMKD1NDTm90aWZ5",
          "TWVzc2FnZRBfEhEKDUNTUHJpdmF0ZUNoYXQQYBIRCg1TQ1ByaXZhdGVDaGF0",
          "EGESGAoUQ1NSZW1vdmVDaGF0UmVkUG9pbnQQYhIYChRTQ1JlbW92ZUNoYXRS",
          "ZWRQb2ludBBjEhsKF1NDVGFibGVHb29kUm9sZU5vU2VsZWN0EGQSFwoTU0NI",
          "YW5kaW5nUmVzdWx0U2hvdxBlEhMKD0NTV1dVc2VyT3V0R2FtZRBmEhMKD1ND",
          "V1dVc2VyT3V0R2FtZRBnEhsKF1NDSW5jclNwZWFrVGltZVJlc3BvbnNlEGgS",
          "GAoUU0NSb2xlSW52aXRlUmVzcG9uc2UQaRIRCgxTQ1JvbGVOb3RpZnkQ9QMS",
          "EQoMU0NYdW5mZWlJbmZvEPcDEhUKEENTVm9pY2VSZWNvZ25pemUQ+AMSEwoO",
          "Q1NPbkJhY2tHcm91bmQQ+gMSEAoLU0NHYW1lUG9wVXAQ+wMSFAoPU0NHYW1l",
          "Tm90aWZ5TXNnEPwDEhwKF0NTUXVpdFJvb20yTG9iYnlSZXF1ZXN0EIUHEh0K",
          "GFNDUXVpdFJvb20yTG9iYnlSZXNwb25zZRCGBxIcChdDU0NsaWVudFNldHRp",
          "bmdzUmVxdWVzdBCHBxIYChNDU1dXUmVwb3J0T3BlblZvaWNlENcHEhoKFVND",
          "UXVpY2tHYW1lT3ZlclJlc3VsdBDYBxIYChNTQ1Jlc3RhcnRHYW1lUmVzdWx0",
          "ENkHEhsKFkNTUXVpY2tHYW1lT3ZlclJlcXVlc3QQ2gcSHAoXU0NRdWlja0dh",
          "bWVPdmVyUmVzcG9uc2UQ2wcSGQoUQ1NSZXN0YXJ0R2FtZVJlcXVlc3QQ3AcS",
          "GgoVU0NSZXN0YXJ0R2FtZVJlc3BvbnNlEN0HEhQKD0NTV1dSZXBvcnRWb2lj",
          "ZRDeBxIVChBTQ1dXQXZhdGFyVXBkYXRlEN8HEhgKE1NDQ291bmNpbEluZm9V",
          "cGRhdGUQ4AcSGQoUU0NXV0ZlZWRCYWNrRWZmZWN0SUQQ4QcSEgoNU0NHYW1l",
          "RGVzdHJveRDiBxIWChFTQ1Blcm1hbmVudFJlZFRpcBDjBxISCg1TQ05vdGlj",
          "ZVN0YWdlEOQHEgwKB1NDVG9hc3QQ5QcSFAoPQ1NPbmxpbmVSZXF1ZXN0EOYH",
          "EhQKD0NTUm9vbVN0YXJ0R2FtZRDnBxIUCg9TQ050Zk5ld0JhcnJhZ2UQ6QcS",
          "HgoZU0NCcm9hZGNhc3RRdWl0Um9vbTJMb2JieRDqBxIbChZJUm9vbVBsYXRm",
          "b3JtR2FtZVN0YXJ0EKEfEhkKFElSb29tUGxhdGZvcm1HYW1lRW5kEKIfEiEK",
          "HElSb29tUGxhdGZvcm1HYW1lR2V0VXNlckluZm8Qox8SIwoeSVJvb20yUGxh",
          "dGZvcm1NYXNrV29yZENoZWNrQXNrEKQfEiMKHklSb29tMlBsYXRmb3JtTWFz",
          "a1dvcmRDaGVja0FucxClHxIbChZJUm9vbTJQbGF0Zm9ybUV2ZW50TXNnEKcf",
          "EhgKE0lSb29tMlVzZXJTdGF0dXNNc2cQqB8SGQoUSVJvb20yVXNlclBheVJv",
          "bGVNc2cQqR8SHwoaSVJvb20yUGxhdGZvcm1DcmVkaXRDaGFuZ2UQqh8SIgod",
          "SVJvb20yUGxhdGZvcm1HZXRVc2VyTWF4TGV2ZWwQqx8SFAoPQ1NQbGF0Zm9y",
          "bUxvZ2luEIknEhQKD1NDUGxhdGZvcm1Mb2dpbhCKJxIWChFTQ1Jvb21Pd25l",
          "ckNoYW5nZRCLJxIOCglTQ1NpdERvd24QjCcSDgoJU0NTdGFuZFVwEI0nEhIK",
          "DVNDU3RhdGVDaGFuZ2UQjicSDAoHU0NSZWFkeRCPJxIOCglTQ1VuUmVhZHkQ",
          "kCcSEAoLU0NTdGFydEdhbWUQkScSDgoJQ1NTaXREb3duEJInEg4KCUNTU3Rh",
          "bmRVcBCTJxIMCgdDU1JlYWR5EJQnEg4KCUNTVW5SZWFkeRCVJxIQCgtDU1N0",
          "YXJ0R2FtZRCWJxIQCgtDU09uQ29ubmVjdBCXJxIQCgtTQ09uQ29ubmVjdBCY",
          "JxIPCgpDU01ldGVSb29tEJknEg8KClNDTWV0ZVJvb20QmicSEgoNQ1NWb2lj",
          "ZVN0YXR1cxCbJxISCg1TQ1ZvaWNlU3RhdHVzEJwnEhAKC1NDT25OZXdHYW1l",
          "EJ0nEhEKDENTdFRvU3RhbmRVcBCeJxIRCgxTQ3RUb1N0YW5kVXAQnycSFAoP",
          "U0NBdWRpZW5jZUNvdW50EKAnEhMKDkNTQXVkaWVuY2VMaXN0EKEnEhMKDlND",
          "QXVkaWVuY2VMaXN0EKInEhEKDENTQ3JlYXRlUm9vbRCjJxIRCgxTQ0NyZWF0",
          "ZVJvb20QpCcSFQoQU0NHYW1lVHlwZUNoYW5nZRClJxIRCgxDU01ldGVSb29t",
          "VjIQpicSEAoLQ1NTaXREb3duVjIQpycSEAoLQ1NTdGFuZFVwVjIQqCcSDgoJ",
          "Q1NSZWFkeVYyEKknEhAKC0NTVW5SZWFkeVYyEKonEhIKDUNTU3RhcnRHYW1l",
          "VjIQqycSEgoNQ1NPbkNvbm5lY3RWMhCsJxIUCg9DU0ZldGNoVGFza0RhdGEQ",
          "rScSFAoPU0NGZXRjaFRhc2tEYXRhEK4nEhUKEENTVGFrZVRhc2tSZXdhcmQQ",
          "rycSFQoQU0NUYWtlVGFza1Jld2FyZBCwJxIQCgtTQ0Vycm9yQ29kZRCxJxIS",
          "Cg1TQ1NlcnZlckJyb2FkELInEh8KGlNDR2FtZU92ZXJCYXRjaFVwZGF0ZVNj",
          "b3JlELonEiEKHENTRHJlYW1TcGlyaXRVc2VTa2lsbFJlcXVlc3QQuycSHgoZ",
          "Q1NCYXR0bGVSZWNvcmRJbmZvUmVxdWVzdBC8JxIfChpTQ0JhdHRsZVJlY29y",
          "ZEluZm9SZXNwb25zZRC9JxIXChJDU0JhdHRsZVJlY29yZEJ5SWQQvicSFwoS",
          "U0NCYXR0bGVSZWNvcmRCeUlkEL8nEiAKG0NTUGxhdGZvcm1CdXlDcmVkaXRT",
          "Y29yZVJlcRDIJxIhChxTQ1BsYXRmb3JtQnV5Q3JlZGl0U2NvcmVSZXNwEMkn",
          "EhUKEFNDU2hvd0dvb2RFZmZlY3QQyycSFgoRU0NTaG93RW1vamlFZmZlY3QQ",
          "zCcSEgoNQ1NLaWNrUmVxdWVzdBDNJxITCg5TQ0tpY2tSZXNwb25zZRDOJxIV",
          "ChBTQ1RXRW50ZXJSb29tUmV0EOwnEhcKElNDV1dSb29tSW52aXRhdGlvbhDt",
          "JxIXChJTQ1dXUm9vbVF1aWNrTWF0Y2gQ7icSEgoNU0NXV1VzZXJDakJ0bhDv",
          "JxIRCgxTQ0tpY2tOb3RpZnkQjS4SGQoUU0NQZXJtYW5lbnRSb29tU2NvcmUQ",
          "ji4SHgoZU0NJbnN1ZmZpY2llbnRDcmVkaXRTY29yZRCPLhINCghTQ0NEVGlt",
          "ZRCQLhIZChRTQ0dhbWVFbmRTaG93UGFja2FnZRCRLhIYChNTQ1dXRGlhbW9u",
          "ZEV4Q29pbklEEJIuEhgKE1NDV1dTaG93QWN0aXZpdHlCdG4Qky4SFQoQU0NX",
          "V0NvaW5DaGFuZ2VJRBCULhIVChBTQ1dXQ2hhbmdlU2VydmVyEJUuEhUKEFND",
          "V1dQdXRPbkRyZXNzSUQQli4SGgoVU0NXV0FjaGlldmVtZW50UmVzdWx0EJcu",
          "EhYKEVNDV1dHcmFkaW5nVXBkYXRlEJguEhEKDFNDVFdPbmxpbmVJRBCZLhIW",
          "ChFTQ1dXUmVmcmVzaFRhc2tJZBCaLhIOCglDU1RXTGVhdmUQmy4SEwoOU0NX",
          "V1NpdERvd25SZXQQnC4SEwoOU0NXV0Jvc3NJbmZvSUQQnS4SEwoOQ1NXV0p1",
          "bXBUb1Jvb20Qni4SGQoUU0NXV1VzZXJQbGF5Um9sZUluZm8Qny4SFAoPU0NH",
          "ZXRDaGVzdFNraWxsEKAuEg8KClNDTXV0ZVVzZXIQoS4SFwoSU0NIZWFkSWNv",
          "bk1pbmlUZXh0EKIuEhIKDVNDSnNvbk1lc3NhZ2UQwD4SFgoRQ1NQbGF0Zm9y",
          "bVZlcnNpb24Q8S4SFgoRU0NQbGF0Zm9ybVZlcnNpb24Q8i4SHwoaQ1NQbGF0",
          "Zm9ybUhlYXJ0YmVhdFJlcXVlc3QQuU4SIAobU0NQbGF0Zm9ybUhlYXJ0YmVh",
          "dFJlc3BvbnNlELpOEhkKFENTV1dCb3NzQ3JlYXRlRGVza0lEEPhOEhkKFFND",
          "V1dCb3NzQ3JlYXRlRGVza0lEEPlOEhwKF1NDV1dCb3NzQ3JlYXRlRGVza0lE",
          "UmV0EPpOEh0KGFNDV1dCb3NzQ3JlYXRlRGVza1Jld2FyZBD7ThIhChxDU1dX",
          "QkNER2V0SW50ZXJydXB0UmV3YXJkVHh0EI1PEiEKHFNDV1dCQ0RHZXRJbnRl",
          "cnJ1cHRSZXdhcmRUeHQQjk8SGwoWQ1NXV0JDREludGVycnVwdFJld2FyZBCP",
          "TxIbChZTQ1dXQkNESW50ZXJydXB0UmV3YXJkEJBPEhYKEVNDV1dCZUxpa2Vk",
          "UmVzdWx0EMFPEh0KF0NTV1dSb29tQXVkaW9UZWFtSW52aXRlELDqARIdChdT",
          "Q1dXUm9vbUF1ZGlvVGVhbUludml0ZRCx6gESIwodQ1NXV1Jvb21BdWRpb1Rl",
          "YW1JbnZpdGVBbnN3ZXIQsuoBEh0KF1NDV1dSb29tQXVkaW9UZWFtU3RhdHVz",
          "ELPqARIeChhDU1dXUm9vbUF1ZGlvVGVhbURlc3Ryb3kQtOoBEh4KGFNDV1dS",
          "b29tQXVkaW9UZWFtRGVzdHJveRC16gESGAoSU0NXV1Jvb21JbmZvQ2hhbmdl",
          "ELbqARIWChBTQ1dXUm9vbUNoYXRJbmZvEMC4AhISCgxTQ1dXTWF0ZUluZm8Q",
          "wbgCEhgKEkNTV1dSZXR1cm5DaGF0cm9vbRDCuAISGAoSU0NXV1JldHVybkNo",
          "YXRyb29tEMO4AhIRCgtTQ1dXUm91dGVUbxDEuAISGQoTU0NXV0NvbnRlc3RN",
          "YXRlSW5mbxDFuAISGgoUU0NXV0NvbnRlc3RNYXRlU3RhcnQQxrgCEhcKEVND",
          "V1dDaGFtcGlvbnNoaXBzEMe4AhIbChVTQ1dXTWF0Y2hSb29tQ2hhdEluZm8Q",
          "yLgCEhQKDlNDV1dDU1Byb21vdGVkEMm4AhIUCg5DU1dXQ2FuY2VsTWF0ZRDK",
          "uAISFwoRU0NXV0NhbmNlbE1hdGVSZXQQy7gCEhQKDkNTV1dDU0NvbnRpdW5l",
          "EMy4AhIZChNTQ1dXRmlnaHRTdGFyVXBkYXRlEM24AhIcChZTQ1dXQ2hhdHJv",
          "b21XeENvZGVJbmZvEM64AhIRCgtTQ1BvcHVwVGlwcxDPuAISGgoUU0NOZXdT",
          "ZWFzb25Qb3BXaW5kb3cQ0LgCEhcKEVNDV1dNYXRjaFJ1bGVJbmZvENG4AhId",
          "ChdTQ1dXQ2xpZW50VmVyc2lvblVwZGF0ZRDQhgMSEQoLU0NHYW1lU2hhcmUQ",
          "tIcDEhUKD1NDR2FtZVNoYXJlSW5mbxC1hwMSGAoSU0NSb29tQWlCdXR0b25T",
          "aG93EJiIAxIeChhTQ1dXUmF0aW5nUGFzc3BvcnRSZWREb3QQmogDEhMKDVND",
          "R2FtZU9wZW5NaWMQoogDQj8KI2NvbS50dXdhbi5zb2NrZXQuc2VydmVyLmNv",
          "bnRyYWN0LnBiWhhtc2cvcHJvdG8vc3BhY2VLaWxsUHJvdG9iBnByb3RvMw=="));
    // FromGeneratedCode parses the bytes and links the file against the dependency descriptors it
    // is given. The empty array means nothing from other proto files can be resolved here, so the
    // data must not import any. GeneratedClrTypeInfo binds .NET types to the declarations in the
    // data. MsgId is passed as the single enum type, and the two nulls supply no further generated
    // types, so MsgId is the only .NET type tied to this descriptor.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(new[] {typeof(global::MsgId), }, null, null));
  }
  #endregion

}
#endregion Designer generated code
