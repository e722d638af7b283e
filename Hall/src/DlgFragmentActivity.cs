/*
 * Shows up to three activity links taken from TW_ShopMode's FragmentActiveList. OnShow writes each
 * entry's title into a text slot and stores its URL. Clicking a slot opens the stored URL through
 * RALBETOR.OpenWebView. Buttons 1 and 2 only close the dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameCode.Scripts.Manager;


public class DlgFragmentActivity : DlgBase
    
{
    public static DlgFragmentActivity _ins = new DlgFragmentActivity();
    
    private GameObject _activity1;
    private GameObject _activity2;
    private GameObject _activity3;
    /// <summary>
    /// Set in OnShow; a null or empty URL makes the matching click do nothing.
    /// </summary>
    private string _activity1Url;
    private string _activity2Url;
    private string _activity3Url;
    
    public override void Open(Action closeF, Transform trs, object param)
    {
        // Unlike the shop dialogs, this one does not push its name onto UINameStack.
        LoadPrefab("DlgFragmentActivity", closeF, trs);
    }
    
    public override void OnInit(GameObject go)
    {
        GameObject[] array = m_Dlg.relatedGameObject;
        _activity1 = array[0];
        _activity2 = array[1];
        _activity3 = array[2];
        // Events 1 and 2 both close the dialog; 100, 200 and 300 map to the first, second and
        // third activity slots.
        SetEvent(10, 1, OnConfirm);
        SetEvent(10, 2, OnConfirm);
        SetEvent(10, 100, OnActivity1Click);
        SetEvent(10, 200, OnActivity2Click);
        SetEvent(10, 300, OnActivity3Click);
    }
    
    public override void OnShow()
    {
        base.OnShow();
        List<FragmentActive> fragmentActiveList = IxsaRa.Singleton<TW_ShopMode>.Inst.FragmentActiveList;
        // Fills the first one, two or three slots according to the list length. Entries after the
        // third are ignored. Slots beyond the list length keep their earlier active state and URL,
        // and an empty list changes nothing.
        if(fragmentActiveList.Count >= 3)
        {
            _activity1.SetActive(true);
            _activity2.SetActive(true);
            _activity3.SetActive(true);
            _activity1.GetComponent<UIText>().SetText(fragmentActiveList[0].title);
            _activity2.GetComponent<UIText>().SetText(fragmentActiveList[1].title);
            _activity3.GetComponent<UIText>().SetText(fragmentActiveList[2].title);
            _activity1Url = fragmentActiveList[0].url;
            _activity2Url = fragmentActiveList[1].url;
            _activity3Url = fragmentActiveList[2].url;
            return;
        }
        if(fragmentActiveList.Count >= 2)
        {
            _activity1.SetActive(true);
            _activity2.SetActive(true);
            _activity1.GetComponent<UIText>().SetText(fragmentActiveList[0].title);
            _activity2.GetComponent<UIText>().SetText(fragmentActiveList[1].title);
            _activity1Url = fragmentActiveList[0].url;
            _activity2Url = fragmentActiveList[1].url;
            return;
        }
        if(fragmentActiveList.Count >= 1)
        {
            _activity1.SetActive(true);
            _activity1.GetComponent<UIText>().SetText(fragmentActiveList[0].title);
            _activity1Url = fragmentActiveList[0].url;
            return;
        }
    }
    
    private void OnActivity1Click(int a, object b)
    {
        Debugger.Log("OnActivity1Click:" + _activity1Url);
        if(!string.IsNullOrEmpty(_activity1Url))
        {
            RALBETOR.OpenWebView(_activity1Url, "", 0);
        }
    }
    
    private void OnActivity2Click(int a, object b)
    {
        if(!string.IsNullOrEmpty(_activity2Url))
        {
            RALBETOR.OpenWebView(_activity2Url, "", 0);
        }
    }
    
    private void OnActivity3Click(int a, object b)
    {
        if(!string.IsNullOrEmpty(_activity3Url))
        {
            RALBETOR.OpenWebView(_activity3Url, "", 0);
        }
    }
    
    private void OnConfirm(int a, object b)
    {
        Close();
    }
}
