/*
 * Holds creation entries keyed by their difficult byte, plus a flag and a level for an open new
 * season. AddCreateInfo replaces any entry that has the same key. Clear returns everything to the
 * state the constructor leaves.
 */
using System.Collections.Generic;

namespace Season
{
    public class CreateInfo
    {
        public Dictionary<int, CreateBaseInfo> lstCreateInfo { get; private set; }
        public bool isNewSeasonOpen { get; private set; }
        public byte btNewSeasonLevel { get; private set; }

        public CreateInfo()
        {
            lstCreateInfo = new Dictionary<int, CreateBaseInfo>();
            isNewSeasonOpen = false;
            btNewSeasonLevel = 0;
        }
        public void Clear()
        {
            lstCreateInfo.Clear();
            isNewSeasonOpen = false;
            btNewSeasonLevel = 0;
        }
        public void AddCreateInfo(CreateBaseInfo info)
        {
            // Removing first lets a later entry with the same difficult value replace the earlier
            // one, because Dictionary.Add throws on a duplicate key.
            if(lstCreateInfo.ContainsKey(info.difficult))
            {
                lstCreateInfo.Remove(info.difficult);
            }

            lstCreateInfo.Add(info.difficult, info);
        }

        public void SetNewSeasonOpenState(bool isNewSeasonOpen, byte level)
        {
            this.isNewSeasonOpen = isNewSeasonOpen;
            btNewSeasonLevel = level;
        }
    }

    /// <summary>
    /// Each value is set only in the constructor and cannot change afterwards; isOpenSeason is
    /// stored as a byte, not a bool.
    /// </summary>
    public class CreateBaseInfo
    {
        public CreateBaseInfo(byte difficult, byte isOpenSeason, int openCondition, int victoryCount)
        {
            this.difficult = difficult;
            this.isOpenSeason = isOpenSeason;
            this.openCondition = openCondition;
            this.victoryCount = victoryCount;
        }

        public byte difficult { get; private set; }
        public byte isOpenSeason { get; private set; }
        public int openCondition { get; private set; }
        public int victoryCount { get; private set; }
    }
}
