/*
 * Polls RoomMod every frame. When the deluxe role-head flag is set, it dispatches
 * UI_RefreshRoomSettingRoleHead with DeluxeImgCover and then clears the flag while holding
 * RoomMod's LockObject.
 */
using IxsaRa;
using UnityEngine;

public class CheckDeluxeRoomRoleHeadUrlUpdate : MonoBehaviour
{
    private void Update()
    {
        if (Singleton<WolfKill.RoomMod>.Inst.IsDeluxeRoomRoleHeadUpdate)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshRoomSettingRoleHead", Singleton<WolfKill.RoomMod>.Inst.DeluxeImgCover);
            lock (Singleton<WolfKill.RoomMod>.Inst.LockObject)
            {
                Singleton<WolfKill.RoomMod>.Inst.IsDeluxeRoomRoleHeadUpdate = false;
            }
        }
    }
}
