/*
 * Keeps a UI element over a world object. Each Update while playing raises the target by m_PosH,
 * projects it through the main camera to screen space, then maps it into the parent
 * RectTransform's local space through the UI camera.
 */
using UnityEngine;

public class WorldPostionToUI : MonoBehaviour
{
	public Camera _camera;
	
	private Camera _mainCamera;

	public Transform _targetTrans;

	public float m_PosH = 0;

	public Vector2 offset = new Vector2(0, 2);

	private bool _isPlay = true;

	private RectTransform _parentRect;

	private Vector2 _offset ;

	private void Start()
	{
		_mainCamera = Camera.main;
		_parentRect = transform.parent.transform as RectTransform;
		
		if(_camera == null)
			_camera = UIRoot.instance.GetUICamera();
	}

	void Update()
    {
		if(_isPlay)
		{
			PosToPos();
		}
    }


	private void OnDisable()
	{
		
	}

	void PosToPos()
    {

		if(_targetTrans == null)
        {
			return;
        }

		Vector3 pos = _targetTrans.position + Vector3.up * m_PosH; ;
		var pos1 = _mainCamera.WorldToScreenPoint(pos);
		Vector2 pos2;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(_parentRect, pos1, _camera, out pos2);
		// Only offset.y is added, and local z is forced to 0.
		transform.localPosition = new Vector3(pos2.x, pos2.y + offset.y, 0);
	}

	public void Play(Transform trans)
    {
		// Calling Start here fills the cameras and parent rect even if Play runs before Unity's
		// own Start.
		Start();
		_targetTrans = trans;
		_isPlay = true;
		_offset = offset;
		PosToPos();
    }
	
	public void Play()
	{
		_isPlay = true;
	}
	
	public void Stop()
    {
		_isPlay = false;
	}
}
