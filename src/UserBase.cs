using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 로그인한 유저의 기본 정보 (팀, 국가, 재화, 출석/월정액 정보).
/// 재화는 서버가 보내준 잔액으로 바꾸고, 바꾸기 전 값은 InitPrevExchange 로 기억해 둔다.
/// </summary>
public class UserBase : Singleton<UserBase>
{
    public int nUserKey;
    public int TeamNo;
    public string TeamName = string.Empty;
    public int nNation;
    // 팀을 아직 만들지 않은 새 계정 (E_LOAD_GAMEINFO)
    public bool isNewbie;

    /// <summary>
    /// 유저 팀의 테이블 ID (TeamListTBL) - 팀 번호와 같다.
    /// </summary>
    public int TeamID { get { return TeamNo; } }

    private long[] money = new long[3];
    private long[] prevMoney = new long[3];

    public DailyData dailyData = new DailyData();
    public NewDailyData newDailyData = new NewDailyData();
    public List<MonthlyPassData> lstMonthlyData = new List<MonthlyPassData>();

    static int MoneyIndex(E_GAME_MONEY type)
    {
        switch (type)
        {
            case E_GAME_MONEY.eGM_CASH: return 1;
            case E_GAME_MONEY.eGM_MILEAGE: return 2;
            default: return 0;
        }
    }

    public long GetMoney(E_GAME_MONEY type)
    {
        return money[MoneyIndex(type)];
    }

    public void SetMoney(E_GAME_MONEY type, long value)
    {
        money[MoneyIndex(type)] = value;
    }

    /// <summary>
    /// 지금 잔액을 변경 전 값으로 기억한다 (이후 *_Change 로 받은 잔액과 비교).
    /// </summary>
    public void InitPrevExchange()
    {
        Array.Copy(money, prevMoney, money.Length);
    }

    public void Point_Change(long point) { SetMoney(E_GAME_MONEY.eGM_POINT, point); }
    public void Cash_Change(long cash) { SetMoney(E_GAME_MONEY.eGM_CASH, cash); }
    public void Mileage_Change(long mileage) { SetMoney(E_GAME_MONEY.eGM_MILEAGE, mileage); }

    /// <summary>
    /// 월정액 구매 결과: 남은 분과 만료 기간(초)을 월정액 목록에 반영한다.
    /// </summary>
    public void SetMonthlyData(int remainMinutes, int expireTime)
    {
        MonthlyPassData data = (0 < lstMonthlyData.Count) ? lstMonthlyData[0] : null;
        if (data == null)
        {
            data = new MonthlyPassData();
            lstMonthlyData.Add(data);
        }
        data.monthlyPassSeconds = (0 < expireTime) ? expireTime : remainMinutes * 60;
    }
}
