namespace TeamManage
{
    /// <summary>
    /// A swap asked for on the roster screen: the player picked first (src) and the one he
    /// changes places with (dest) in a roster, on its pitcher or batter lineup, with or without DH.
    /// </summary>
    public class SetInfo
    {
        public SetInfo(int rosterNo, bool isPitcherType, bool isDH)
        {
            this.rosterNo = rosterNo;
            this.isPitcherType = isPitcherType;
            this.btDH = (byte)(isDH ? 1 : 0);
        }

        public int rosterNo { get; private set; }
        public bool isPitcherType { get; private set; }
        public byte btDH { get; private set; }
        public PlayerBase srcPlayer { get; private set; }
        public PlayerBase destPlayer { get; private set; }

        public bool isSrcPlayer { get { return null != srcPlayer; } }
        public bool isReady { get { return null != srcPlayer && null != destPlayer && srcPlayer != destPlayer; } }

        public void SetSrcPlayer(PlayerBase player)
        {
            srcPlayer = player;
        }

        public void SetDestPlayer(PlayerBase player)
        {
            destPlayer = player;
        }

        public void Clear()
        {
            srcPlayer = null;
            destPlayer = null;
        }
    }
}
