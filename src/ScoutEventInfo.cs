/*
 * Holds the recruiting events the scout screens use, in three stores: a sale percent per option
 * type in a fixed byte array, and one ScouterEvent and one ScoutFreeEvent per scouter kind in
 * dictionaries. Setters overwrite by key. Getters turn a missing entry or an out-of-range option
 * type into 0, null or false, so callers never need to check that an entry exists. ScoutManager
 * owns one instance and forwards its event calls here.
 */
using System.Collections.Generic;

/// <summary>
/// 영입 이벤트들: 특수 옵션 할인(옵션 종류별), 스카우터 이벤트(종류별 오버롤 상승과 파견 할인), 무료 영입(종류별)
/// </summary>
public class ScoutEventInfo
{
    /// <summary>
    /// There is one slot per option type up to eSOT_MAX. A slot stays 0 until an event sets it, and
    /// 0 means the type has no sale.
    /// </summary>
    private byte[] optionSale = new byte[(int)SCOUTER_OPTION_TYPE.eSOT_MAX];
    private Dictionary<byte, ScouterEvent> scouterEvents = new Dictionary<byte, ScouterEvent>();
    private Dictionary<byte, ScoutFreeEvent> freeEvents = new Dictionary<byte, ScoutFreeEvent>();

    public void SetOptionEvent(SCOUTER_OPTION_TYPE type, byte salePercent)
    {
        // Types at eSOT_NONE, or at or past eSOT_MAX, are dropped silently instead of indexing
        // outside the array.
        if (SCOUTER_OPTION_TYPE.eSOT_NONE < type && type < SCOUTER_OPTION_TYPE.eSOT_MAX)
            optionSale[(int)type] = salePercent;
    }

    public void SetScouterEvent(byte kind, ScouterEvent evt) { scouterEvents[kind] = evt; }
    public void SetFreeEvent(byte kind, ScoutFreeEvent evt) { freeEvents[kind] = evt; }

    public ScoutFreeEvent GetFreeEvent(byte kind)
    {
        ScoutFreeEvent evt;
        return freeEvents.TryGetValue(kind, out evt) ? evt : null;
    }

    ScouterEvent GetScouterEvent(byte kind)
    {
        ScouterEvent evt;
        return scouterEvents.TryGetValue(kind, out evt) ? evt : null;
    }

    /// <summary>
    /// 그 옵션의 할인 퍼센트 (없으면 0 이고 false)
    /// </summary>
    public bool IsActiveOptionEventByType(SCOUTER_OPTION_TYPE type, ref byte salePercent)
    {
        // The ref value is always overwritten, so a caller sees 0 when the type has no sale.
        salePercent = GetOptionSale(type);
        return 0 < salePercent;
    }

    public byte GetOptionSale(SCOUTER_OPTION_TYPE type)
    {
        return (SCOUTER_OPTION_TYPE.eSOT_NONE < type && type < SCOUTER_OPTION_TYPE.eSOT_MAX) ? optionSale[(int)type] : (byte)0;
    }

    public bool IsActiveOptionEvent()
    {
        // Returns true as soon as any option type has a nonzero percent.
        foreach (byte sale in optionSale)
            if (0 < sale) return true;
        return false;
    }

    /// <summary>
    /// 오버롤 상승 이벤트: 데려오는 선수의 오버롤 범위가 btPer 만큼 오른다.
    /// </summary>
    public bool IsActiveScoutOverallEvent(byte kind)
    {
        ScouterEvent evt = GetScouterEvent(kind);
        return evt != null && 0 < evt.btPer;
    }

    public int GetEventScoutOverallMinByType(byte kind)
    {
        ScouterEvent evt = GetScouterEvent(kind);
        // The minimum here and the maximum below both add the same btPer, so the range moves up
        // without changing its width. An unknown kind adds 0.
        return evt != null ? evt.btPer : 0;
    }

    public int GetEventScoutOverallMaxByType(byte kind)
    {
        ScouterEvent evt = GetScouterEvent(kind);
        return evt != null ? evt.btPer : 0;
    }

    /// <summary>
    /// 파견 비용 할인 퍼센트 (없으면 0)
    /// </summary>
    public byte GetEventScoutDispatchSale(byte kind)
    {
        ScouterEvent evt = GetScouterEvent(kind);
        return evt != null ? evt.btSale : (byte)0;
    }

    public bool IsActiveDispatchSale()
    {
        foreach (ScouterEvent evt in scouterEvents.Values)
            if (0 < evt.btSale) return true;
        return false;
    }

    public bool IsActiveFreeEventByKind(byte kind)
    {
        ScoutFreeEvent evt = GetFreeEvent(kind);
        return evt != null && evt.isFreeEvent;
    }

    public bool IsActiveFreeEvent()
    {
        // Any kind with isFreeEvent set makes this true.
        foreach (ScoutFreeEvent evt in freeEvents.Values)
            if (evt.isFreeEvent) return true;
        return false;
    }

    /// <summary>
    /// 다음 무료 영입까지 남은 초
    /// </summary>
    public int GetFreeEventExpireTimeByKind(byte kind)
    {
        ScoutFreeEvent evt = GetFreeEvent(kind);
        return evt != null ? evt.eventRemainTime : 0;
    }
}
