/// <summary>
/// The device values the native side reports one at a time (the dataType of a GetAndroidData
/// request and the subType of its answer).
/// </summary>
public enum AndroidUniqueInfoType
{
    IMEI = 1,
    AndroidId = 2,
    Mac = 3,
    Oaid = 4,
    SubChannel = 6,
    Ipv6 = 7,
}
