/*
 * Keeps a pooled list of count items under a grid in a scroll view, plus a filter box that opens
 * and closes when the notice object is clicked. Awake wires the notice click to toggle the box and
 * play the chosen sound. Apply runs from Start, or earlier if another caller invokes it; it builds
 * the pool once, rebuilds the items and leaves the box closed. Clear runs on destroy, removes the
 * items through the pool and drops the delegates.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Unit
{
    [RequireComponent(typeof(UIPanel))]
    public class ScrollFilterUI : UIBase
    {
        public enum Sound
        {
            None,
            Ok,
            MenuSelect,
            Close,
        }

        public Sound sound;
        public int count;

        public GameObject filterBox;
        public UIScrollView sv;
        public UIGrid grid;
        public GameObject prefab;
        public GameObject notice;

        GameObjectPool goPool;
        List<GameObject> lst;
        EventDelegate onClickSound;
        EventDelegate onClickFilter;
        EventDelegate onCloseFilter;

        bool isInit;
        bool isOpened;

        public override void Clear()
        {
            ClearPool();
            goPool = null;
            lst = null;
            onClickFilter = null;
            onClickSound = null;
            onCloseFilter = null;
        }

        /// <summary>
        /// Guarded by isInit because Apply may call it before Unity does. A second run would add
        /// another UIEventTrigger and double the click handlers.
        /// </summary>
        void Awake()
        {
            if (isInit)
                return;

            lst = new List<GameObject>();
            onClickFilter = new EventDelegate(OnClickFilter);
            onClickSound = new EventDelegate(OnClickSound);
            onCloseFilter = new EventDelegate(OnCloseFilter);

            NGUITools.AddWidgetCollider(notice);
            var ect = notice.AddComponent<UIEventTrigger>();
            // The toggle is added before the sound, so the box state changes first on each click.
            ect.onClick.Add(onClickFilter);
            ect.onClick.Add(onClickSound);

            isInit = true;
        }

        void Start()
        {
            Apply();
        }

        void OnDestroy()
        {
            Clear();
        }

        public T Get<T>(int idx) where T : MonoBehaviour
        {
            // Returns default for an index at or past the number of built items.
            return idx < lst.Count ? lst[idx].GetComponent<T>() : default(T);
        }

        public void Apply()
        {
            if (false == isInit)
                Awake();

            // The pool is created once with count objects and reused by later Apply calls.
            if (null == goPool)
                goPool = GameObjectPool.MakeComponent(gameObject, prefab, count);

            Refresh();

            isOpened = false;
            UIUtil.SetActive(filterBox, false);
        }

        /// <summary>
        /// Removes all current items, adds count new ones from the pool, repositions the grid after
        /// each one, and finally resets the scroll view's position.
        /// </summary>
        public void Refresh()
        {
            ClearPool();

            for (int i = 0; i < count; i++)
            {
                AddItem();

                if (null != grid)
                    grid.Reposition();
            }

            if (null != sv)
                sv.ResetPosition();
        }

        GameObject AddItem()
        {
            if (null == goPool || null == grid)
                return null;

            GameObject go = goPool.AddChild(grid.gameObject);

            if (null == go)
                return null;

            lst.Add(go);

            return go;
        }

        void ClearPool()
        {
            if (null != goPool && goPool.Remove(grid.gameObject))
                grid.Reposition();

            if (null != lst)
                lst.Clear();
        }

        bool IsClick(GameObject hoveredObj)
        {
            if (this == hoveredObj)
                return true;

            for (int i = 0; i < lst.Count; i++)
            {
                if (hoveredObj == lst[i])
                    return true;
            }

            return false;
        }

        void OnClickSound()
        {
            switch (sound)
            {
                case Sound.Ok:
                    AppSound.PlayUISound(UIEffectSound.Ok);
                    break;
                case Sound.MenuSelect:
                    AppSound.PlayUISound(UIEffectSound.MenuSelect);
                    break;
                case Sound.Close:
                    AppSound.PlayUISound(UIEffectSound.Cancel);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Toggles the box. The open and close methods ignore calls that would not change isOpened.
        /// </summary>
        void OnClickFilter()
        {
            if (false == isOpened) OnOpenFilter();
            else OnCloseFilter();
        }

        public void OnOpenFilter()
        {
            if (isOpened)
                return;

            isOpened = true;
            UIUtil.SetActive(filterBox, true);
        }

        public void OnCloseFilter()
        {
            if (false == isOpened)
                return;

            isOpened = false;
            UIUtil.SetActive(filterBox, false);
        }
    }
}
