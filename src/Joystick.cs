/*
 * Turns touches inside a screen rectangle into stick input. OnUpdate polls Input touches each
 * frame and follows the finger whose touch began inside controlRect. It fills a single shared
 * InputEvent with that finger's position, its offset from centerPosition clamped to the rectangle
 * and scaled by sensitivity, and one of eight directions. Begin, move and end delegates receive
 * that same InputEvent instance on each call. Init creates the InputEvent and must run before
 * OnUpdate, while OnResize changes the rectangle and center without ending a drag in progress.
 */
using System;
using UnityEngine;

public class Joystick
{
    #region Return Data Class
    /// <summary>
    /// One instance is reused for every event, so a handler that keeps it sees later frames
    /// overwrite its fields; copy any values that must persist.
    /// </summary>
    public class InputEvent
    {
        public InputType            inputType;
        public Vector2              controlPoint;
        public Vector2              deltaPosition;
        public StickDirections      controllerDir;
        /// <summary>
        /// -1 means no finger is tracked; touch input matches later phases against this id.
        /// </summary>
        public int                  fingerID = -1;
        public TouchPhase           touchPhase;

        public InputEvent() { }

        /// <summary>
        /// Unlike the mouse overload, this does not call Reset, so deltaPosition and controllerDir
        /// keep their previous values until SetResult runs.
        /// </summary>
        public void Apply(Touch _touch)
        {
            inputType = InputType.Input_Touch;
            controlPoint = _touch.position;
            touchPhase = _touch.phase;
            fingerID = _touch.fingerId;
        }

        public void Apply(int mouseID, Vector3 position)
        {
            // Clears every field first, so touchPhase returns to Began and the mouse id replaces
            // any finger id.
            Reset();
            inputType = InputType.Input_Mouse;
            controlPoint = position;
            fingerID = mouseID;
        }

        public void Reset()
        {
            inputType = InputType.None;
            controlPoint = Vector2.zero;
            touchPhase = TouchPhase.Began;
            fingerID = -1;
            deltaPosition = Vector2.zero;
            controllerDir = StickDirections.None;
        }
    }
    #endregion Return Data Class

    public delegate void dgOnInputEvent(InputEvent input);

    #region Event Handler
    public dgOnInputEvent       onStickBegin;
    public dgOnInputEvent       onStickMove;
    public dgOnInputEvent       onStickEnd;
    #endregion Event Handler

    public GameObject           stickObject     { get; private set; }

    public Vector3              position
    {
        get { return stickObject != null ? stickObject.transform.position : Vector3.zero; }
        set
        {
            if(stickObject != null)
            {
                stickObject.transform.position = value;
            }
        }
    }

    public InputEvent           inputData;

    // variables
    public float                sensitivity     = 1f;
    /// <summary>
    /// For touch input, when false a drag still starts and ends, but its delta and direction are
    /// held at zero and None.
    /// </summary>
    public bool                 isDragable      = true;

    private Rect                controlRect;
    /// <summary>
    /// Set when a press lands inside controlRect and cleared on release; move and end events are
    /// sent only while it is set.
    /// </summary>
    private bool                isDragStart     = false;
    private Vector2             centerPosition  = Vector2.zero;
    
    /// <summary>
    /// Restores the option defaults and replaces inputData, dropping any drag in progress.
    /// </summary>
    public void Init(Rect controlRect, Vector2 centerPosition)
    {
        inputData = new InputEvent();

        sensitivity = 1f;
        isDragable = true;
        isDragStart = false;

        OnResize(controlRect, centerPosition);
    }

    public void Init(GameObject stick, Rect controlRect, Vector2 centerPosition)
    {
        stickObject = stick;
        Init(controlRect, centerPosition);
    }

    /// <summary>
    /// Drops every handler and inputData; Init must run again before OnUpdate, since touch handling
    /// reads inputData's fields.
    /// </summary>
    public void Clear()
    {
        onStickBegin = null;
        onStickMove = null;
        onStickEnd = null;

        inputData = null;
    }

    public void OnUpdate()
    {
        OnTouchEvent();
    }

    public void OnResize(Rect controlRect, Vector2 centerPosition)
    {
        this.controlRect = controlRect;
        this.centerPosition = centerPosition;
    }

    public void OnMoveStick(Vector3 position)
    {
        if(stickObject != null)
        {
            stickObject.transform.position = position;
        }
    }

    /// <summary>
    /// The delta uses the clamped point while the direction uses the raw point, so a finger outside
    /// the rectangle still gives a direction from its true angle.
    /// </summary>
    private void SetResult()
    {
        inputData.deltaPosition = GetDeltaPosition();
        inputData.controllerDir = GetCurrDirection();
    }

    #region Input Event method
    private void OnMouseEvent()
    {
        if (Input.GetMouseButton(0) == true)
        {
            // drag가 시작됐는지?
            if (isDragStart == true)
            {
                if (isDragable == true)
                {
                    // Mouse button 0 is reported with id 0.
                    inputData.Apply(0, Input.mousePosition);
                    SetResult();
                }
                else
                {
                    inputData.deltaPosition = Vector2.zero;
                    inputData.controllerDir = StickDirections.None;
                }

                // Unlike the touch path, a non-draggable stick sends no begin or move calls for
                // the mouse, but it still sends end on release.
                if (isDragable == true && onStickMove != null)
                {
                    onStickMove.Invoke(inputData);
                }
            }
            else
            {
                if (IsContain(Input.mousePosition) == true)
                {
                    isDragStart = true;
                    if (isDragable == true)
                    {
                        inputData.Apply(0, Input.mousePosition);
                        SetResult();
                    }
                    else
                    {
                        inputData.deltaPosition = Vector2.zero;
                        inputData.controllerDir = StickDirections.None;
                    }
                        
                    if(isDragable == true &&  onStickBegin != null)
                    {
                        onStickBegin.Invoke(inputData);
                    }
                }
            }
        }

        if (Input.GetMouseButtonUp(0) == true)
        {
            if (isDragStart == true && onStickEnd != null)
            {
                onStickEnd.Invoke(inputData);
            }

            isDragStart = false;
        }
    }

    private void OnTouchEvent()
    {
        // Every touch in this frame is visited, so a Began inside the rectangle from a second
        // finger replaces the tracked finger id.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            switch(touch.phase)
            {
                case TouchPhase.Began:
                {
                    // check touch area
                    if (IsContain(touch.position) == true)
                    {
                        isDragStart = true;
                        if (isDragable == true)
                        {
                            inputData.Apply(touch);
                            SetResult();
                        }
                        else
                        {
                            inputData.deltaPosition = Vector2.zero;
                            inputData.controllerDir = StickDirections.None;
                            // The id is still recorded, so this finger's Moved and Ended phases
                            // are matched even though no delta is produced.
                            inputData.fingerID = touch.fingerId;
                        }

                        // Begin is sent whether or not the stick is draggable, and move is
                        // likewise sent below.
                        if (onStickBegin != null)
                        {
                            onStickBegin.Invoke(inputData);
                        }
                    }
                }
                break;

                case TouchPhase.Moved:
                // Stationary is handled like Moved, so handlers get an event every frame the
                // finger is held.
                case TouchPhase.Stationary:
                {
                    if (touch.fingerId == inputData.fingerID)
                    {
                        if (isDragStart == true)
                        {
                            if (isDragable == true)
                            {
                                inputData.Apply(touch);
                                SetResult();
                            }
                            else
                            {
                                inputData.deltaPosition = Vector2.zero;
                                inputData.controllerDir = StickDirections.None;
                            }

                            if (onStickMove != null)
                            {
                                onStickMove.Invoke(inputData);
                            }
                        }
                    }
                }
                break;

                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                {
                    if (touch.fingerId == inputData.fingerID)
                    {
                        if (isDragStart == true)
                        {
                            // Cleared before onStickEnd, so the handler sees -1 while controlPoint
                            // and deltaPosition keep the last moved values.
                            inputData.fingerID = -1;
                            if (onStickEnd != null)
                            {
                                onStickEnd.Invoke(inputData);
                            }

                            isDragStart = false;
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
        Vector2 inputPos = inputData != null ? inputData.controlPoint : Vector2.zero;
        Vector2 confined = ConfineController(inputPos);

        // Example: controlRect (100,100,200,200), centerPosition (200,200) and a touch at (350,50)
        // clamp to (300,100), giving (100,-100) times sensitivity.
        return (confined - centerPosition) * sensitivity;
    }

    private StickDirections GetCurrDirection()
    {
        float theta = Vector2Angle(centerPosition, inputData.controlPoint);
        float dist = Vector2.Distance(centerPosition, inputData.controlPoint);

        // Dead zone of 5% of the rectangle's width: with width 200, touches within 10 units of the
        // center report None.
        if (dist > controlRect.width * 0.05f)
        {
            // Eight 45-degree sectors centered on the axes, with 0 degrees pointing right and
            // angles growing counterclockwise.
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
        // Vector2.Angle gives only 0 to 180 degrees; the sign of the cross product decides whether
        // the angle belongs to the lower half.
        float theta = Vector2.Angle(dir, vNorth);
        // For dir (dx,dy,0) crossed with (1,0,0), z equals -dy, so it is positive exactly when the
        // point lies below the center. Example: dir (0,-1) gives 90, then 360-90 = 270, Down.
        float cross = Vector3.Cross(dir, vNorth).z;

        if (cross > 0f)
        {
            theta = 360f - theta;
        }

        return theta;
    }

    private bool IsContain(Vector2 inputPos)
    {
        // Rect.Contains counts the min edges as inside and the max edges as outside.
        if (controlRect.Contains(inputPos) == true)
        {
            return true;
        }

        return false;
    }

    private Vector2 ConfineController(Vector2 inputPos)
    {
        // Clamps each axis into [x, x+width] and [y, y+height]; points inside pass through
        // unchanged.
        Vector2 maxPoint = new Vector2(controlRect.x + controlRect.width, controlRect.y + controlRect.height);

        if (controlRect.x > inputPos.x)
        {
            inputPos.x = controlRect.x;
        }
        else
        {
            if (maxPoint.x < inputPos.x)
            {
                inputPos.x = maxPoint.x;
            }
        }

        if (controlRect.y > inputPos.y)
        {
            inputPos.y = controlRect.y;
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
