/*
 * Searches the player table by name, year, kind, team and position. The singleton keeps one
 * PlayerInfo per table row, which Setting builds on the first Action while the list is empty;
 * players whose kind is flagged as a joker team are filed under team 0. Action runs a deferred
 * LINQ query that has each PlayerInfo test itself against a Filter. Filter holds the lowered
 * search name with its hash, plus optional team and position lists. PlayerInfo caches hashes of
 * its name fields on first use; Refresh discards them, and Cleanup empties the list so the next
 * Action rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 선수 검색기
/// </summary>
public class PlayerSearch : Singleton<PlayerSearch>
{
    List<PlayerInfo> lstPlayer = new List<PlayerInfo>(PlayerTBL.GetCount());

    /// <summary>
    /// 검색
    /// </summary>
    public static bool Action(Filter filter, out IEnumerable<int> _res)
    {
        if (false == Inst.isValid)
            Inst.Setting();

        // The query is deferred: Count() below runs the filter over every player, and each later
        // enumeration by the caller runs it again.
        _res = from it in Inst.lstPlayer
               where it.Filtering(filter)
               select it.playerID;

        return (null != _res && 0 < _res.Count()) ? true : false;
    }
    /// <summary>
    /// 선수 상태 초기화
    /// </summary>
    public static void Refresh()
    {
        foreach (var player in Inst.lstPlayer)
        {
            player.Reset();
        }
    }

    /// <summary>
    /// 선수 검색기 메모리 정리
    /// </summary>
    public static void Cleanup()
    {
        Inst.lstPlayer.Clear();
    }

    private bool isValid { get { return (null != lstPlayer && 0 < lstPlayer.Count) ? true : false; } }

    private void Setting()
    {
        PlayerDefineKindData kindData = null;
        var dic = PlayerTBL.GetPlayerDataList();
        foreach (var item in dic)
        {
            var player = item.Value;
            var teamNO = player.teamNo;

            // The kind row is looked up again only when the kind differs from the previous
            // player's, so consecutive players of one kind share a lookup.
            if (null == kindData || kindData.kindID != player.kind)
            {
                kindData = PlayerDefineKindTBL.GetKindData(player.kind);
            }

            if (null != kindData && true == kindData.isTeamJoker)
            {
                teamNO = 0; // 조커팀 (0)
            }

            this.lstPlayer.Add(new PlayerInfo(player, teamNO));
        }
    }

    public class Filter
    {
        public string name;
        public int nameNo;
        public int kind;
        public int year;
        public List<int> lstTeam;
        public List<int> lstPos;
        public Filter(string _name, int _kind, int _year, List<int> _lstTeam, List<int> _lstPos)
        {
            // A null or empty name gives nameNo 0, which turns name matching off in Filtering.
            if (string.IsNullOrEmpty(_name))
            {
                this.name = string.Empty;
                this.nameNo = 0;
            }
            else
            {
                // Lowering here pairs with the ToLower on the player's fields in Filtering, so
                // matching ignores case.
                this.name = _name.ToLower();
                this.nameNo = this.name.GetHashCode();
            }
            this.kind = _kind;
            this.year = _year;
            this.lstTeam = _lstTeam;
            this.lstPos = _lstPos;
        }

        public bool IsTeam(int teamNO)
        {
            // A null or empty team list accepts every team; IsPosition treats its list the same
            // way.
            if (null == this.lstTeam || 0 >= this.lstTeam.Count) return true;

            foreach (var team in this.lstTeam)
            {
                if (team == teamNO) return true;
            }
            return false;
        }

        public bool IsPosition(int pos)
        {
            if (null == this.lstPos || 0 >= this.lstPos.Count) return true;

            foreach (var position in this.lstPos)
            {
                if (position == pos) return true;
            }
            return false;
        }
    }

    public class PlayerInfo
    {
        private PlayerData _data;
        private int _name;
        private int _fullName;
        private int _firstName;
        private int _lastName;
        private int _team;
        public PlayerInfo(PlayerData data, int team)
        {
            _data = data;
            _name = 0;
            _fullName = 0;
            _firstName = 0;
            _lastName = 0;

            _team = team;
        }

        public PlayerData player { get { return _data; } }
        public int playerID { get { return _data.playerID; } }
        /// <summary>
        /// Zero marks a hash not yet taken, so a field whose hash really is 0 is hashed again on
        /// every read.
        /// </summary>
        public int nameNO { get { if (0 == _name) _name = _data.nameData.GetHashCode(); return _name; } }
        public int fullNameNO { get { if (0 == _fullName) _fullName = _data.fullNameData.GetHashCode(); return _fullName; } }
        public int firstNameNO { get { if (0 == _firstName) _firstName = _data.firstNameData.GetHashCode(); return _firstName; } }
        public int lastNameNO { get { if (0 == _lastName) _lastName = _data.lastNameData.GetHashCode(); return _lastName; } }
        public int year { get { return _data.year; } }
        public int kind { get { return _data.kind; } }
        public int team { get { return _team; } }
        public int position { get { return _data.mainPosition; } }

        public void Reset()
        {
            _name = 0;
            _fullName = 0;
            _firstName = 0;
            _lastName = 0;
        }

        public bool Filtering(Filter filter)
        {
            if (0 != filter.nameNo) // 이름은 부분검색이므로, 찾은 필드와 해시 검색 필드가 일치해야 한다
            {
                // Players whose name fields all hash differently from the search name are rejected
                // first.
                if (filter.nameNo != this.nameNO && filter.nameNo != this.fullNameNO && filter.nameNo != this.firstNameNO && filter.nameNo != this.lastNameNO)
                    return false;

                // Every field whose hash matches must also match as lower-case text, so a hash
                // collision on one field rejects the player even when another field matches.
                if (filter.nameNo == this.nameNO && filter.name != _data.name.ToLower())
                    return false;

                if (filter.nameNo == this.fullNameNO && filter.name != _data.fullName.ToLower())
                    return false;

                if (filter.nameNo == this.firstNameNO && filter.name != _data.firstName.ToLower())
                    return false;

                if (filter.nameNo == this.lastNameNO && filter.name != _data.lastName.ToLower())
                    return false;
            }

            // A year of 0 or less, or a kind of 0, means any.
            if (0 < filter.year && this.year != filter.year)
                return false;

            if (0 != filter.kind && this.kind != filter.kind)
                return false;

            if (0 < this.team && false == filter.IsTeam(this.team)) // team 필드가 0일 경우는 (Active)팀없는 선수거나 조커팀으로 처리
                return false;

            if (false == filter.IsPosition(this.position))
                return false;

            return true;
        }
    }
}
