/*
 * Interval timer over Unity's Time.time. Start or Stop resets the reference point. Pass reports
 * and restarts once Ti seconds have passed, PassOnce reports without restarting, and both return
 * false while stopped.
 */
using UnityEngine;

public class GTime {
	public float m_C_Time;
	public float m_StarTime;
	public float m_LastTime;

	public bool m_is_Stop = true;

	public GTime(){
		Start();
	}

	public void Start(){
		m_is_Stop = false;
		m_StarTime = m_C_Time = Time.time;
		m_LastTime = 0;
	}

	public void Stop(){
		m_is_Stop = true;
		m_StarTime = m_C_Time = Time.time;
		m_LastTime = 0;
	}

	/// <summary>
	/// Example: started at 3.0 with Ti 0.5, a call at 3.6 returns true and moves the start to 3.6.
	/// </summary>
	public bool Pass(float Ti){
		if (m_is_Stop) return false;

		m_C_Time = Time.time;
		m_LastTime = m_C_Time - m_StarTime;
		if (m_LastTime >= Ti) {
			m_StarTime = m_C_Time;
			m_LastTime = 0;
			return true;
		} else return false;
	}

	public bool PassOnce(float Ti){
		if (m_is_Stop) return false;
		m_C_Time = Time.time;
		m_LastTime = m_C_Time - m_StarTime;
		if (m_LastTime >= Ti) {
			return true;
		} else return false;
	}
}
