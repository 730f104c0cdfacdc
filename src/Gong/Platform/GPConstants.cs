/*
 * Groups the integer enum codes that the SDK wrappers exchange with native code, such as service
 * mode, login platform, billing state and screen orientation.
 */
using UnityEngine;

using Gong.Platform;

namespace Gong.Platform
{
	public class GPConstants : MonoBehaviour
	{
		public enum EScreenOrientation
		{
			EScreenOrientationAll = 0,
			EScreenOrientationPortrait = 1,
			EScreenOrientationLandScape = 3
		};
		
		public enum EResponseType
		{
			EResponseTypeOK = 0,
			EResponseTypeError
		}

		public enum EBillingState
		{
			EBILLING_CANCELED = -2,
			EBILLING_FAILED = -1,
			EBILLING_SUCCESSED = 0,
			EBILLING_SUCCESSED_RESTORE = 1
		}

		public enum EResponseCode
		{
			EResponseCodeOK = 0,
			EResponseCodeFail = -1
		}
		
		public enum EServiceMode
		{
			EServiceModeAlpha = -1,
			EServiceModeBeta = 0,
			EServiceModeReal = 1
		}

		public enum EPlatformType
		{
			EPlatformTypeNone = -1,
			EPlatformTypeAuto = 10000,
			EPlatformTypeGuest = 1000,
			EPlatformTypeGooglePlay = 1001,
			EPlatformTypeGameCenter = 1002,
			EPlatformTypeFacebook = 0,
			/// <summary>
			/// Takes the implicit value 1, one past Facebook's 0, not a value in the 1000 range
			/// used by the other login platforms.
			/// </summary>
			EPlatformTypeGooglePlus
		}
	}
}
