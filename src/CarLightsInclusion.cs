using System.Collections;
using UnityEngine;

/// <summary>
///     A class that contains method for including of car lights
/// </summary>
public class CarLightsInclusion : MonoBehaviour
{
    private bool init;
    public int brightVel = 10;
    private float brightness;

    private void OnEnable()
    {
        if (!init)
        {
            // The full brightness is read only once, because later enables would read the faded
            // value instead.
            brightness = GetComponent<LensFlare>().brightness;
            init = true;
        }

        StartCoroutine(TurnLightsOn());

    }

    /// <summary>
    ///     Turns the lights on
    /// </summary>
    private IEnumerator TurnLightsOn()
    {
        GetComponent<LensFlare>().brightness = 0f;
        while (GetComponent<LensFlare>().brightness < brightness)
        {
            // Each step adds brightVel percent of the full brightness, so with 10 it takes about
            // ten steps of 0.05 seconds to reach it, and it may overshoot slightly.
            GetComponent<LensFlare>().brightness += (brightness / 100f) * brightVel;
            yield return new WaitForSeconds(0.05f);
        }
    }
}
