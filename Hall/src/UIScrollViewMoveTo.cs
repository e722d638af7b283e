using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Added to a scroll view: MoveToItem scrolls it, a little each frame at the given speed, until the
/// item stands in the middle of the view (or as near as the content's ends allow).
/// </summary>
public class UIScrollViewMoveTo : MonoBehaviour
{
    private ScrollRect _scroll;
    private Vector2 _target;
    private float _speed;
    private bool _moving;

    public void MoveToItem(Transform item, float speed)
    {
        if (_scroll == null) _scroll = GetComponent<ScrollRect>();
        if (_scroll == null || _scroll.content == null || item == null) return;
        RectTransform content = _scroll.content;
        RectTransform view = _scroll.viewport != null ? _scroll.viewport : (RectTransform)_scroll.transform;
        Vector3 itemPos = content.InverseTransformPoint(item.position);
        Vector2 room = content.rect.size - view.rect.size;
        _target = _scroll.normalizedPosition;
        if (room.x > 0) _target.x = Mathf.Clamp01((itemPos.x - content.rect.xMin - view.rect.width / 2) / room.x);
        if (room.y > 0) _target.y = Mathf.Clamp01((itemPos.y - content.rect.yMin - view.rect.height / 2) / room.y);
        _speed = speed;
        _moving = true;
    }

    private void Update()
    {
        if (!_moving) return;
        _scroll.normalizedPosition = Vector2.Lerp(_scroll.normalizedPosition, _target, Mathf.Clamp01(_speed * Time.deltaTime));
        if ((_scroll.normalizedPosition - _target).sqrMagnitude < 1e-6f)
        {
            _scroll.normalizedPosition = _target;
            _moving = false;
        }
    }
}
