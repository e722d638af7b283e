/*
 * Drives a drop-down menu: OnBtnClick shows DropDown and OnCloseClick hides it, each only when the
 * state actually changes. menuContent.Init runs on the first open, and runs again after
 * ClearOptions resets isInit. The arrow's y scale is negated on every open and close, so it flips
 * with the menu state. SetIcon shows a GIF loaded from a URL, or the default sprite when none is
 * given. DropdpwnData holds an image URL, a title and an int value for an option.
 */
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对应 UIPopMenu
/// </summary>
public class UIPopMenu : MonoBehaviour
{
	public Transform DropDown;
	public bool isInit = false;
    public UIPopMenuContent menuContent;
    public Transform Arrow;
    public Text m_Text;
	public UIImage icon;
	public Sprite defaultIcon;
	public bool IsCanClick = true;
    public bool isCloseIconOnClose=false;	//是否强制关闭时隐藏icon

    //on unity ui active this
    public void OnBtnClick() {
		if (IsCanClick == false) {
			return;
		}
		// Opening an already open menu does nothing, so the arrow is never flipped twice.
		if (!DropDown.gameObject.activeSelf) {
            DropDown.gameObject.SetActive(true);
			if (isInit == false) {
				isInit = true;
				menuContent.Init();
			}
            if (Arrow != null) { Arrow.localScale = new Vector3(Arrow.localScale.x, -Arrow.localScale.y, Arrow.localScale.z); }
			if(this.isCloseIconOnClose && this.icon != null) {
				this.icon.gameObject.SetActive(true);
			}
        }
    }

	//on unity ui active this
	public void OnCloseClick() {
        if (DropDown.gameObject.activeSelf) {
            DropDown.gameObject.SetActive(false);
            if (Arrow != null) { Arrow.localScale = new Vector3(Arrow.localScale.x, -Arrow.localScale.y, Arrow.localScale.z); }
			if (this.isCloseIconOnClose && this.icon != null) {
				this.icon.gameObject.SetActive(false);
			}
        }
	}

	public void SetText(string text)
	{
		if (m_Text != null)
		{
			m_Text.text = text;
		}
	}

	public void SetIcon(string imageUrl)
	{
		// An empty URL clears any recorded GIF frames and removes the GIF player component before
		// showing the default sprite.
		if (string.IsNullOrEmpty(imageUrl))
		{
			//恢复Gif的Sprite
			var gifContent = this.icon.GetComponent<GifTextureContent>();
			//清除记录播放的帧
			gifContent.Clear();
			//关闭Gif的自动播放
			var gifTexture2D = this.icon.GetComponent<ProGifPlayerTexture2D>();
			if (gifTexture2D != null)
			{
				Destroy(gifTexture2D);
			}
			//显示默认图标
			this.icon.sprite = this.defaultIcon;
		}
		else
		{
			//加载Gif图片
			HttpLoad.inst.LoadGif(imageUrl, this.icon, null, false);
		}
	}

    /// <summary>
    /// Empties the options and forces Init to run again on the next open.
    /// </summary>
    public void ClearOptions()
    {
        this.menuContent.Clear();
		this.isInit = false;
    }
}

public class DropdpwnData
{
    public string imageUrl { get; set; }
    public string title { get; set; }
    public int value { get; set; }
}
