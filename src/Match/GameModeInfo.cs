/*
 * Base class for game mode descriptions. The default mode is Editor with empty strings, and
 * subclasses override GetModeString and GetValueString, which the string properties call with true
 * for away and false for home.
 */
using UnityEngine;

namespace Match {
    public class GameModeInfo {
        public int awayValue { get; protected set; }
        public int homeValue { get; protected set; }
        public string modeString { get { return GetModeString(); } }
        public string awayString { get { return GetValueString(true); } }
        public string homeString { get { return GetValueString(false); } }

        public virtual void Apply(params object[] parameters) { }
        public virtual GameMode GetGameMode() { return GameMode.Editor; }
        public virtual string GetModeString() { return string.Empty; }
        public virtual string GetValueString(bool isAway) { return string.Empty; }
    }
}
