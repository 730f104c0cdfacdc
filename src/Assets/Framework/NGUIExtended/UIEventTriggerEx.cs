/*
 * Adds long-press detection to NGUI's event trigger. OnPress arms a per-object timer, Update
 * advances it each frame and fires onLongPress once PressTime is reached, and OnDrag cancels the
 * armed press and fires onLongPressRelease once the touch has moved far enough. The base class's
 * static current field is set around each delegate call, so a handler firing while another
 * trigger's handlers run is dropped.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Framework.NGUIExtended
{
    public class UIEventTriggerEx : UIEventTrigger
    {
        /// <summary>
        /// Static, so one threshold in seconds is shared by every instance; changing it affects all
        /// triggers at once.
        /// </summary>
        public static float PressTime = 0.5f;

        /// <summary>
        /// True while a press is armed and a long press may still fire; cleared by release, by
        /// firing, or by drag cancel.
        /// </summary>
        bool bPress = false;
        float PressCurrentTime = 0.0f;

        public List<EventDelegate> onLongPress = new List<EventDelegate>();
        public List<EventDelegate> onLongPressRelease = new List<EventDelegate>();

        // OnPress 이벤트의 오버라이드
        void OnPress(bool pressed)
        {
            // Besides the reentrancy guard, presses are ignored while the collider is disabled,
            // and then bPress and the timer are left as they were.
            if (current != null || !isColliderEnabled) return;

            current = this;

            // Call the registered Delegate
            if (pressed)
            {
                EventDelegate.Execute(onPress);
            }
            else
            {
                EventDelegate.Execute(onRelease);
            }

            current = null;

            // A press arms the timer from zero, and a release disarms it, so a release before
            // PressTime means Update never fires onLongPress.
            bPress = pressed;
            PressCurrentTime = 0.0f;
        }

        void OnDragStart()
        {
            if (current != null) return;
            current = this;
            EventDelegate.Execute(onDragStart);
            current = null;
        }

        void OnDragEnd()
        {
            if (current != null) return;
            current = this;
            EventDelegate.Execute(onDragEnd);
            current = null;
        }

        void OnDrag(Vector2 delta)
        {
            if (current != null) return;
            current = this;

            EventDelegate.Execute(onDrag);

            current = null;

            // Drag events can arrive while still pressed; only a press that is still armed can be
            // cancelled here.
            if(bPress == true)
            {
                if(UICamera.currentTouch != null)
                {
                    // The test uses the touch's total movement since press, not this frame's
                    // delta, so slow creeping drags also cancel once they pass 50 units.
                    if(UICamera.currentTouch.totalDelta.magnitude > 50.0f )
                    {
                        bPress = false;
                        EventDelegate.Execute(onLongPressRelease);
                    }
                }
            }
        }

        void Update()
        {
            if (bPress == true)
            {
                PressCurrentTime += Time.deltaTime;

                // With PressTime 0.5 at 60 fps, about 30 frames of deltaTime (about 0.0167 each)
                // pass before this triggers.
                if (PressCurrentTime >= PressTime)
                {
                    OnLongPress();
                }
            }
        }

        void OnLongPress()
        {
            if (current != null) return;

            current = this;

            // Call the registered Delegate
            EventDelegate.Execute(onLongPress);

            current = null;

            // Disarming after firing makes the long press happen once per press instead of every
            // later frame.
            bPress = false;
        }
    }
}
