/*
 * Binds an integer key to a UIButton on the same GameObject so that a click calls a callback with
 * that key. The static Active helpers find or add this component, run Init, and optionally set the
 * text and colour of the child label. Remove runs Clear, which drops the key and callback and
 * unhooks the click handler.
 */
using UnityEngine;
using System;

public class UIActionButton : UnityEngine.MonoBehaviour {

    private int actionKey;
    private Action<int> actionEvent;

    public UIActionButton()
    {
    }

    #region public function area
    /// <summary>
    /// The UIButton is optional; without one, only the key and callback are stored, and OnClickItem
    /// fires only when other code calls it.
    /// </summary>
    public void Init(int activeKey, Action<int> actionEvent)
    {
        //base init
        this.actionKey = activeKey;
        this.actionEvent = actionEvent;

        UnityEngine.GameObject go = gameObject;
        UIButton btn = go.GetComponent<UIButton>();
        if (btn != null)
        {
            EventDelegate.Add(btn.onClick, OnClickItem);
        }
    }

    public void Clear()
    {
        this.actionKey = 0;
        this.actionEvent = null;

        UnityEngine.GameObject go = gameObject;
        UIButton btn = go.GetComponent<UIButton>();

        if (btn != null)
        {
            // Removing the same method that Init added detaches the click, so a later Init can
            // rebind the button to a new key.
            EventDelegate.Remove(btn.onClick, OnClickItem);
        }
    }

    /// <summary>
    /// Does nothing after Clear or when no callback was given, since actionEvent is then null.
    /// </summary>
    public void OnClickItem()
    {
        if(this.actionEvent != null)
            this.actionEvent(this.actionKey);
    }

    public void SetLabel(string text)
    {
        // Expects a direct child transform named Label that carries a UILabel.
        UILabel label = this.transform.Find("Label").GetComponent<UILabel>();
        if(label != null)
        {
            label.text = text;
        }
    }

    public void SetLabel(string text, Color color)
    {
        UILabel label = this.transform.Find("Label").GetComponent<UILabel>();
        if (label != null)
        {
            label.text = text;
            label.color = color;
            // MarkAsChanged makes NGUI rebuild the label so the new colour shows.
            label.MarkAsChanged();
        }
    }

    public void SetLabelColor(Color color)
    {
        UILabel label = this.transform.Find("Label").GetComponent<UILabel>();
        if (label != null)
        {
            label.color = color;
            label.MarkAsChanged();
        }
    }
    #endregion

    #region static function area
    /// <summary>
    /// Forwards its GameObject to the overload below; a null root returns null.
    /// </summary>
    public static UIActionButton Active(MonoBehaviour root, int actionKey, Action<int> actionEvent, string text = null, UIColor color = null)
    {
        if (root == null)
            return null;

        return Active(root.gameObject, actionKey, actionEvent, text, color);
    }

    public static UIActionButton Active(GameObject root, int actionKey, Action<int> actionEvent, string text = null, UIColor color = null)
    {
        if (root == null)
            return null;

        UIActionButton btn = root.GetComponent<UIActionButton>();
        if (btn == null)
        {
            // Adds the component on first use, so repeated calls reuse one instance and just
            // rebind it.
            btn = root.AddComponent<UIActionButton>();
        }

        if (btn != null)
        {
            btn.Init(actionKey, actionEvent);

            // setting label text
            if (text != null)
            {
                btn.SetLabel(text);
            }

            // setting label color
            if(color != null)
            {
                // The cast needs a conversion from UIColor to UnityEngine.Color.
                btn.SetLabelColor((Color)color);
            }
        }
        return btn;
    }

    public static UIActionButton Remove(MonoBehaviour root)
    {
        if (root == null)
            return null;

        return Remove(root.gameObject);
    }

    /// <summary>
    /// Returns the cleared component, or null if there is none; the component stays attached.
    /// </summary>
    public static UIActionButton Remove(GameObject root)
    {
        if (root == null)
            return null;

        UIActionButton btn = root.GetComponent<UIActionButton>();
        if (btn != null)
        {
            btn.Clear();
        }
        return btn;
    }
    #endregion

}
