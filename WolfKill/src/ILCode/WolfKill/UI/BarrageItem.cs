/*
 * Shows one floating text bubble: an init method fills its text, seat badge, avatar and optional
 * animated head frame, and a StartMove variant places and activates it. Update then slides it left
 * and counts down its lifetime. When the lifetime runs out, the bubble's GameObject is passed to
 * the finish callback given at init.
 */
using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using Selrevio;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using WolfKill;

namespace ILCode.WolfKill.UI
{
public class BarrageItem : MonoBehaviour
{
    public UITextMeshPro Text;
    public GamePlayerUIData UIData;
    public SvgaComponent headFrame;
    private Action<GameObject> FinishAction;
    /// <summary>
    /// Lifetime in seconds. Update subtracts frame time from it and fires FinishAction once it
    /// reaches zero or below.
    /// </summary>
    private float TotalMoveTime = 10;
    private bool _startMove = false;

    public void InitItem(SCNtfNewBarrage barrage, Action<GameObject> finish)
    {
        FinishAction = finish;
        string text = barrage.Barrage.TextBarrage.Msg;
        Text.text = text;
        // A seat ID of zero or less hides the seat badge instead of asking for a "seatIndex_0"
        // sprite.
        if (barrage.SeatID > 0)
        {
            UIData.SetSeatIndex($"seatIndex_{barrage.SeatID}");
            UIData.SeatIndex_Image.gameObject.SetActive(true);
        }
        else
        {
            UIData.SeatIndex_Image.gameObject.SetActive(false);
        }

        UIData.SetIcon(barrage.HeadIcon, false, false);
        if (barrage.HeadBoxIcon != string.Empty)
        {
            headFrame.gameObject.SetActive(true);
            headFrame.PlaySvga(barrage.HeadBoxIcon, null, 0, null);
        }
        else
        {
            headFrame.gameObject.SetActive(false);
        }
    }

    public void InitItemByClient(string text, int seatId, string headIcon, string headBoxIcon, Action<GameObject> finish)
    {
        FinishAction = finish;
        Text.text = text;
        if (seatId > 0)
        {
            UIData.SetSeatIndex($"seatIndex_{seatId}");
            UIData.SeatIndex_Image.gameObject.SetActive(true);
        }
        else
        {
            UIData.SeatIndex_Image.gameObject.SetActive(false);
        }

        UIData.SetIcon(headIcon, false, false);
        if (headBoxIcon != string.Empty)
        {
            headFrame.gameObject.SetActive(true);
            headFrame.PlaySvga(headBoxIcon, null, 0, null);
        }
        else
        {
            headFrame.gameObject.SetActive(false);
        }

    }

    public void StartMove()
    {
        // Unity's integer Random.Range excludes its upper bound, so y falls in -650 to 549, while
        // x starts at a fixed 300.
        int moveY = UnityEngine.Random.Range(-650, 550);
        float moveX = 300;
        DoStartMove(moveX, moveY);
    }

    private void DoStartMove(float startX, float startY)
    {
        _startMove = true;
        
        transform.rectTransform().anchoredPosition = new Vector3(startX, startY);
        gameObject.SetActive(true);
        StartCoroutine(RefreshLayout());
    }

    public void StartMoveWithPosY(float yRange, bool randX)
    {
        var x = 300f;
        if (randX)
        {
            int moveX = UnityEngine.Random.Range(-50, 50);
            x += moveX;
        }
        
        DoStartMove(x, yRange);
    }

    public void StartMoveWithAllRand()
    {
        var x = 300f;
        int moveX = UnityEngine.Random.Range(-50, 50);
        x += moveX;
        int moveY = UnityEngine.Random.Range(-650, 550);
        DoStartMove(x, moveY);
    }

    private IEnumerator RefreshLayout()
    {
        // Waits one frame, then turns the object off and on again so its components rerun
        // OnDisable and OnEnable after the new text and position are set.
        yield return null;
        
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    private void Update()
    {
        if (_startMove)
        {
            transform.position -= Vector3.right * (Time.deltaTime * 1);
            TotalMoveTime -= Time.deltaTime;
        }

        // The lifetime only falls while moving, but this check runs every frame. After expiry the
        // callback fires on each later frame until the object is destroyed or disabled.
        if (TotalMoveTime <= 0)
        {
            FinishAction?.Invoke(gameObject);
        }
    }
}
}
