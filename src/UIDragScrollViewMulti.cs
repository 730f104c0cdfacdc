/*
 * Forwards press, drag, scroll and pan events from this collider to the UIScrollView above it.
 * When that scroll view's panel has a parent panel carrying a UIScrollView, the first drag after
 * each press picks one of the two by direction: mostly vertical motion goes to the inner view and
 * anything else to the outer one. angle holds that choice until the next press resets it.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a collider allows dragging of the scroll view the collider belongs to.
/// </summary>

public class UIDragScrollViewMulti : MonoBehaviour
{
    /// <summary>
    /// Scroll view that will be dragged by the script.
    /// </summary>
    public UIScrollView scrollView;

    /// <summary>
    /// Outer scroll view, set by FindScrollView from the inner view's parent panel; null means all
    /// drags go to the inner view.
    /// </summary>
    public UIScrollView scrollViewParent;

    /// <summary>
    /// Serialized older field; OnEnable moves its value into scrollView when scrollView is empty,
    /// then clears it.
    /// </summary>
    [HideInInspector][SerializeField] private UIScrollView draggablePanel;


    private Transform mTrans;
    private UIScrollView mScroll;
    private bool mAutoFind = false;
    private bool mStarted = false;
    [System.NonSerialized]
    private bool mPressed = false;
    /// <summary>
    /// -1 means no direction has been chosen yet for the current press; Vector2.Angle only returns
    /// values from 0 to 180.
    /// </summary>
    private float angle = -1;


    void OnEnable()
    {
        mTrans = transform;

        if (scrollView == null && draggablePanel != null)
        {
            scrollView = draggablePanel;
            draggablePanel = null;
        }

        // Before Start has run, the lookup is left to Start; after that, re-enabling searches
        // again when auto-found or unset.
        if (mStarted)
        {
            if (mAutoFind || mScroll == null)
                FindScrollView();
        }
    }

    void Start ()
    {
        mStarted = true;
        FindScrollView();
    }

    /// <summary>
    /// Find the scroll view that should receive drag events.
    /// </summary>

    void FindScrollView ()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(mTrans);

        // An assigned scroll view is kept, and an auto-found one is replaced if the hierarchy now
        // gives a different one.
        if (scrollView == null || (mAutoFind && scrollView != sv))
        {
            scrollView = sv;
            mAutoFind = true;
        }
        else if (scrollView == sv)
        {
            mAutoFind = true;
        }
        mScroll = scrollView;
        
        if (scrollView != null)
        {
            scrollView.panel.ParentHasChanged();
            // Refreshing the panel's parent link first lets parentPanel reflect the current
            // hierarchy before the outer view is looked up.
            scrollViewParent = scrollView.panel.parentPanel != null ? scrollView.panel.parentPanel.GetComponent<UIScrollView>() : null;
        }
    }

    void OnDisable()
    {
        // Releases the scroll view if this object is disabled mid-press, unless the scroll view
        // contains a UIWrapContent.
        if(mPressed && mScroll != null)
        {
            if(null == mScroll.GetComponentInChildren<UIWrapContent>())
            {
                mScroll.Press(false);
                mScroll = null;
            }
        }
    }

    void OnPress (bool pressed)
    {
        // If this script was moved to a different game object, search for the scroll view again
        mPressed = pressed;

        // A changed scrollView is taken over here, and auto-finding is turned off.
        if (mAutoFind && mScroll != scrollView)
        {
            mScroll = scrollView;
            mAutoFind = false;
        }

        if(scrollView && enabled && NGUITools.GetActive(gameObject))
        {
            // Both views get the press, so whichever wins the first drag already has a press
            // started.
            scrollView.Press(pressed);
            if(scrollViewParent != null)
            {
                scrollViewParent.Press(pressed);
            }
            // Each new press or release clears the direction so the next drag picks again.
            angle = -1;

            if (!pressed && mAutoFind)
            {
                scrollView = NGUITools.FindInParents<UIScrollView>(mTrans);
                mScroll = scrollView;
            }
        }
    }

    void OnDrag (Vector2 delta)
    {
        if (scrollView && NGUITools.GetActive(this))
        {
            // With no outer view there is nothing to choose between, so every drag goes to the
            // inner view.
            if (scrollViewParent == null)
            {
                scrollView.Drag();
                return;
            }

            if (angle == -1)
            {
                angle = Vector2.Angle(delta, Vector2.right);

                // For example delta (0, 10) gives 90 degrees and the inner view; (10, 2) gives
                // about 11 degrees and the outer view.
                if(angle > 45 && angle < 135)
                {
                    scrollViewParent.Press(false);
                    scrollView.Press(true);
                }
                else
                {
                    scrollViewParent.Press(true);
                    scrollView.Press(false);
                }
            }
            
            // The choice made on the first drag holds for every later drag in the same press.
            if (angle > 45 && angle < 135)
            {
                scrollView.Drag();
            }
            else
            {
                scrollViewParent.Drag();
            }
        }
    }

    void OnScroll (float delta)
    {
        if (scrollView && NGUITools.GetActive(this)) scrollView.Scroll(delta);
    }

    public void OnPan (Vector2 delta)
    {
        if (scrollView && NGUITools.GetActive(this)) scrollView.OnPan(delta);
    }
}
