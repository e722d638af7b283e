/// <summary>
/// 服装类型，男装还是女装
/// </summary>
public enum SexType
{
    /// <summary>
    /// No member is 0, so default(SexType) is an unnamed value.
    /// </summary>
    man = 1,
    woman = 2,
    boy = man,
    SEX_MALE = man,
}
