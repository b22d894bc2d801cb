using UnityEngine;

//RANDOM SSTUFF JUST TO MAKE A BULB LIGHT RLY REALISTICALLY FLICKER
public class LampScript : MonoBehaviour
{
    public GameObject light; //flickering light
    void Start()
    {
        LightOff();
    }

    void LightOff()
    {
        light.SetActive(false);
        // LightOff and LightOn schedule each other, giving an endless cycle of 0.3 s off and 0.3 s
        // on.
        Invoke("LightOn", 0.3f); //turns off light until after 0.3 seconds, then run lighON function  every 0.3 seconds
    }

    void LightOn()
    {
        light.SetActive(true);
        // Invoke finds methods by name, so renaming either method breaks the loop.
        Invoke("LightOff", 0.3f); //turns on light until after 0.3 seconds, then run lighOFF function  every 0.3 seconds
    }
}
