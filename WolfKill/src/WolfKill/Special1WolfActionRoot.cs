/*
 * Builds a role-picking panel for a skill from two components. SniperWolfActionRoot.InitRoot
 * stores the cancel and confirm callbacks, clones ItemTemplate once for each role ID in
 * TableBoardMod.RoleChooseInfo and adds a SniperWolfChooseItem to each clone. It then calls
 * OnClickRoleItem(0) to start with no choice. Each item click calls OnClickRoleItem, which
 * highlights the matching item and writes the chosen ID into SkillMod.SpecialSkillParam. Disabling
 * the panel removes the button listeners and destroys the clones.
 */
using DG.Tweening;
using LitJson;
using SelveVia;
using IxsaRa;
using IxsaRa.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;
using WolfKill.Config;
namespace WolfKill
{
		public class SniperWolfChooseItem : MonoBehaviour
		{
		    public GameObject ChooseBg;
		    public UIText RoleName;
		    public Button ClikcBtn;
		    public int RoleId;
		    public Action<int> ClickAction;
		    public void InitItem(int roleId, Action<int> click)
		    {
		        // Depends on the clone's layout: child 0 is the selection highlight, child 1 holds
		        // the name text, and the root carries the Button.
		        ChooseBg = transform.GetChild(0).gameObject;
		        RoleName = transform.GetChild(1).GetComponent<UIText>();
		        ClikcBtn = gameObject.GetComponent<Button>();
		        RoleId = roleId;
		        var conf = ConfTableRoleBase.Get(RoleId);
		        RoleName.text = conf.nickname;
		        ClickAction = click;
		        // Clearing first keeps a re-initialised item from firing the callback more than
		        // once per click.
		        ClikcBtn.onClick.RemoveAllListeners();
		        // The lambda reads ClickAction and RoleId when the click happens, not when the
		        // listener is added.
		        ClikcBtn.onClick.AddListener(()=>ClickAction?.Invoke(RoleId));
		    }

		    public void CheckIfClick(int roleId)
		    {
		        // For example, passing 0 hides every highlight unless some role ID is 0.
		        ChooseBg.SetActive(roleId == RoleId);
		    }
		}
		
		public class SniperWolfActionRoot : MonoBehaviour
		{
		    public UIButton ConfirmBtn;
		    public UIButton GiveUpBtn;
		    public GameObject BtnRoot;
		    public GameObject ItemTemplate;
		    public Transform ItemRoot;

		    private Action CancelAction;
		    private Action ConfirmAction;
		    private List<SniperWolfChooseItem> AllItemTemplate;
		    
		    private void OnEnable()
		    {
		        // OnDisable removes all listeners, so repeated enable and disable cycles do not
		        // stack duplicate handlers.
		        ConfirmBtn.onClick.AddListener(OnClickConfirm);
		        GiveUpBtn.onClick.AddListener(OnClickGiveUp);
		    }

		    private void OnDisable()
		    {
		        ConfirmBtn.onClick.RemoveAllListeners();
		        GiveUpBtn.onClick.RemoveAllListeners();
		        // The clones are destroyed on disable, so InitRoot must run again after
		        // re-enabling to rebuild the list.
		        ClearAllTemplate();
		    }

		    private void ClearAllTemplate()
		    {
		        if (AllItemTemplate != null)
		        {
		            for (int i = 0; i < AllItemTemplate.Count; i++)
		            {
		                // DestroyImmediate removes the clones at once rather than at the end of
		                // the frame, before the list is cleared.
		                DestroyImmediate(AllItemTemplate[i].gameObject);
		            }
		            AllItemTemplate.Clear();
		        }
		    }
		    
		    public void InitRoot(Action cancelSkillAction,Action confirmAction)
		    {
		        CancelAction = cancelSkillAction;
		        ConfirmAction = confirmAction;
		        InitAllItem();
		        // Starting from 0 clears every highlight and sets SpecialSkillParam to null, so
		        // confirm does nothing until a role is picked.
		        OnClickRoleItem(0);
		    }

		    public void SetButtonRoot(bool show)
		    {
		        BtnRoot.SetActive(show);
		    }

		    private void OnClickConfirm()
		    {
		        // Confirm requires both that the skill mod reports a selected target and that a
		        // role parameter is set.
		        if (!Singleton<SkillMod>.Inst.CheckIfSkillSelectTarget()) return;
		        if (Singleton<SkillMod>.Inst.SpecialSkillParam == null) return;
                ConfirmAction?.SafeInvoke();
            }

		    private void OnClickGiveUp()
		    {
                CancelAction?.SafeInvoke();
            }

		    private void InitAllItem()
		    {
		        ClearAllTemplate();
		        var roleChooseInfo = Singleton<TableBoardMod>.Inst.RoleChooseInfo;
		        // When RoleChooseInfo is null, no items are built and the panel stays empty.
		        if (roleChooseInfo != null)
		        {
		            AllItemTemplate = new List<SniperWolfChooseItem>(roleChooseInfo.Count);		            
		            for (int i = 0; i < roleChooseInfo.Count; i++)
		            {
		                var roleId = roleChooseInfo[i];
		                var clone = Instantiate(ItemTemplate, ItemRoot);
		                var chooseItem = clone.AddComponent<SniperWolfChooseItem>();
		                chooseItem.InitItem(roleId, OnClickRoleItem);
                        // The clone is activated explicitly, so the template itself can stay
                        // hidden.
                        clone.SetActive(true);
		                AllItemTemplate.Add(chooseItem);
		            }
		        }
		    }

		    private void OnClickRoleItem(int roleId)
		    {
			for (int i = 0; AllItemTemplate != null && i < AllItemTemplate.Count; i++)
		        {
		            AllItemTemplate[i].CheckIfClick(roleId);
		        }
		        // For example, roleId 12 stores "12", while 0 or any negative ID stores null.
		        Singleton<SkillMod>.Inst.SpecialSkillParam = roleId <= 0 ? null : roleId.ToString();
		    }
		    
		}
		
}
