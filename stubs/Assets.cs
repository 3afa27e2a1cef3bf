// Stand-ins for the car physics, camera and HUD assets that the scripts use: plain components with the fields
// that the scripts set. No physics: the host moves the cars.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public float minEngineRPM, maxEngineRPM, engineTorque, brakeTorque, maxspeed;
	public bool canControl = true;
}

public class RCC_AICarController : MonoBehaviour { }
public class RCC_WheelCollider : MonoBehaviour { }
public class RCC_MobileButtons : MonoBehaviour { }
public class SmoothFollowCSharp : MonoBehaviour { public Transform target; }

namespace SickscoreGames.HUDNavigationSystem
{
	class HUDStandIn { }
}
