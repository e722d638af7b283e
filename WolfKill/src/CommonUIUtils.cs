/*
 * Static UI helpers used by dialogs and widgets: clearing and relaying out child hierarchies,
 * opening the singleton toast, confirm, wait and day-tip dialogs through their _ins instances,
 * formatting seconds and large counts for display, and running short DOTween pop-in and pop-out
 * animations. Dialog helpers turn string ids into text with WkStrHelper.GetSafeStr, and the int
 * overloads hand off to the string overloads. The icon helper picks an SVGA player or a GIF image
 * from the URL, then resizes the GIF once loading finishes. Apart from the tweens, timers and
 * coroutines each helper starts, no state is kept between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;
using Object = UnityEngine.Object;

public static class CommonUIUtils
{
    public static void DestroyChild(Transform tran)
    {
        // Enumerating a Transform yields only direct children. Object.Destroy takes effect at the
        // end of the frame, so the children stay in the hierarchy until then.
        foreach (Transform child in tran)
        {
            Object.Destroy(child.gameObject);
        }
    }
    
    /// <summary>
    /// Wraps the text in a rich-text color tag, with color given as hex without '#':
    /// "Hi".SetColor("ff0000") gives "&lt;color=#ff0000&gt;Hi&lt;/color&gt;".
    /// </summary>
    public static string SetColor(this string str, string color)
    {
        return string.Format("<color=#{0}>{1}</color>", color, str);
    }

    public static void ForceRebuildLayoutImmediate(Transform trans)
    {
        // GetComponentsInChildren also checks the root itself and skips inactive objects by
        // default.
        var arLayoutGroup = trans.GetComponentsInChildren<LayoutGroup>();
        if (arLayoutGroup == null)
        {
            return;
        }

        for (int i = 0; i < arLayoutGroup.Length; i++)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(arLayoutGroup[i].GetComponent<RectTransform>());
        }
    }
    
    /// <summary>
    /// Maps a count to a fixed value: more than 6 gives 6, exactly 4 gives 2, and anything else
    /// gives 3, so 5 or 0 gives 3.
    /// </summary>
    public static int GetLeftCount(int count)
    {
        if (count > 6)
            return 6;
        if (count == 4)
            return 2;
        return 3;
    }
    
    public static void  ShowToast(string tip)
    {
        // A null or empty tip opens nothing.
        if (string.IsNullOrEmpty(tip))
        {
            return;
        }
        DlgWkMessage._ins.Open(null,null,tip);
    }
    
    public static void  ShowToast(int strId)
    {
        CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(strId));
    }
    
    /// <summary>
    /// Each callback is wrapped in a lambda, so a null action does nothing when its button is
    /// pressed. rightFunc comes before the optional leftFunc.
    /// </summary>
    public static void ShowDialogCommon(string descStr,int leftStrId,int rightStrId,Action rightFunc, Action leftFunc = null)
    {
        var param = new DialogCommonParam()
        {
            text = descStr,
            leftBtnText = WkStrHelper.GetSafeStr(leftStrId),
            rightBtnText = WkStrHelper.GetSafeStr(rightStrId),
            leftBtnAction = () => { leftFunc?.Invoke(); },
            rightBtnAction = () => { rightFunc?.Invoke(); }
        };
        DialogCommon._ins.Open(null,null,param);  
    }
    
    public static void ShowDialogCommon(int descStrId,int leftStrId,int rightStrId,Action rightFunc, Action leftFunc = null)
    {
        CommonUIUtils.ShowDialogCommon( WkStrHelper.GetSafeStr(descStrId),leftStrId, rightStrId, rightFunc, leftFunc);
    }
    
    /// <summary>
    /// Pads each part to two digits and does not cap hours: 3725 gives "01:02:05", 125 gives
    /// "02:05", 45 gives "00:45" and 360000 gives "100:00:00".
    /// </summary>
    public static string GetFormatTime(long secondTime)
    {
        if (secondTime <= 0)
        {
            return $"00:00";
        }
    
        float allMinute = secondTime / 60f;
        float allHour = secondTime / 3600f;
    
        if (allHour >= 1)
        {
            return $"{GetBaseTemplate(Mathf.FloorToInt(allHour))}:{GetBaseTemplate(Mathf.FloorToInt((secondTime % 3600) / 60f))}:{GetBaseTemplate(Mathf.FloorToInt(secondTime % 60))}";
        }

        if (allMinute >= 1)
        {
            return $"{GetBaseTemplate(Mathf.FloorToInt(allMinute))}:{GetBaseTemplate(Mathf.FloorToInt(secondTime % 60))}";
        }
        
        return $"00:{GetBaseTemplate(secondTime)}";
    }
    
    private static string GetBaseTemplate(long time)
    {
        return time > 9 ? $"{time}" : $"0{time}";
    }

    /// <summary>
    /// Seconds are dropped. One hour or more uses template 10190076 with hours and minutes (3725
    /// gives 1 and 2). Otherwise template 10190075 is used with whole minutes, so 90 gives 1 and
    /// anything under a minute gives 0.
    /// </summary>
    public static string GetFormatTime_BossInfo(long secondTime)
    {
        if (secondTime <= 0)
        {
            return string.Format(WkStrHelper.GetSafeStr(10190075),0);;
        }
    
        float allMinute = (float)secondTime / 60;
        float allHour = (float)secondTime / 3600;
    
        if (allHour >= 1)
        {
            return string.Format(WkStrHelper.GetSafeStr(10190076),Mathf.FloorToInt(allHour),Mathf.FloorToInt((secondTime % 3600) / 60));
        }
        if (allMinute >= 1)
        {
            return string.Format(WkStrHelper.GetSafeStr(10190075),Mathf.FloorToInt(allMinute));
        }
        
        return string.Format(WkStrHelper.GetSafeStr(10190075),0);
    }
    
    /// <summary>
    /// Scales the window from 0.7 up to 1 over 0.1s. A given bg fades from transparent to alpha
    /// 178/255 at the same time, because Join runs both tweens together. The callback runs after
    /// both finish. With a null object, the callback runs at once.
    /// </summary>
    public static void DoPopShowAnimation(GameObject gameObject, UIImage bg = null, Action callback = null)
    {
        void ShowAnim()
        {
            callback?.Invoke();
        }
        if (gameObject == null)
        {
            ShowAnim();
            return;
        }
        gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        
        // 缩放和透明度动画
        Sequence tw = DOTween.Sequence();
        if (bg != null)
        {
            bg.color = new Color(0, 0, 0, 0);
            tw.Join(DG.Tweening.ShortcutExtensions46.DOFade(bg, 178.0f / 255.0f, 0.1f).SetEase(Ease.InSine));
        }
        tw.Join(gameObject.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.InSine));
        tw.AppendCallback(ShowAnim);
        tw.Play();
    }
    
    /// <summary>
    /// Mirrors the show animation: the bg fades to 0 while the window shrinks to 0.7 over 0.1s,
    /// then the callback runs. A null window runs the callback at once.
    /// </summary>
    public static void DoPopCloseAnimation(GameObject popWindow, UIImage bg, Action callback = null)
    {
        void HideAnim()
        {
            callback?.Invoke();
        }

        if (popWindow == null)
        {
            HideAnim();
            return;
        }

        Sequence s = DOTween.Sequence();
        if (bg != null)
        {
            s.Join(DG.Tweening.ShortcutExtensions46.DOFade(bg, 0, 0.1f).SetEase(Ease.OutSine));
        }
        s.Join(popWindow.transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 0.1f).SetEase(Ease.OutSine));
        s.Play().AppendCallback(HideAnim);
    }
    
    /// <summary>
    /// The wait dialog gets its arguments by position: duration first, then resolved text. The
    /// overload below passes only the duration.
    /// </summary>
    public static void ShowLoading(float t, int strId) {
        DlgWkWait._ins.Open(null, null, new object[]
        {
            t, 
            WkStrHelper.GetSafeStr(strId)
        });
    }

    /// <summary>
    /// The seven entries must stay in this order, because DlgWKMessageDayTip.Open reads them by
    /// index. target is the PlayerPrefs key written when the day toggle is on.
    /// </summary>
    public static void ShowMessageBoxByDay(string title, string content, Action ok = null, string _ok = "", Action cancle = null, string _cancle = "", string target = "messageTip")
    {
        DlgWKMessageDayTip._ins.Open(null, null, new object[7]
        {
            title,
            content,
            ok,
            _ok,
            cancle,
            _cancle,
            target
        });
    }
	
    public static void HideLoading() {
        DlgWkWait._ins.Close();
    }
    
    public static void ShowLoading(float t) {
        DlgWkWait._ins.Open(null, null, new object[]
        {
            t
        });
    }

    /// <summary>
    /// Adds today's date as yyyyMMdd and the user id to the prefix, so the key changes every day
    /// and for every user.
    /// </summary>
    public static string GetPlayerPrefs_key(string str) {
        return str + DateTime.Today.ToString("yyyyMMdd") + WolfKillGame.Instance.GetUserID();
    }
    
    /// <summary>
    /// Starts only if no tween is already running on this transform, which stops repeated calls
    /// from stacking spins. Two 0.5s half-turns loop forever, and SetUpdate(true) keeps the spin
    /// going when Time.timeScale is 0.
    /// </summary>
    public static void PlayRotation(Transform tran)
    {
        if (!DOTween.IsTweening(tran)) {
            tran.localRotation = Quaternion.Euler(0, 0, 0);
            DOTween.Sequence().Append(tran.DOLocalRotate(new Vector3(0, 0, -180), 0.5f).SetEase(Ease.Linear))
            .Append(tran.DOLocalRotate(new Vector3(0, 0, -360), 0.5f).SetEase(Ease.Linear))
            .SetLoops(-1).SetUpdate(true).Pause().Play();
        }
    }
    
    /// <summary>
    /// Rebuilds the root RectTransform once for each LayoutGroup found beneath it. With none found,
    /// nothing is rebuilt. The object must have a RectTransform.
    /// </summary>
    public static void ForceRebuildLayout(GameObject gameObject)
    {
        if (gameObject == null)
        {
            return;
        }
    
        RectTransform rect = gameObject.GetComponent<RectTransform>();
        LayoutGroup[] arLayoutGroup = rect.GetComponentsInChildren<LayoutGroup>();
        if (arLayoutGroup != null)
        {
            for (int i = 0; i < arLayoutGroup.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
            }
        }
    }
    
    /// <summary>
    /// Uses "w" as a unit of 10,000. Below 10,000 the number is printed as is. Below 1,000,000 it
    /// keeps up to two decimals: 123456 gives "12.35w" and 100001 gives "10.00", trimmed to "10w".
    /// Below 10,000,000 it keeps one decimal: 1234567 gives "123.5w". Larger numbers are rounded to
    /// whole units: 12345678 gives "1235w".
    /// </summary>
    public static string FormatNumber(long num)
    {
        if (num < 10000)
        {
            return num.ToString();
        }
        
        double value = (double)num / 10000;
        
        if (num < 1000000)
        {
            if (num % 10000 == 0)
            {
                return string.Format("{0:0}w", value);
            }
            
            return value.ToString("0.00").TrimEnd('0').TrimEnd('.') + "w";
        }
        
        if (num < 10000000)
        {
            if (num % 10000 == 0)
            {
                return string.Format("{0:0}w", value);
            }
            
            return value.ToString("0.0").TrimEnd('0').TrimEnd('.') + "w";
        }
        
        uint valueWan = (uint) Math.Round(value, MidpointRounding.AwayFromZero);
        return string.Format("{0}w", valueWan);
    }
    
    public static void SetIcon(GameObject iconSvga, GameObject iconGif, string url, bool useNativeSize = true, float scale = 0, float maxSize = 0)
    {
        // A ".svga" URL uses the SVGA player unless it contains "spine"; every other URL goes to
        // the GIF path.
        if (url.EndsWith(".svga") && !url.Contains("spine"))
        {
            iconSvga.SetActive(true);
            iconGif.SetActive(false);
            iconSvga.GetComponent<SvgaComponentNew>()
                .PlaySvga(url);
        }
        else
        {
            iconSvga.SetActive(false);
            iconGif.SetActive(true);
            // Clears the GIF content before loading, so the old frames are not shown while the new
            // URL loads.
            iconGif.GetComponent<GifTextureContent>()
                .Clear();
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(url, iconGif.GetComponent<UIImage>(), () =>
            {
                // Scale and max-size changes apply only after a native-size reset, and only when
                // loading completes. A value of 0 skips each one.
                if (useNativeSize)
                {
                    iconGif.GetComponent<UIImage>().SetNativeSize();
                    SetItemIconScale(iconGif, scale);
                    SetItemIconMaxSize(iconGif, maxSize);
                }
            });
        }
    }
    
    private static void SetItemIconScale(GameObject iconGif, float scale)
    {
        if (scale > 0)
        {
            iconGif.transform.localScale = Vector3.one * scale;
        }
    }
    
    /// <summary>
    /// Only an image wider than maxSize shrinks, keeping its aspect ratio: 400x200 with maxSize 200
    /// becomes 200x100. Height alone is never limited.
    /// </summary>
    private static void SetItemIconMaxSize(GameObject iconGif, float maxSize)
    {
        if (maxSize <= 0)
        {
            return;
        }
        
        Vector2 size = iconGif.GetComponent<UIImage>().rectTransform.sizeDelta;
        if (size.x > maxSize)
        {
            float width = maxSize;
            float height = size.y / size.x * width;
            iconGif.GetComponent<UIImage>().rectTransform.sizeDelta = new Vector2(width, height);
            iconGif.GetComponent<UIImage>().SetAllDirty();
        }
    }
    
    /// <summary>
    /// The callback runs after a fixed 0.3s, not at the end of the clip. The coroutine runs on
    /// UIManager.instance rather than on rootAnim's object.
    /// </summary>
    public static void CloseWithAnim(Animation rootAnim, Action callback)
    {
        rootAnim.Play("common_close");
        UIManager.instance.StartCoroutine(DelayClose(callback));
    }
    
    private static IEnumerator DelayClose(Action callback)
    {
        yield return new WaitForSeconds(0.3f);
        callback?.Invoke();
    }
}
