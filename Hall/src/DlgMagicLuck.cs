/// <summary>
/// Same as DlgMagicLove apart from the prefab: it loads DlgMagicLuck and fills both labels from the
/// diamond and money strings.
/// </summary>
public class DlgMagicLuck : DlgMagic
{
    public static DlgMagicLuck _ins = new DlgMagicLuck();
    protected override string prefabName { get { return "DlgMagicLuck"; } }

    protected override void SetMoneyInfo(object b = null)
    {
        Tp<UIText>.Get(m_Cmp["Text_Diamond"]).SetText(TW_PlayerMod.Inst.m_MoneyInfo.diamond_str);
        Tp<UIText>.Get(m_Cmp["Text_Magic"]).SetText(TW_PlayerMod.Inst.m_MoneyInfo.money_str);
    }
}
