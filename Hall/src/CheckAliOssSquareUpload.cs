/*
 * Polls the square module every 0.3 seconds from Update. While an upload is flagged and not yet
 * successful, it writes the progress percentage into the text of the UIItem's first related
 * object. Once success is flagged, it saves the stored post through SquareSavePost, then clears
 * the success flag, the upload flag and the progress under the module's lock, and dispatches
 * UI_NotifyPostProgressShow with 0.
 */
using System;
using System.Security.Cryptography;
using System.Timers;
using IxsaRa;
using UnityEngine;

/// <summary>
/// 检查阿里oss是否上传成功
/// </summary>
public class CheckAliOssSquareUpload : MonoBehaviour
{
    private float _period = 0.3f;
    private float _nextActionTime = 0.0f;
    private UIText _progressText;

    public void Start()
    {
        UIItem uiItem = transform.GetComponent<UIItem>();
        _progressText = uiItem.relatedGameObject[0].GetComponent<UIText>();
    }

    public void Update()
    {
        if (Time.time > _nextActionTime)
        {
            // Throttles both checks to one run per 0.3 s instead of one per frame.
            _nextActionTime = Time.time + _period;

            if (!Singleton<TW_SquareMod>.Inst.IsAliyunOssUploadSuccess && Singleton<TW_SquareMod>.Inst.isUpload)
            {
                // 未成功才进行展示上传进度
                int percent = (int) (Math.Round(Singleton<TW_SquareMod>.Inst.UploadProgress, 2) * 100);
                // A progress of 0.456 rounds to 0.46 and shows as 46%.
                _progressText.SetText(string.Format("{0}%", percent));
            }


            if (Singleton<TW_SquareMod>.Inst.IsAliyunOssUploadSuccess && Singleton<TW_SquareMod>.Inst.isUpload)
            {
                SquarePostData squarePostData = Singleton<TW_SquareMod>.Inst.SquarePostData;

                if (squarePostData != null)
                {
                    Singleton<TW_SquareMod>.Inst.SquareSavePost(squarePostData.PostContent, squarePostData.Bizid, -1,
                        squarePostData.LabelStr, "", "", -1, 1, squarePostData.AttachmentCount);
                }

                // The reset runs even when SquarePostData is null. Because isUpload becomes false,
                // later ticks skip both branches until the module flags a new upload.
                lock (Singleton<TW_SquareMod>.Inst.LockObject)
                {
                    Singleton<TW_SquareMod>.Inst.IsAliyunOssUploadSuccess = false;
                    Singleton<TW_SquareMod>.Inst.isUpload = false;
                    Singleton<TW_SquareMod>.Inst.UploadProgress = 0;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_NotifyPostProgressShow", 0);
                }
            }
        }
    }
}
