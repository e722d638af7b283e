/*
 * Delays playing the Animation clip named AniName on this object, either by a timer or until the
 * parent's AnimationDelay has finished, then turns on the effect objects and, once the clip stops,
 * m_ActiveObj. DoPlay starts playback and freezes the timer. Update watches for the end and sets
 * the flag that child nodes poll through IsPlayOK. SetPlayQuick skips any waiting.
 */
using UnityEngine;

public class AnimationDelay : MonoBehaviour {

	public Transform m_Parent;
	public Transform m_Effect;
	public Transform m_Effect2;
	public Transform m_ActiveObj;
	//首次延时时间（用于播放顺序、调整播放速度)
	public float FirstDelayTime = 0f;
	//后续延时时间
	public float DelayTime = 0f;
	//动画组件动画名称
	public string AniName = "KaPaiFanZhuan";

	//本次计时
	private float m_DTime = 0f;
	//内部时间控制
	private float m_DTimeInter = 0f;
	//延时是否OK
	private bool m_is_DelayOK = false;
	//播放是否OK
	private bool m_is_PlayOK = false;
	//播放状态
	private bool m_is_OnPlay = false;
	//快速播放
	private bool m_is_PlayQuick = false;

	void Awake () {
		m_DTime = 0f;
		m_is_DelayOK = false;
		m_is_PlayOK = false;
		m_is_OnPlay = false;

		// DelayTime takes FirstDelayTime's value here, so after OnEnable has used and zeroed
		// FirstDelayTime, later enables wait that same first delay.
		m_DTimeInter = DelayTime = FirstDelayTime;
        if (gameObject.GetComponent<Animation>() != null)
        {
            gameObject.GetComponent<Animation>().enabled = false;
        }
	}

	void Update () {
		if(m_is_OnPlay)
		{
			//true--->false，动画结束
			if( gameObject.GetComponent<Animation>() == null || !gameObject.GetComponent<Animation>().isPlaying ) {
				m_is_OnPlay = false;
				m_is_PlayOK = true;
				if(m_ActiveObj != null) m_ActiveObj.gameObject.SetActive(true);
			}
		}

		// Once DoPlay has run, no more timing or triggering happens until the next OnEnable resets
		// the flags.
		if(m_is_PlayOK) return;
		if(m_is_DelayOK) return;
		//快速播放
		if(m_is_PlayQuick)
		{
			DoPlay(AniName);
			return;
		}
		//timer
		m_DTime += Time.deltaTime;
		//父节点播放完毕延时播放当前节点
		if(m_Parent != null) {
			AnimationDelay s = m_Parent.gameObject.GetComponent<AnimationDelay>();
			if(s != null && s.IsPlayOK()) 
			{
				DoPlay(AniName);
			}
			return;
		}
		//延时播放当前节点
		if(m_DTime >= m_DTimeInter)
		{
			DoPlay(AniName);
			return;
		}
	}

	void OnEnable()
	{
		m_is_DelayOK = false;
		m_is_PlayOK = false;
		m_is_OnPlay = false;
		m_is_PlayQuick = false;
		
		m_DTime = 0f;
		
		if(FirstDelayTime > 0) {
			m_DTimeInter = FirstDelayTime;
			FirstDelayTime = 0f;
		}else{
			m_DTimeInter = DelayTime;
		}

		if (gameObject.GetComponent<Animation>() != null)
		{
			gameObject.GetComponent<Animation>().enabled = false;
		}
	}

	void DoPlay(string aniName)
	{
		m_DTime = 0f;
		m_is_DelayOK = true;
		m_is_OnPlay = true;
		m_is_PlayOK = false;
		
		if(gameObject.GetComponent<Animation>() != null) {
			gameObject.GetComponent<Animation>().enabled = true;
			gameObject.GetComponent<Animation>().Play(aniName);
		}
		
		if(m_Effect != null) {
			m_Effect.gameObject.SetActive(true);
		}

		if (m_Effect2 != null) {
			m_Effect2.gameObject.SetActive(true);
		}
	}

	public bool IsPlayOK()
	{
		return m_is_PlayOK;
	}

	//是否快速播放
	public void SetPlayQuick(bool isQuick)
	{
		m_is_PlayQuick = isQuick;
	}
}
