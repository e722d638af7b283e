/*
 * Holds the UI references and timer state for one player slot, along with three ratio constants
 * for the head, volume and expression animations. The class declares fields only and no methods.
 */
using DG.Tweening;
using GameCode.Scripts.Manager;
using UnityEngine;

public class PlayerItem : MonoBehaviour
{

    private const float HeadVolumeRatio = 1.55F;
    private const float HeadRatio = 1.28F;
    private const float ExpressionRatio = 1.37f;

    private int m_Pos;
    private UIImage u_Icon;
    private UIText u_Name, u_Charm;
    private UIImage u_CharmContainer;
    private UIButton u_Btn;
    private GameObject u_Mask;
    private SvgaComponent u_HeadIcon, u_HeadVolume;
    private GmTimer m_VolumeTimer;
    private UIButton u_BtnSingerControl;
    private GameObject u_lcok, u_Join, u_loading;
    private GameObject u_Top;
    SvgaComponent _expression;
}
