/*
 * Stores the lobby's series type, level, round, win, loss and draw counts and event flag as bytes.
 * SetLobbyInfo writes them all together and Clear zeroes them.
 */
using UnityEngine;

namespace Season
{
    public class SeasonLobbyInfo
    {
        public byte btSeriesType { get; private set; }
        public byte btLevel { get; private set; }
        public byte btRound { get; private set; }
        public byte btWin { get; private set; }
        public byte btLose { get; private set; }
        public byte btDraw { get; private set; }
        public byte isEvent { get; private set; }

        /// <summary>
        /// Public field, not a property. It is true only after SetLobbyInfo and false on a new
        /// instance and after Clear; without it, zeroed values and unset ones look alike.
        /// </summary>
        public bool isInitialzed;

        public void Clear()
        {
            btSeriesType = 0;
            btLevel = 0;
            btRound = 0;
            btWin = 0;
            btLose = 0;
            btDraw = 0;
            isEvent = 0;

            isInitialzed = false;
        }

        public void SetLobbyInfo(byte btSeriesType, byte btLevel, byte btRound, byte btWin, byte btLose, byte btDraw, byte isEvent)
        {
            this.btSeriesType = btSeriesType;
            this.btLevel = btLevel;
            this.btRound = btRound;
            this.btWin = btWin;
            this.btLose = btLose;
            this.btDraw = btDraw;
            this.isEvent = isEvent;

            isInitialzed = true;
        }
    }
}
