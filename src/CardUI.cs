using UnityEngine;
using Card;

/// <summary>
/// 선수 카드 공통 베이스. 표시할 PlayerBase 를 들고, 클릭/롱프레스 이벤트를 uniqueID / playerID 로 넘긴다.
/// 실제 그리기는 SmallCardItem, ListTypePlayerCardUI 등 파생 클래스가 한다.
/// </summary>
public class CardUI : MonoBehaviour
{
    public delegate void dgOnClickCard(int uID);

    #region UI DELEGATE
    public dgOnClickCard onClick;           // playerID
    public dgOnClickCard onClickUID;        // uniqueID
    public dgOnClickCard onPressEvent;      // uniqueID
    public dgOnClickCard onReleaseEvent;    // uniqueID
    #endregion

    public PlayerBase playerBase { get; protected set; }
    public int uniqueID { get { return playerBase != null ? playerBase.uniqueID : 0; } }
    public int playerID { get { return playerBase != null ? playerBase.playerID : 0; } }
    public int slotNo { get; private set; }

    public bool isCheck { get; private set; }
    public bool isLock { get; private set; }
    public bool isTraining { get; private set; }
    public bool isDetail { get; private set; }

    public virtual void Init()
    {
        playerBase = null;
        isCheck = false;
        isLock = false;
        isTraining = false;
    }

    public virtual void Clear()
    {
        playerBase = null;
        onClick = null;
        onClickUID = null;
        onPressEvent = null;
        onReleaseEvent = null;
    }

    public virtual void Apply(PlayerBase pb = null)
    {
        if (pb != null)
            playerBase = pb;
    }

    public virtual void Apply(Match.Player player = null)
    {
        Apply(player != null ? player.playerBase : null);
    }

    /// <summary>
    /// A card of the player with this ID (not one of the user's cards).
    /// </summary>
    public virtual void Apply(int playerID)
    {
        Apply(PlayerFactory.BuildNewCard(playerID));
    }

    /// <summary>
    /// 다른 선수로 바뀌었을 때만 playerBase 를 교체하고 true. 같은 선수면 false (다시 그릴 필요 없음).
    /// </summary>
    public virtual bool Adjust(PlayerBase player)
    {
        if (player == null)
            return false;
        if (playerBase == player)
            return false;
        playerBase = player;
        return true;
    }

    public virtual bool Adjust(Match.Player player)
    {
        return Adjust(player != null ? player.playerBase : null);
    }

    public virtual void SetSelected(bool isActive, SelectType type = SelectType.Dest) { }
    public virtual void SetCheckActive(bool isActive) { isCheck = isActive; }
    public virtual void SetLockActive(bool isActive) { isLock = isActive; }
    public virtual void SetTrainingActive(bool isActive) { isTraining = isActive; }
    public virtual void SetConditionActive(bool isActive) { }
    public virtual void SetDetailActive(bool isActive) { isDetail = isActive; }
    public virtual void SetOverall(int overall) { }
    public virtual void SetSlotNo(int index) { slotNo = index; }

    /// <summary>
    /// NGUI 가 터치한 카드에 보내는 클릭: playerID 는 onClick, uniqueID 는 onClickUID 로 넘긴다.
    /// </summary>
    public void OnClick()
    {
        if (onClick != null)
            onClick(playerID);
        if (onClickUID != null)
            onClickUID(uniqueID);
    }

    /// <summary>
    /// 카드 터치를 켜고 끈다 (카드에 붙은 콜라이더).
    /// </summary>
    public void SetEnableCollider(bool isEnable)
    {
        Collider col = GetComponent<Collider>();
        if (col != null)
            col.enabled = isEnable;
    }
}
