// Stand-ins for the asset-store packages the game calls: the car controller (RCC: camera, controller
// and settings keep the fields the game sets; no car physics), the marker over a machine
// (ProAboveDisplay), the camera follow (SmoothFollow, UnityStandardAssets) and the on-screen sticks
// (TouchControlsKit.InputManager: an axis reads what the start last set for it, 0 before).
using System.Collections.Generic;
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public float distance = 20, height = 10;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
}

public class RCC_Settings
{
    public static readonly RCC_Settings Instance = new RCC_Settings();
    public bool useSteeringWheelForSteering, useAccelerometerForSteering;
}

public class ProAboveDisplay : MonoBehaviour { }

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour { }
}

namespace UnityStandardAssets.Cameras { }

namespace TouchControlsKit
{
    public static class InputManager
    {
        internal static readonly Dictionary<(string, string), float> axes = new Dictionary<(string, string), float>();
        public static float GetAxis(string controllerName, string axisName) => axes.TryGetValue((controllerName, axisName), out float value) ? value : 0;
        public static void SetAxis(string controllerName, string axisName, float value) => axes[(controllerName, axisName)] = value;
    }
}
