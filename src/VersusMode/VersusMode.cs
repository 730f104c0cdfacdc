/*
 * Declares IVersusMode, the surface a roster-change listener uses to refresh inning toggles and
 * roster, and SetInfo, which pairs a versus mode type with that mode's VersusInfo fetched lazily
 * from the VersusManager singleton.
 */
using UnityEngine;
using Manage;
using Match;
using Versus;

public interface IVersusMode
{
    void SetInningToggle(VersusInfo vsInfo);
    void SetRoster(int roster);
}

namespace VersusMode
{
    public class SetInfo
    {
        public Versus.eModeType modeType = Versus.eModeType.Max;

        private VersusInfo _vsInfo = null;

        public SetInfo(Versus.eModeType mode)
        {
            modeType = mode;
        }

        public VersusInfo vsInfo
        {
            get
            {
                // Fetched on first access and cached; once non-null, later reads return the same
                // object without asking the manager again.
                if (_vsInfo == null)
                {
                    _vsInfo = this.versusMgr.GetVersusInfo(this.modeType);
                }

                return _vsInfo;
            }
        }

        public VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }
    }

}
