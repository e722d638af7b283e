/*
 * Plays the lottery animation after a draw and then opens a reward dialog for its results.
 * LotteryAnimData carries the draw result and the draw count, passed to Open as its parameter.
 */
using UnityEngine;

public class LotteryAnimData
{
    public GetDoLotteryData GetDoLotteryData;
    public int Num;
}

public class DlgLotteryAnim : DlgBase
{
    public static DlgLotteryAnim _ins = new DlgLotteryAnim();
    
    private GetDoLotteryData _getDoLotteryData;
    private SvgaComponent _svga;
    private LotteryAnimData _lotteryAnimData;

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            _lotteryAnimData = param as LotteryAnimData;
        }
        base.LoadPrefab("DlgLotteryAnim", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        GameObject[] objs = m_Dlg.relatedGameObject;
        _svga = objs[0].GetComponent<SvgaComponent>();
    }

    public override void OnShow()
    {
        base.OnShow();
        // Asks the pet view to refresh before the animation starts.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetView", null);
        _svga.PlaySvga(IxsaRa.Singleton<TW_PetMod>.Inst.LotterySvgaUrl,null, 1, () =>
        {
            Close();
            // Ten or more draws open the multi-reward dialog, fewer the single one; both receive
            // the draw's result list.
            if (_lotteryAnimData.Num >= 10)
            {
                DlgPetCongratulationRewardMore._ins.Open(null, null, _lotteryAnimData.GetDoLotteryData.list);
            }
            else
            {
                DlgPetCongratulatiionReward._ins.Open(null, null, _lotteryAnimData.GetDoLotteryData.list);
            }
        });
    }
}
