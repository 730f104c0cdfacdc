/*
 * Stick input split into three state holders: Cache keeps the drag state, the tracked finger and
 * two rectangles, Option switches input on or off, and Result carries the output passed to
 * handlers. inputArea decides where a press may start a drag, while controlRect, set with
 * centerPosition through OnRePotiion, clamps the offset and sizes the dead zone. OnUpdate polls
 * touches; each new press first fires onInit with its position, then a press inside inputArea
 * starts a drag that sends onBegin, onMove each frame, and onEnd. A frame's processing stops after
 * the first touch it acts on, and ending a drag resets the cache, including the center.
 */
using System;
using UnityEngine;

/// <summary>
/// 조이스틱 객체
/// </summary>
public class Joystick_N
{
    /// <summary>
    /// 반환된 데이터 객체
    /// </summary>
    public class Result
    {
        /// <summary>
        /// 입력 포인트 값
        /// </summary>
        public Vector2 inputPosition;
        /// <summary>
        /// 변화량
        /// </summary>
        public Vector2 deltaPosition;
        /// <summary>
        /// 컨트롤 포인트 값
        /// </summary>
        public Vector2 referPosition;
        /// <summary>
        /// 방향 값
        /// </summary>
        public StickDirections direction;

        public Result() { }

        public void Reset()
        {
            inputPosition   = Vector2.zero;
            deltaPosition   = Vector2.zero;
            referPosition   = Vector2.zero;
            direction       = StickDirections.None;
        }
    }

    /// <summary>
    /// 캐싱된 데이터 객체
    /// </summary>
    public class Cache
    {
        /// <summary>
        /// True from an accepted press until release; while it is set, the touch path ignores new
        /// presses.
        /// </summary>
        public bool isDragStart = false;
        public Rect controlRect;
        public Rect inputArea;
        /// <summary>
        /// -1 when no finger is tracked; mouse input uses 0.
        /// </summary>
        public int fingerID = -1;
        public Vector2 centerPosition = Vector2.zero;

        public Cache() { }

        /// <summary>
        /// Leaves both rectangles in place but zeroes centerPosition, so until OnRePotiion sets it
        /// again, offsets are measured from the screen origin.
        /// </summary>
        public void Reset()
        {
            fingerID = -1;
            isDragStart = false;
            centerPosition = Vector2.zero;
        }
    }

    /// <summary>
    /// 옵션 데이터 객체
    /// </summary>
    public class Option
    {
        /// <summary>
        /// When false, presses inside the area reset Result, send no begin and start no drag; a
        /// drag already running gets its Result reset each frame and no move calls.
        /// </summary>
        public bool isAvailable = true;
        public float sensitivity = 1f;
    }

    #region Event Handler
    /// <summary>
    /// Called with each new press position before the area check, even when the press lands outside
    /// inputArea.
    /// </summary>
    public Action<Vector2> onInit;
    public Action<Result> onBegin;
    public Action<Result> onMove;
    public Action<Result> onEnd;
    #endregion Event Handler

    /// <summary>
    /// The same Result instance goes to every handler and is overwritten each frame; ResetData
    /// clears it in place.
    /// </summary>
    public Result result    = new Result();
    public Option options   = new Option();
    public Cache  caches    = new Cache();

    /// <summary>
    /// Sets only the press area; controlRect and centerPosition stay at their defaults until
    /// OnRePotiion.
    /// </summary>
    public void Init(Rect inputArea)
    {
        caches.inputArea    = inputArea;
    }

    public void Clear()
    {
        onBegin     = null;
        onMove      = null;
        onEnd       = null;

        result = null;
    }

    public void OnUpdate()
    {
        OnTouchEvent();
    }

    /// <summary>
    /// Changing these during a drag affects the next offset and direction immediately.
    /// </summary>
    public void OnRePotiion(Rect controlRect, Vector2 centerPosition)
    {
        caches.controlRect = controlRect;
        caches.centerPosition = centerPosition;
    }

    public void OnResize(Rect inputArea)
    {
        caches.inputArea = inputArea;
    }

    public void ResetData()
    {
        result.Reset();
    }

    #region Input Event method
    private void OnMouseEvent()
    {
        if (Input.GetMouseButton(0) == true)
        {
            // drag가 시작됐는지?
            if (caches.isDragStart == true)
            {
                if (options.isAvailable == true)
                {
                    result.inputPosition = Input.mousePosition;
                    result.deltaPosition = GetDeltaPosition();
                    result.direction     = GetCurrDirection();
                }
                else
                {
                    result.Reset();
                }

                if (options.isAvailable == true &&  onMove != null)
                {
                    onMove.Invoke(result);
                }
            }
            else
            {
                // onInit fires on every frame the button is held without an active drag, not only
                // on the first.
                if (onInit != null)
                {
                    onInit.Invoke(Input.mousePosition);
                }

                if (IsContain(Input.mousePosition) == true)
                {
                    if (options.isAvailable == true)
                    {
                        caches.isDragStart = true;
                        // Mouse presses use finger id 0.
                        caches.fingerID = 0;

                        result.inputPosition = Input.mousePosition;
                        result.deltaPosition = GetDeltaPosition();
                        result.direction     = GetCurrDirection();
                    }
                    else
                    {
                        result.Reset();
                    }
                        
                    if(options.isAvailable == true &&  onBegin != null)
                    {
                        onBegin.Invoke(result);
                    }
                }
            }
        }

        if (Input.GetMouseButtonUp(0) == true)
        {
            // End is sent only for a drag that actually began. Unlike the touch path, the finger
            // id and center are left as they were.
            if (caches.isDragStart == true)
            {
                caches.isDragStart = false;
                if (onEnd != null)
                {
                    onEnd.Invoke(result);
                }
            }
        }
    }

    private void OnTouchEvent()
    {
        // Set once a touch has been acted on; the check at the top of the next iteration then
        // returns, so at most one touch starts, moves or ends the drag per frame.
        bool existsAvailableTouch = false;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if(existsAvailableTouch == true)
            {
                return;

            }

            Touch touch = Input.GetTouch(i);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                {
                    // single touch 사용 중이면, return
                    if (caches.isDragStart == true)
                    {
                        // Breaks rather than returns, so touches after this one are still handled
                        // this frame.
                        break;
                    }

                    // check touch area
                    if (onInit != null)
                    {
                        // Fires for every new press while no drag is active, whether or not it
                        // lies inside inputArea.
                        onInit.Invoke(touch.position);
                    }

                    if (IsContain(touch.position) == true)
                    {
                        // Set even when options.isAvailable is false, so an unavailable press
                        // still stops the remaining touches this frame.
                        existsAvailableTouch = true;
                        if (options.isAvailable == true)
                        {
                            caches.isDragStart = true;
                            // Only this finger's later Moved and Ended phases drive the drag.
                            caches.fingerID = touch.fingerId;

                            result.inputPosition = touch.position;
                            result.deltaPosition = GetDeltaPosition();
                            result.direction     = GetCurrDirection();
                        }
                        else
                        {
                            result.Reset();
                        }

                        if (options.isAvailable == true &&  onBegin != null)
                        {
                            onBegin.Invoke(result);
                        }
                    }
                }
                break;

                case TouchPhase.Moved:
                // Stationary is handled like Moved, so onMove is sent every frame the finger is
                // held.
                case TouchPhase.Stationary:
                {
                    if (touch.fingerId == caches.fingerID)
                    {
                        if (caches.isDragStart == true)
                        {
                            existsAvailableTouch = true;
                            if (options.isAvailable == true)
                            {
                                result.inputPosition = touch.position;
                                result.deltaPosition = GetDeltaPosition();
                                result.direction     = GetCurrDirection();
                            }
                            else
                            {
                                result.Reset();
                            }

                            if (options.isAvailable == true &&  onMove != null)
                            {
                                onMove.Invoke(result);
                            }
                        }
                    }
                }
                break;

                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                {
                    if (touch.fingerId == caches.fingerID)
                    {
                        if (caches.isDragStart == true)
                        {
                            // reset
                            caches.Reset();

                            // method 수행
                            existsAvailableTouch = true;
                            // caches.Reset has already cleared the drag flag, finger id and center
                            // here, while result keeps the last values for the handler.
                            if (onEnd != null)
                            {
                                onEnd.Invoke(result);
                            }
                        }
                    }
                }
                break;
            }
        }
    }
    #endregion Input Event method

    #region Calculate
    private Vector2 GetDeltaPosition()
    {
        Vector2 inputPos = result != null ? result.inputPosition : Vector2.zero;
        Vector2 confined = ConfineController(inputPos);

        // Example: controlRect (100,100,200,200), center (200,200) and a touch at (350,50) clamp
        // to (300,100), giving (100,-100).
        return confined - caches.centerPosition;
    }

    private StickDirections GetCurrDirection()
    {
        // Direction uses the raw input point, not the clamped one, so a finger beyond controlRect
        // still reports its true angle.
        float theta = Vector2Angle(caches.centerPosition, result.inputPosition);
        float dist = Vector2.Distance(caches.centerPosition, result.inputPosition);

        // Dead zone of 5% of controlRect's width, for example 10 units for width 200.
        if (dist > caches.controlRect.width * 0.05f)
        {
            // 0 degrees points right and angles grow counterclockwise; each of the eight
            // directions covers 45 degrees centered on its axis.
            if (theta > 337.5f || theta < 22.5f) { return StickDirections.Right; }                   
            if (theta >= 22.5f && theta < 67.5f) { return StickDirections.Right_Up; }                      
            if (theta >= 67.5f && theta < 112.5f) { return StickDirections.Up; }
            if (theta >= 112.5f && theta < 157.5f) { return StickDirections.Left_Up; }                        
            if (theta >= 157.5f && theta < 202.5f) { return StickDirections.Left; }                        
            if (theta >= 202.5f && theta < 247.5f) { return StickDirections.Left_Down; }
            if (theta >= 247.5f && theta < 292.5f) { return StickDirections.Down; }                        
            if (theta >= 292.5f && theta < 337.5f) { return StickDirections.Right_Down; }                        
        }

        return StickDirections.None;
    }

    private float Vector2Angle(Vector2 pos1, Vector2 pos2)
    {
        Vector2 dir = pos2 - pos1;
        Vector2 vNorth = new Vector2(1.0f, 0f);
        float theta = Vector2.Angle(dir, vNorth);
        // z of (dx,dy,0) crossed with (1,0,0) is -dy, so it is positive below the center and the
        // unsigned angle is mirrored: dir (-1,-1) gives 135, then 225, Left_Down.
        float cross = Vector3.Cross(dir, vNorth).z;

        if (cross > 0f)
        {
            theta = 360f - theta;
        }

        return theta;
    }

    private bool IsContain(Vector2 inputPos)
    {
        // Tests inputArea, not controlRect; min edges count as inside and max edges do not.
        if (caches.inputArea.Contains(inputPos) == true)
        {
            return true;
        }

        return false;
    }

    private Vector2 ConfineController(Vector2 inputPos)
    {
        // Clamps each axis into [x, x+width] and [y, y+height]; points inside are unchanged.
        Vector2 maxPoint = new Vector2(caches.controlRect.x + caches.controlRect.width, caches.controlRect.y + caches.controlRect.height);

        if (caches.controlRect.x > inputPos.x)
        {
            inputPos.x = caches.controlRect.x;
        }
        else
        {
            if (maxPoint.x < inputPos.x)
            {
                inputPos.x = maxPoint.x;
            }
        }

        if (caches.controlRect.y > inputPos.y)
        {
            inputPos.y = caches.controlRect.y;
        }
        else
        {
            if (maxPoint.y < inputPos.y)
            {
                inputPos.y = maxPoint.y;
            }
        }

        return inputPos;
    }
    #endregion Calculate
}
