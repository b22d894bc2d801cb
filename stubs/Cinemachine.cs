// Stand-in for Cinemachine, not the package: only the members that the scripts and the example host call.
using UnityEngine;

namespace Cinemachine
{
    public static class CinemachineCore
    {
        public delegate float AxisInputDelegate(string axisName);
        // what the cameras read their input axes through
        public static AxisInputDelegate GetInputAxis = Input.GetAxis;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        /// <summary>
        /// This reads its own object; Cinemachine keeps these on a hidden child.
        /// </summary>
        public T GetCinemachineComponent<T>() => GetComponent<T>();
    }

    // the camera's noise
    public class CinemachineBasicMultiChannelPerlin : MonoBehaviour
    {
        public float m_AmplitudeGain;
    }
}
