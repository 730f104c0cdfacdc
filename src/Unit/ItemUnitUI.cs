/*
 * Presents one item as an icon, a name label and a background, with an optional tooltip driven
 * through the ToolTip interface. The static Active and Apply helpers find or attach the component
 * under a parent and bind its widgets. They then set the viewer, tooltip and icon prefab before
 * Apply, because Apply reads the viewer and the icon setup reads the tooltip. The icon is either
 * assigned directly or built from item_IconPrefab. Its tip, break and click events are routed back
 * here to show or hide the tooltip for the current item and to raise onClick.
 */
using System;
using UnityEngine;

namespace Unit
{
    public class ItemUnitUI : UIBase
    {
        [SerializeField]
        private GameObject root_ItemIcon;
        [SerializeField]
        private ItemIconUI unit_ItemIcon;
        [SerializeField]
        private UILabel label_ItemName;
        [SerializeField]
        private UISprite sprite_Backgroud;
        [SerializeField]
        private UIResc item_IconPrefab = new UIResc();
        /// <summary>
        /// Display options read by Apply and by the tooltip. The default is all false and zero, so
        /// the background is hidden and the tip time is 0.
        /// </summary>
        [SerializeField]
        private Viewer item_Viewer = default(Viewer);
        /// <summary>
        /// Holds the last item given to Apply. The tooltip shows this item, so Apply must run
        /// before a tip can show the right one.
        /// </summary>
        private ItemUnit item_Unit = default(ItemUnit);
        private ToolTip item_ToolTip;
        public Action onClick;

        public static ItemUnitUI Active(GameObject root, bool active = true)
        {
            ItemUnitUI unitItem = GameObjectUtil.FindChildInComponent<ItemUnitUI>(root.transform);
            if (null == unitItem)
            {
                // A newly attached component is bound with FindUIs right away, because Apply and
                // the icon setup need its widgets.
                unitItem = root.AddComponent<ItemUnitUI>();
                if (null != unitItem)
                    unitItem.FindUIs();
                if (null == unitItem)
                {
                    UnityEngine.Debug.LogError("[UI] Unit.ItemUnitUI active failed!");
                    return null;
                }
            }
            if (null != unitItem)
                unitItem.SetActive(active);
            return unitItem;
        }

        public static ItemUnitUI Apply(GameObject goParent, ItemUnit item, Action onClick = null)
        {
            ItemUnitUI itemUnitUi = ItemUnitUI.Active(goParent, true);
            if (itemUnitUi != null)
            {
                itemUnitUi.Apply(item, false);
                itemUnitUi.onClick = onClick;
            }
            return itemUnitUi;
        }

        public static ItemUnitUI Apply(GameObject goParent, ItemUnit item, ItemUnitUI.Viewer viewer, ItemUnitUI.ToolTip tooltip = null, Action onClick = null)
        {
            ItemUnitUI itemUnitUi = ItemUnitUI.Active(goParent, true);
            if (itemUnitUi != null)
            {
                itemUnitUi.SetViewer(viewer);
                itemUnitUi.SetToolTip(tooltip, false);
                itemUnitUi.Apply(item, false);
                itemUnitUi.onClick = onClick;
            }
            return itemUnitUi;
        }

        public static ItemUnitUI Apply(GameObject goParent, ItemUnit item, ItemUnitUI.Viewer viewer, UIResc icon, ItemUnitUI.ToolTip tooltip = null, Action onClick = null)
        {
            ItemUnitUI itemUnitUi = ItemUnitUI.Active(goParent, true);
            if (itemUnitUi != null)
            {
                itemUnitUi.SetViewer(viewer);
                itemUnitUi.SetToolTip(tooltip, false);
                itemUnitUi.SetItemIconPrefab(icon, false);
                itemUnitUi.Apply(item, false);
                itemUnitUi.onClick = onClick;
            }
            return itemUnitUi;
        }

        private void Awake()
        {
            this.InitItemIcon();
        }

        private void InitItemIcon()
        {
            // The icon is built at most once. Creation is skipped when an icon already exists,
            // when there is no root, or when the prefab is not valid.
            if (null == this.unit_ItemIcon && null != this.root_ItemIcon && this.item_IconPrefab.isValid)
                this.unit_ItemIcon = UIBase.MakeUI<ItemIconUI>(this.root_ItemIcon, this.item_IconPrefab, true, false);
            if (!(null != this.unit_ItemIcon))
                return;
            // Callbacks are reassigned on every call, so repeated setup replaces them instead of
            // stacking them.
            this.unit_ItemIcon.onActive = new Action<GameObject>(this.OnShowToolTip);
            this.unit_ItemIcon.onBreak = new Action(this.OnHideToolTip);
            this.unit_ItemIcon.onClick = new Action(this.OnClickItem);
            // The icon's collider is on only while a tooltip is set.
            this.unit_ItemIcon.SetCollider(this.item_ToolTip != null);
        }

        public void FindUIs()
        {
            if (null == this.root_ItemIcon)
            {
                this.root_ItemIcon = GameObjectUtil.FindChildByName(this.gameObject, "Root_ItemIcon");
                // With no child of that name, the icon is placed under this object itself.
                if (null == this.root_ItemIcon)
                    this.root_ItemIcon = this.gameObject;
            }
            if (null == this.label_ItemName)
            {
                this.label_ItemName = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Label_ItemName");
                if (null == this.label_ItemName)
                    this.label_ItemName = GameObjectUtil.FindChildInComponent<UILabel>(this.transform);
            }
            if (null == this.sprite_Backgroud)
            {
                this.sprite_Backgroud = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_BG");
                if (null == this.sprite_Backgroud)
                    this.sprite_Backgroud = GameObjectUtil.FindChildInComponent<UISprite>(this.transform);
            }
            this.InitItemIcon();
        }

        public void SetViewer(ItemUnitUI.Viewer viewer)
        {
            this.item_Viewer = viewer;
        }

        public void SetToolTip(ItemUnitUI.ToolTip tooltip, bool isForce = false)
        {
            // Setting the same tooltip again skips the icon setup unless isForce is true.
            if (!isForce && this.item_ToolTip == tooltip)
                return;
            this.item_ToolTip = tooltip;
            this.InitItemIcon();
        }

        public void SetItemIconPrefab(UIResc resc, bool isReload = false)
        {
            this.item_IconPrefab = resc;
            // Reload detaches and hides the old icon and clears the reference, so InitItemIcon
            // builds a new one from the new prefab. Without reload, the existing icon stays in
            // place.
            if (isReload && null != this.unit_ItemIcon)
            {
                this.unit_ItemIcon.transform.parent = null;
                this.unit_ItemIcon.SetActive(false);
                this.unit_ItemIcon = null;
            }
            this.InitItemIcon();
        }

        public void Apply(ItemUnit item, bool enableOption = false)
        {
            this.item_Unit = item;
            if (this.unit_ItemIcon != null)
                this.unit_ItemIcon.Apply(this.item_Unit.itemID, enableOption);
            // GetItemName receives the inverse of isOnlyValue. With the default viewer,
            // isOnlyValue is false, so true is passed.
            UIUtil.SetLabel(this.label_ItemName, Manage.Utility.GetItemName(this.item_Unit, !this.item_Viewer.isOnlyValue), null);
            UIUtil.SetActive(this.sprite_Backgroud, this.item_Viewer.isActiveBG);
        }

        public void OnShowToolTip(GameObject goTipRoot)
        {
            if (this.item_ToolTip == null)
                return;
            // A negative tipShowTime means no time limit: -1 becomes float.MaxValue, while 2.5 is
            // passed as 2.5 and the default 0 as 0.
            this.item_ToolTip.Show(this.item_Unit, null != goTipRoot ? goTipRoot : this.gameObject, 0.0f <= this.item_Viewer.tipShowTime ? this.item_Viewer.tipShowTime : float.MaxValue);
        }

        public void OnHideToolTip()
        {
            if (this.item_ToolTip == null)
                return;
            this.item_ToolTip.Hide();
        }

        private void OnClickItem()
        {
            if (this.onClick == null)
                return;
            this.onClick();
        }

        public void SetStringColor(Color _color)
        {
            // Requires the name label to be bound, either through serialized setup or through
            // FindUIs.
            this.label_ItemName.color = _color;
        }

        public void ActiveName(bool bActive)
        {
            this.label_ItemName.gameObject.SetActive(bActive);
        }

        [Serializable]
        public struct Viewer
        {
            public bool isOnlyValue;
            public bool isActiveBG;
            public float tipShowTime;

            public Viewer(bool isOnlyValue, bool isActiveBG = false, float tipShowTime = 0.0f)
            {
                this.isOnlyValue = isOnlyValue;
                this.isActiveBG = isActiveBG;
                this.tipShowTime = tipShowTime;
            }

            public Viewer(bool isOnlyValue, float tipShowTime)
              : this(isOnlyValue, false, tipShowTime)
            {
            }

            /// <summary>
            /// Sets only the tip time and leaves the name flag and the background off.
            /// </summary>
            public Viewer(float tipShowTime)
              : this(false, false, tipShowTime)
            {
            }
        }

        public interface ToolTip
        {
            /// <summary>
            /// The default showTime equals float.MaxValue, the same value OnShowToolTip uses for an
            /// unlimited tip.
            /// </summary>
            void Show(ItemUnit item, GameObject go, float showTime = 3.402823E+38f);

            void Hide();
        }
    }
}
