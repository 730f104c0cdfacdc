/*
 * A value-type list of synergy IDs whose backing list is created on the first Add. Because it is a
 * struct, copies share the list once it exists. An Add on a copy whose list is still null creates
 * a list only in that copy. GetAdjustSynergyList picks out the synergy rows that include a given
 * player.
 */
using System.Collections.Generic;


namespace Synergy
{
    public struct IDs
    {
        private List<int> synergyIDs;

        public bool isValid { get { return synergyIDs != null && 0 < synergyIDs.Count ? true : false; } }

        public int Count { get { return synergyIDs != null ? synergyIDs.Count : 0; } }

        /// <summary>
        /// Returns 0 when the list is empty, but an out-of-range index still throws once the list
        /// has entries.
        /// </summary>
        public int this[int idx] { get { return isValid ? synergyIDs[idx] : 0; } }

        public void Add(int _ID)
        {
            if (synergyIDs == null) synergyIDs = new List<int>();
            synergyIDs.Add(_ID);
        }

        public bool Remove(int _ID)
        {
            if (!isValid) return false;
            // List.Remove drops only the first matching ID, and reports whether one was found.
            return synergyIDs.Remove(_ID);
        }

        public List<SynergyData> GetAdjustSynergyList(int playerID)
        {
            if (!isValid) return null;

            List<SynergyData> synergyList = new List<SynergyData>();

            for (int i = 0; i < Count; i++)
            {
                SynergyData synergyData = PlayerSynergyTBL.GetData(synergyIDs[i]);

                if (synergyData != null)
                {
                    for (int j = 0; j < synergyData.lstPlayers.Count; j++)
                    {
                        // One match is enough; the break stops the same synergy being added twice.
                        if (synergyData.lstPlayers[j].playerID == playerID)
                        {
                            synergyList.Add(synergyData);
                            break;
                        }                            
                    }
                }
            }
            
            // No match returns null, not an empty list.
            return (0 < synergyList.Count ? synergyList : null);
        }
    }
    
}
