// Plain stand-ins for two outside packages the scene uses: Unity's standard-assets camera follow
// (UnityStandardAssets.Utility.SmoothFollow) and the UniStorm weather system. They keep what the
// game's scripts set; there is no camera or weather to move.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
	}
}

public class UniStormMobileWeatherSystem_C : MonoBehaviour
{
	public bool shadowsLightning, shadowsDuringDay, shadowsDuringNight;
}
