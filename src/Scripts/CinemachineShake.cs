using UnityEngine;
using Cinemachine;

//CAMERA SHAKE, goes on the virtual camera (the last device calls it)
public class CinemachineShake : MonoBehaviour
{
    public static CinemachineShake Instance { get; private set; } //the one in the scene

    private CinemachineBasicMultiChannelPerlin noise;
    private float shakeTimer; //seconds left before the shake stops

    void Awake()
    {
        // The last one to wake becomes Instance; until then it is null.
        Instance = this;
        noise = GetComponent<CinemachineVirtualCamera>().GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
    }

    public void ShakeCamera(float intensity, float time)
    {
        noise.m_AmplitudeGain = intensity; //shake as hard as asked
        shakeTimer = time; //a new shake starts the time again
    }

    void Update()
    {
        if (shakeTimer > 0)
        {
            // A 5.5 s shake with 0.1 s frames still runs after 54 frames and has stopped by the
            // 56th.
            shakeTimer -= Time.deltaTime;
            if (shakeTimer <= 0f) //time is up, stop shaking
            {
                noise.m_AmplitudeGain = 0f;
            }
        }
    }
}
