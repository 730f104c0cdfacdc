/*
 * Shows a popup that steps through a queue of banner entries, one image at a time. The static Open
 * returns early when the box is already active or a tutorial is running. It then asks
 * BannerManager for entries that match the requested scene, activates the UI and hands the list to
 * Apply. Apply and each close step take the next entry whose texture loads and skip any without
 * one, and the box hides itself once the queue is empty. Buying moves to the entry's target scene,
 * while the disable button reports the entry's uIDx to BannerManager and then advances.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class DirectChargeEventBoxUI : UIBase
{
    [SerializeField]
    private UITexture texture_Image;

    // 하루 보지 않기
    [SerializeField]
    private UIToggle toggle_Disable;
    [SerializeField]
    private UILabel label_Disable;


    // 내부 연산용
    private List<BannerData> goodsList;
    /// <summary>
    /// Entry now on screen, or null when nothing is shown. The buy and disable handlers act on it
    /// only when it is set.
    /// </summary>
    private BannerData goodsInfo;

    #region Base
    public override void Init()
    {
        UIUtil.SetLabel(label_Disable, 900939);
        base.Init();

    }
    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Goes through OnClickClose, so a shut request moves on to the next entry while any remain and
    /// hides the box only when none are left.
    /// </summary>
    public override bool Shuts()
    {
        OnClickClose();
        return true;
    }
    #endregion

    #region Function
    /// <summary>
    /// Clears the toggle and the current entry, then takes the list and shows its first displayable
    /// entry. If no entry can be shown, both fields are cleared and the box hides right away.
    /// </summary>
    public void Apply(List<BannerData> goodsList)
    {
        if (toggle_Disable != null)
        {
            toggle_Disable.value = false;
        }
        this.goodsInfo = null;
        this.goodsList = goodsList;
        
        if(!ApplyNextGoods())
        {
            this.goodsInfo = null;
            this.goodsList = null;
            SetActive(false);
        }
    }

    /// <summary>
    /// Pops the front entry into goodsInfo and tries to show it, recursing on the rest if that
    /// fails. With three entries where only the third has a Texture2D, the first two are removed
    /// and dropped, and true comes back with the third shown. A null or empty list returns false.
    /// </summary>
    bool ApplyNextGoods()
    {
        if (goodsList == null)
            return false;

        if (goodsList.Count <= 0)
            return false;

        goodsInfo = goodsList[0];
        goodsList.Remove(goodsInfo);
        if(ApplyGoods(goodsInfo))
        {
            return true;
        }
        return ApplyNextGoods();
    }

    /// <summary>
    /// An entry counts as displayable only when its texture is a Texture2D. A null texture or any
    /// other texture type returns false and leaves the image unchanged.
    /// </summary>
    bool ApplyGoods(BannerData goods)
    {
        Texture2D texture = goods.GetTexture() as Texture2D;
        if(texture != null)
        {
            UIUtil.SetTexture(texture_Image, texture);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing past the sound when no entry is shown. Otherwise the box hides first and then
    /// moves to the entry's destination scene codes.
    /// </summary>
    public void OnClickBuy()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if(goodsInfo != null)
        {
            SetActive(false);
            AppMove.Action(goodsInfo.moveSceneCode, goodsInfo.moveSceneSubCode);

        }
    }

    /// <summary>
    /// Reports the current entry before advancing, and resets the toggle so the next entry starts
    /// unchecked.
    /// </summary>
    public void OnClickDisable()
    {
        if(goodsInfo != null)
        {
            BannerManager.Inst.OnTodayDisiable(goodsInfo.uIDx);
        }

        if(toggle_Disable != null)
        {
            toggle_Disable.value = false;
        }

        OnClickClose();
    }

    /// <summary>
    /// Shows the next displayable entry in place of the current one. Only when none remain are both
    /// fields cleared and the box hidden.
    /// </summary>
    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        if(!ApplyNextGoods())
        {
            this.goodsInfo = null;
            this.goodsList = null;

            SetActive(false);
        }
    }

    #endregion

    #region Open, Close
    /// <summary>
    /// Filter passed to BannerManager.GetGoodsList. It compares each entry's open scene code and
    /// subcode with the scene the popup was opened for, using AppMove.IsEqualScene.
    /// </summary>
    private struct OpenSceneCheck : BannerData.IOpenCheck
    {
        private SceneType scene;
        private int subScene;

        public OpenSceneCheck(SceneType scene, int subScene)
        {
            this.scene = scene;
            this.subScene = subScene;
        }

        public bool IsEqualScene(BannerData data)
        {
            return AppMove.IsEqualScene((SceneType)data.openSceneCode, data.openSceneSubCode, scene, subScene);
        }
    }

    /// <summary>
    /// Returns null without opening in three cases: the box is already active, a tutorial is
    /// running, or GetGoodsList returns false. A non-null result can still end up hidden if Apply
    /// finds no entry with a texture.
    /// </summary>
    public static DirectChargeEventBoxUI Open(SceneType scene, int subScene = 0)
    {
        if(MainUI.IsActiveUI(UI.DirectChargeEventBox))
        {
            return null;
        }

        if(TutorialManager.Inst.IsTutorial())
        {
            return null;
        }

        List<BannerData> goodsList;
        if(!BannerManager.Inst.GetGoodsList(new OpenSceneCheck(scene,subScene), out goodsList))
        {
            return null;
        }


        DirectChargeEventBoxUI ui = MainUI.ActiveUI<DirectChargeEventBoxUI>(UI.DirectChargeEventBox, new UIResc("BoxUI/DirectlyChargeEventBoxUI"));
        if(ui != null)
        {
            ui.Apply(goodsList);
        }
        return ui;
    }

    public static void Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MainUI.InactiveUI<DirectChargeEventBoxUI>(UI.DirectChargeEventBox);
    }
    #endregion
}
