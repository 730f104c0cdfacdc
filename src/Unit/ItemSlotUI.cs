/*
 * Fills a simple item slot made of a name label, an icon texture and an optional background
 * sprite. The static ApplyItem overloads accept any GameObject or MonoBehaviour. They reuse an
 * ItemSlotUI found under it, or attach a new one and bind its widgets by name through FindUIs.
 * They then apply either an item id and count or an icon and name pair. They return false when no
 * slot can be obtained or when a MonoBehaviour root is null.
 */
using Manage;
using System;
using UnityEngine;

namespace Unit
{
    [Serializable]
    public class ItemSlotUI : UIBase
    {
        [SerializeField]
        private UILabel label_Name;
        [SerializeField]
        private UITexture texture_Icon;
        [SerializeField]
        private UISprite spriteBG;

        /// <summary>
        /// Each widget is first looked up by its expected child name and, failing that, by a
        /// component of the same type found under this transform, so slot prefabs that use other
        /// names still bind.
        /// </summary>
        public void FindUIs()
        {
            this.label_Name = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Label_ItemName");
            if (null == this.label_Name)
                this.label_Name = GameObjectUtil.FindChildInComponent<UILabel>(this.transform);
            this.texture_Icon = GameObjectUtil.FindChildComponentByName<UITexture>(this.transform, "Texture_ItemIcon");
            if (null == this.texture_Icon)
                this.texture_Icon = GameObjectUtil.FindChildInComponent<UITexture>(this.transform);
            this.spriteBG = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_BG");
            if (!(null == this.spriteBG))
                return;
            this.spriteBG = GameObjectUtil.FindChildInComponent<UISprite>(this.transform);
        }

        public void Apply(int uID, int count, bool bNameMark, bool bShowBG = false)
        {
            // The name text is built from the item id and count, with bNameMark passed on to
            // GetItemName.
            UIUtil.SetLabel(this.label_Name, Manage.Utility.GetItemName(uID, count, bNameMark), null);
            UIUtil.SetTexture(this.texture_Icon, Manage.Utility.GetItemIcon(uID), false);
            // The background is toggled only when one was found. A slot without a background
            // ignores bShowBG.
            if (!(null != this.spriteBG))
                return;
            this.spriteBG.gameObject.SetActive(bShowBG);
        }

        public void Apply(ItemUnitEx item, bool bNameMark, bool bShowBG = false)
        {
            this.Apply(item.itemID, item.itemCount, bNameMark, bShowBG);
        }

        /// <summary>
        /// Resolves the icon by name instead of by item id, and shows szName exactly as given.
        /// </summary>
        public void Apply(string szIcon, string szName, bool bNameMark, bool bShowBG = false)
        {
            UIUtil.SetLabel(this.label_Name, szName, null);
            UIUtil.SetTexture(this.texture_Icon, Manage.Utility.GetItemIcon(szIcon), false);
            if (!(null != this.spriteBG))
                return;
            this.spriteBG.gameObject.SetActive(bShowBG);
        }

        public static bool ApplyItem(GameObject root, int uID, int count = 0, bool bNameMark = true, bool bShowBG = false)
        {
            ItemSlotUI gcSlot = GameObjectUtil.FindChildInComponent<ItemSlotUI>(root.transform);
            if (null == gcSlot)
            {
                gcSlot = root.AddComponent<ItemSlotUI>();
                if (null != gcSlot)
                    gcSlot.FindUIs();
                if (null == gcSlot)
                {
                    Debug.LogErrorFormat("[ItemSlotUI] apply({0},{1}) is failed", uID, count);
                    return false;
                }
            }
            // Example: ApplyItem(go, 101, 5) wraps id 101 and count 5 in an ItemUnitEx and ends in
            // Apply(101, 5, true, false). That shows the name with the mark and hides the
            // background if the slot has one.
            gcSlot.Apply(new ItemUnitEx(uID, count), bNameMark, bShowBG);
            return true;
        }

        public static bool ApplyItem(MonoBehaviour root, int uID, int count = 0, bool bNameMark = true, bool bShowBG = false)
        {
            // A null MonoBehaviour returns false without touching any slot.
            if (null == root)
                return false;
            return ItemSlotUI.ApplyItem(root.gameObject, uID, count, bNameMark, bShowBG);
        }

        public static bool ApplyItem(GameObject root, ItemUnitEx item, bool bNameMark, bool bShowBG = false)
        {
            return ItemSlotUI.ApplyItem(root, item.itemID, item.itemCount, bNameMark, bShowBG);
        }

        public static bool ApplyItem(MonoBehaviour root, ItemUnitEx item, bool bNameMark, bool bShowBG = false)
        {
            if (null == root)
                return false;
            return ItemSlotUI.ApplyItem(root.gameObject, item.itemID, item.itemCount, bNameMark, bShowBG);
        }

        public static bool ApplyItem(GameObject root, string szIcon, string szName = null, bool bNameMark = true, bool bShowBG = false)
        {
            ItemSlotUI gcSlot = GameObjectUtil.FindChildInComponent<ItemSlotUI>(root.transform);
            if (null == gcSlot)
            {
                gcSlot = root.AddComponent<ItemSlotUI>();
                if (null != gcSlot)
                    gcSlot.FindUIs();
            }
            if (null != gcSlot)
            {
                gcSlot.Apply(szIcon, szName, bNameMark, bShowBG);
                return true;
            }
            Debug.LogErrorFormat("[ItemSlotUI] apply({0},{1}) is failed", szIcon, szName);
            return false;
        }

        public static bool ApplyItem(MonoBehaviour root, string szIcon, string szName = null, bool bNameMark = true, bool bShowBG = false)
        {
            if (null == root)
                return false;
            return ItemSlotUI.ApplyItem(root.gameObject, szIcon, szName, bNameMark, bShowBG);
        }
    }
}
