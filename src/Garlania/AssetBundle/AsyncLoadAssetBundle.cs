using UnityEngine;
using UnityEngine.Networking;

namespace Garlania.AssetBundle
{
    /// <summary>
    /// 비동기방식으로 파일을 불러오는 객체
    /// </summary>
    public class AsyncLoadAssetBundle : UnmanagedObject
    {
        /// <summary>
        /// Created in the constructor and disposed in Dispose; every getter below except
        /// assetbundle checks it for null first.
        /// </summary>
        private UnityWebRequest mRequest;
        /// <summary>
        /// 전송상태
        /// </summary>
        public bool isDone
        {
            get { return (mRequest != null) ? mRequest.isDone : false; }
        }

        /// <summary>
        /// 전송 이후 오류유무
        /// </summary>
        public bool isError
        {
            get { return (mRequest != null) ? mRequest.isError : false; }
        }

        /// <summary>
        /// 오류가 발생했을 때 발생한 오류내용
        /// </summary>
        public string error
        {
            get { return (mRequest != null) ? mRequest.error : null; }
        }

        /// <summary>
        /// 전송된 정도(progress는 0.0 ~ 1.0)
        /// </summary>
        public float progress
        {
            // Returns -1 when there is no request, which lies outside the 0 to 1 progress range.
            get { return (mRequest != null) ? mRequest.downloadProgress : -1f; }
        }

        /// <summary>
        /// AB번들 파일 다운로드 시 사용. 파일들의 byte 배열.
        /// </summary>
        public byte[] data
        {
            get { return (mRequest != null) ? mRequest.downloadHandler.data : null; }
        }

        /// <summary>
        /// AB번들 파일 다운로드 시 사용. 실제 AB번들 파일 형식으로 제공.
        /// </summary>
        public UnityEngine.AssetBundle assetbundle
        {
            get
            {
                // Unlike the other getters, this one has no null check on the request.
                DownloadHandlerAssetBundle handler = (mRequest.downloadHandler as DownloadHandlerAssetBundle);
                return (handler != null) ? handler.assetBundle : null;
            }
        }

        #region Dispose
        private bool m_disposed;
        protected override void Dispose(bool isDisposing)
        {
            if (m_disposed == true)
            {
                return;
            }

            // The download handler is released with the request because
            // disposeDownloadHandlerOnDispose is set in the constructor.
            mRequest.Dispose();

            base.Dispose(isDisposing);
            m_disposed = true;
        }
        #endregion Dispose

        /// <summary>
        /// 비동기 방식으로 파일을 불러오는 객체
        /// </summary>
        /// <param name="fileUrl">
        /// 파일 Url
        /// </param>
        public AsyncLoadAssetBundle(string fileUrl)
        {
            mRequest = UnityWebRequest.GetAssetBundle(fileUrl);
            // Lets disposing the request also release its download handler.
            mRequest.disposeDownloadHandlerOnDispose = true;
        }

        /// <summary>
        /// 파일 전송 요청
        /// </summary>
        /// <returns></returns>
        public AsyncOperation Request()
        {
            if (mRequest == null)
            {
                return null;
            }

            // The returned operation reports completion; isDone, progress and the bundle are read
            // through this object.
            return mRequest.Send();
        }
    }
}
