/*
 * Wraps a Unity AssetBundle in UnmanagedObject's dispose pattern. The first Dispose unloads the
 * bundle along with the assets loaded from it, and a flag makes later calls return at once.
 */
using UnityEngine;

namespace Garlania.AssetBundle
{
    public class AssetBundleObject : UnmanagedObject
    {
        public readonly bool isStatic;

        public AssetBundleObject(UnityEngine.AssetBundle bundle) : this(bundle, false) { }
        public AssetBundleObject(UnityEngine.AssetBundle bundle, bool bStatic)
        {
            assetBundle = bundle;
            isStatic = bStatic;
        }

        public UnityEngine.AssetBundle assetBundle
        {
            get;
            private set;
        }

        private bool m_bDispoed;
        protected override void Dispose(bool isDisposing)
        {
            // Checked first so a second Dispose does not call Unload on the bundle that was
            // already set to null.
            if (m_bDispoed) return;
            assetBundle.Unload(true);
            assetBundle = null;
            base.Dispose(isDisposing);
            m_bDispoed = true;
        }
    }
}
