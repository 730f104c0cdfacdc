/*
 * On Awake, sets up the network manager with an AppNetworkAction and initializes AppSound on this
 * object. Each frame, it sends Escape presses on Android or in the Windows editor to
 * AppMaster.OnBack, at most once per half second, then updates AppData.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class g_AppManager : MonoBehaviour
{
    float backTime = 0;

	// MAT Tracking
	readonly private string	matAdvertiserID		= "YOUR_MAT_ADVERTISER_ID";
	readonly private string	matConversionKey	= "YOUR_MAT_CONVERSION_KEY";

	// Awake
	void Awake()
	{
		Singleton<NetworkManager>.Inst.Initialize(new AppNetworkAction());
		AppSound.Initialize(gameObject);
	}

	public void OnApplicationPause(bool pause)
	{
	}

    // Update
    public void Update()
	{
		// AppMaster Back
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Unscaled time keeps the half-second gap steady even when Time.timeScale is
                // changed, including set to zero.
                if(Time.unscaledTime > backTime + 0.5f)
				{
                    backTime = Time.unscaledTime;
					AppMaster.OnBack();
				}
			}
		}

		// AppData Update
		AppData.Update();
	}
}
