using UnityEngine;

public class ObstacleLights : MonoBehaviour
{
    public Light[] lights;

    private float _timeout;
    private int activeLight;
    public float timeout = 0.3f;

    // Start is called before the first frame update
    private void Start()
    {
        // With no lights there is nothing to blink, so the component turns itself off.
        if (lights.Length > 0)
        {
            InitLights();
        }
        else
        {
            this.enabled = false;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        _timeout -= Time.deltaTime;

        // A single light stays lit and never switches.
        if (lights.Length > 1)
        {
            if (_timeout < 0f)
            {
                ChangeLight();
            }
        }
    }

    /// <summary>
    ///     Initializes obstacle lights
    /// </summary>
    private void InitLights()
    {
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].enabled = false;
        }

        // Starts with only the first light on, since activeLight is zero at start.
        lights[activeLight].enabled = true;
    }

    /// <summary>
    ///     Switches to the next obstacle light
    /// </summary>
    private void ChangeLight()
    {
        lights[activeLight].enabled = false;

        // Moves to the next light and wraps to the first after the last one.
        if (activeLight != lights.Length - 1)
        {
            activeLight++;
        }
        else
        {
            activeLight = 0;
        }

        lights[activeLight].enabled = true;
        _timeout = timeout;
    }
}
