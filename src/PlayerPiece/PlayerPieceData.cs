using System.Collections.Generic;

namespace PlayerPiece
{
    /// <summary>
    /// 선수 조각 이벤트: 대상 선수와 모은/목표 조각 수, 보상, 교환 목록, 하루 최대 조각 수
    /// </summary>
    public class PlayerPieceData
    {
        public int playerID;
        public string eventName;
        public int currentPiece;
        public int targetPiece;
        public int rewardEnamel;
        /// <summary>
        /// 오늘 모은 조각 수와 하루 최대 (기본 + 늘린 만큼)
        /// </summary>
        public int todayPiece;
        public int todayMaxPiece { get; private set; }
        public int todayMaxAddPiece { get; private set; }
        public ExpireTimer expireTime;

        public List<PiecePlayerInfo> pPlayerList = new List<PiecePlayerInfo>();

        public PlayerPieceData(int playerID, string eventName, int currentPiece, int targetPiece, int rewardEnamel)
        {
            this.playerID = playerID;
            this.eventName = eventName;
            this.currentPiece = currentPiece;
            this.targetPiece = targetPiece;
            this.rewardEnamel = rewardEnamel;
            // 교환 목록은 매일 오전 9시에 바뀐다.
            System.DateTime now = System.DateTime.Now;
            System.DateTime next = now.Date.AddHours(9);
            if (next <= now)
                next = next.AddDays(1);
            expireTime.Active(next - now);
        }

        public void AddPiecePlayer(PiecePlayerInfo info)
        {
            pPlayerList.Add(info);
        }

        public PiecePlayerInfo FindPiecePlayer(int slotNo)
        {
            return pPlayerList.Find(x => x.slotNo == slotNo);
        }

        /// <summary>
        /// 하루 최대 조각 수. 처음 받은 값이 기본이고, 그보다 큰 값은 늘린 것이다.
        /// </summary>
        public void UpdateTodayMaxPiece(int maxPiece)
        {
            if (todayMaxPiece == 0 || maxPiece < todayMaxPiece)
            {
                todayMaxPiece = maxPiece;
                todayMaxAddPiece = 0;
            }
            else
            {
                todayMaxAddPiece = maxPiece - todayMaxPiece;
            }
        }

        /// <summary>
        /// 교환할 수 있는 선수 먼저, 그 안에서는 칸 번호 순
        /// </summary>
        public void SortPiecePlayerInfoList()
        {
            pPlayerList.Sort((a, b) =>
            {
                if (a.isExchangeActive != b.isExchangeActive)
                    return a.isExchangeActive ? -1 : 1;
                return a.slotNo.CompareTo(b.slotNo);
            });
        }
    }
}
