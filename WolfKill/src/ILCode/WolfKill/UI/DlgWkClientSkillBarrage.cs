/*
 * Shows client-side barrages. While the dialog is shown, it listens for a show event carrying a
 * WkClientBarrageData and for a clear event. Each show event clones the template bubble, tracks
 * the clone in a list and places it in a fixed vertical lane chosen by how many bubbles are alive.
 * Once the lanes run out, it uses a random position instead. Finished bubbles remove and destroy
 * themselves through FinishAction.
 */
using System;
using System.Collections.Generic;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.Serialization;

namespace ILCode.WolfKill.UI
{
/// <summary>
/// Payload of the show event, passed field by field to BarrageItem.InitItemByClient. A seatId of
/// zero or less hides the seat badge.
/// </summary>
public class WkClientBarrageData
{
    public string text;
    public int seatId;
    public string headIcon;
    public string headBoxIcon;
}

public class DlgWkClientSkillBarrage : DlgBase
{
    public static DlgWkClientSkillBarrage _ins = new DlgWkClientSkillBarrage();
    private Transform _arean;
    private UIInputField _inputField;
    private BarrageItem _templateItem;
    private LinkedList<GameObject> _allBarrage = new LinkedList<GameObject>();
    private bool IfopenField = false;
    private List<float> _posYConf = new List<float>();

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgWkClientSkillBarrage", closeF, trs, "");
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("ShowRoleInviteClientBarrage", OnGetClientNewBarrage);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("ClearRoleInviteClientBarrage", OnClearClientBarrage);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("ShowRoleInviteClientBarrage", OnGetClientNewBarrage);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("ClearRoleInviteClientBarrage", OnClearClientBarrage);
    }


    public override void OnInit(GameObject Go)
    {
        GameObject[] goArr = m_Dlg.relatedGameObject;
        _arean = goArr[0].transform;
        // Unlike DlgWkBarrage, the template is at index 1 here and no input field is read.
        _templateItem = goArr[1].GetComponent<BarrageItem>();

        InitPosYCfg();
    }
    
    public override void OnDestroy()
    {
        base.OnDestroy();
        ClearAllBarrage();
    }

    private void InitPosYCfg()
    {
        _posYConf.Clear();
        // Seven lanes that alternate outward from the centre in steps of 200.
        _posYConf.Add(0);
        _posYConf.Add(200);
        _posYConf.Add(-200);
        _posYConf.Add(400);
        _posYConf.Add(-400);
        _posYConf.Add(600);
        _posYConf.Add(-600);
    }
    
    void OnGetClientNewBarrage(object obj)
    {
        var msgContent = obj as WkClientBarrageData;
        if (msgContent == null)
        {
            return;
        }

        var item = GameObject.Instantiate(_templateItem.gameObject, _templateItem.transform.parent).GetComponent<BarrageItem>();
        _allBarrage.AddLast(item.gameObject);
            
        item.InitItemByClient(msgContent.text, msgContent.seatId, msgContent.headIcon, msgContent.headBoxIcon,FinishAction);
        // The lane index is the live count minus one. For example, the first bubble gets lane 0 (y
        // 0), the seventh gets y -600, and an eighth gets random x and y. Finished bubbles shrink
        // the count, so a new bubble can get a lane index an older one still occupies.
        var posYIdx = this._allBarrage.Count - 1;
        if (posYIdx >= 0 && this._posYConf.Count > posYIdx)
        {
            var randomPosY = this._posYConf[posYIdx];
            item.StartMoveWithPosY(randomPosY, true);
        }
        else
        {
            item.StartMoveWithAllRand();
        }      
    }

    void FinishAction(GameObject gameObject)
    {
        _allBarrage.Remove(gameObject);
        GameObject.Destroy(gameObject);
    }

    void ClearAllBarrage()
    {
        foreach (var barrage in _allBarrage)
        {
            GameObject.Destroy(barrage);
        }
        _allBarrage.Clear();
    }
    
    void OnClearClientBarrage(object obj)
    {
        ClearAllBarrage();
    }
}
}
