/*
 * Shows the star-grade description dialog from its prefab, with closing as its only action. OnInit
 * runs the base init and InitObject, which reads the prefab's object array, then binds event id -1
 * to Close.
 */
using UnityEngine;

public class DlgWKDeluxeStarGradeDesc : DlgBase {
  public static DlgWKDeluxeStarGradeDesc _ins = new DlgWKDeluxeStarGradeDesc();

  UIText title;

  UIText firstTitle;

  UIText firstDesc;

  UIText secondTitle;

  UIText secondDesc;

  Transform contentTrans;

  GameObject cellDarkItem;

  GameObject cellLightItem;

  Transform panelContent;

  UIText bottomDesc;
  /// <summary>
  /// The param is ignored; only the prefab is loaded.
  /// </summary>
  public override void Open (System.Action closeF, Transform trs, object param) {
    LoadPrefab("DlgWKDeluxeStarGradeDesc", closeF, trs, "");
  }

  public override void OnInit(GameObject go) {
    base.OnInit(go);
    InitObject();
    SetEvent(10, -1, OnCancelBtnClick);
  }

  void InitObject() {
    GameObject[] objs = m_Dlg.relatedGameObject;
  }

  public override void OnShow() {
    base.OnShow();
    
  }

  void OnCancelBtnClick(int a, object b) {
    Close();
  }


}
