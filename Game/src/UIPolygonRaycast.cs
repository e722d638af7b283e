/*
 * Restricts a UI element's clicks to the outline of its PolygonCollider2D rather than its whole
 * rectangle, by filtering raycasts through ICanvasRaycastFilter.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 多边形用于 不规整按钮的点击实现，继承UIRaycast
/// Note:Click area can following the Polygon's shape.
/// </summary>
[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(PolygonCollider2D))]
public class UIPolygonRaycast : UIRaycast, ICanvasRaycastFilter
{
	private PolygonCollider2D _polygon = null;

    protected override void Awake()
    {
        base.Awake();

        _polygon = GetComponent<PolygonCollider2D>();
    }

    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
	{
		Vector3 point;
		// Screen points that cannot be projected onto the element's plane are rejected before the
		// polygon test.
		if (!RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, screenPoint, eventCamera, out point))
		{
			return false;
		}

		return _polygon.OverlapPoint(point);
    }
}
