/*
 * Shows a message dialog whose text comes from the string given to Open. OnShow dispatches the
 * splash event with 0 and writes the text; the back button closes the dialog, dispatches the
 * splash event with 1 and stops the game.
 */
using UnityEngine;
using WolfKill;

public class DlgWkLock : DlgBase {
  public static DlgWkLock _ins = new DlgWkLock();

  string paramss;
  public override void Open (System.Action closeF, Transform trs, object param) {
    // A param that is not a string becomes null through as.
    paramss = param as string;
    base.LoadPrefab("DlgWkLock", closeF, trs, "");
  }

  public override void Clear() {
    base.Clear();
  }

  public override void OnInit(GameObject Go) {
    GameObject[] objs = m_Dlg.relatedGameObject;
    m_Cmp["info"] = objs[0].GetComponent<UIText>();
    SetEvent(10, 100, OnBackClick);
  }

  public override void OnHide(int Code) {
    base.OnHide(Code);
  }

  public override void OnShow() {
    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOWWOLF_SPLASH", 0);
    base.OnShow();
    Tp<UIText>.Get(m_Cmp["info"]).text = paramss;
  }

  void OnBackClick(int a, object b) {
    Close();
    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOWWOLF_SPLASH", 1);
    WolfKillGame.Instance.StopGame();
  }


}
