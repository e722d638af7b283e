/*
 * Adds scroll inertia to a canvas web view: while the pointer drags, vertical speed is measured
 * from normalized pointer positions and a Stopwatch, and after release Update keeps scrolling the
 * web view with that speed decaying toward zero. Awake wires the base detector's BeganDrag and
 * Dragged events, and the EndDrag event raised here, to the three handlers; all measuring and
 * scrolling is skipped while inertia is disabled.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.EventSystems;
using Debug = UnityEngine.Debug;

namespace Vuplex.WebView
{
    //图集web页的滑动的完售设置
    public class H5PointerInputDetector : CanvasPointerInputDetector, IEndDragHandler
    {
        [Header("启动滑动惯性")][SerializeField]
        private bool enableInertia = true;
        /// <summary>
        /// Multiplier applied to the measured speed before it is used as a scroll amount.
        /// </summary>
        private int speedG = 20;
        /// <summary>
        /// deceleration is the Lerp rate per second in Update; minSpeed is the absolute speed below
        /// which inertia stops.
        /// </summary>
        private float dragSpeed, deceleration = 5, lastY, curY, minSpeed = 0.5f;

        private Stopwatch stopWatch;
        private long lastTime, curTime;
        private float offsetY;
        private float offsetTime;

        private CanvasWebViewPrefab webPrefab;
        private bool draging = false;

        /// <summary>
        /// Turning inertia off stops the stopwatch; dragSpeed keeps its value but Update ignores it
        /// while disabled.
        /// </summary>
        public bool EnableInertia
        {
            get => enableInertia;
            set
            {
                enableInertia = value;
                if (!enableInertia)
                {
                    if (stopWatch != null)
                    {
                        if (stopWatch.IsRunning)
                        {
                            stopWatch.Stop();
                        }
                    }
                }
            }
        }

        protected virtual void Awake()
        {
            webPrefab = transform.GetComponentInParent<CanvasWebViewPrefab>();
            BeganDrag += OnBeginDrag;
            Dragged += OnDrag;
            EndDrag += OnEndDrag;
            stopWatch = new Stopwatch();
        }
        public bool HasInertia() => enableInertia;

        /// <summary>
        /// When the drag ends, this method notifies any event handlers
        /// with the final pointing position in normalized coordinates.
        /// </summary>
        public event EventHandler<EventArgs<Vector2>> EndDrag;
        /// <summary>
        /// Unity calls this through IEndDragHandler; it raises EndDrag, which Awake routes to
        /// OnEndDrag(object, EventArgs).
        /// </summary>
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            var normalizedPoint = _convertToNormalizedPoint(eventData);
            EndDrag?.Invoke(this, new EventArgs<Vector2>(normalizedPoint));
        }

        public void OnBeginDrag(object obj, EventArgs<Vector2> args)
        {
            if (HasInertia())
            {
                lastY = curY = args.Value.y;
                // Restart resets elapsed time to zero, matching curTime and lastTime being reset
                // to 0.
                stopWatch.Restart();
                curTime = lastTime = 0;
                draging = true;
            }
        }

        public void OnDrag(object obj, EventArgs<Vector2> args)
        {
            if (HasInertia())
            {
                curY = args.Value.y;
                curTime = stopWatch.ElapsedMilliseconds;
                offsetY = curY - lastY;
                offsetTime = curTime - lastTime;
                // Two samples in the same millisecond give offsetTime 0; the sample is skipped to
                // avoid dividing by zero, and the previous speed stays.
                if (offsetTime <= 0)
                {
                    return;
                }
                // Normalized distance per millisecond, times 1000 for per second, times speedG.
                // Example: a move of 0.01 in 16 ms gives 0.01 / 16 * 1000 * 20 = 12.5.
                dragSpeed = offsetY / offsetTime * 1000 * speedG;
                lastTime = curTime;
                lastY = curY;
            }
        }

        public void OnEndDrag(object obj, EventArgs<Vector2> args)
        {
            if (HasInertia())
            {
                stopWatch.Stop();
                draging = false;
            }
        }

        protected override void Update()
        {
            base.Update();
            if (HasInertia())
            {
                // Inertia runs only after release and while the absolute speed is at least
                // minSpeed.
                if (draging || Mathf.Abs(dragSpeed) < minSpeed)
                {
                    return;
                }
                // At 60 fps t is about 5 / 60 = 0.083, so 12.5 falls to about 11.46 in one frame;
                // once the speed is below 1, the int cast scrolls 0 until it drops under minSpeed.
                dragSpeed = Mathf.Lerp(dragSpeed, 0, deceleration * Time.deltaTime);
                webPrefab.WebView.Scroll(0, -(int)dragSpeed);
            }
        }
        /// <summary>
        /// Stops timing when the component is disabled, so an interrupted drag does not keep the
        /// stopwatch running.
        /// </summary>
        private void OnDisable()
        {
            if (stopWatch != null)
            {
                if (stopWatch.IsRunning)
                {
                    stopWatch.Stop();
                }
            }
        }
    }
}
