/*
 * Animates a UI Text number counting up from zero. Once the text holds a non-zero number, that
 * number becomes the target and the text is reset to 0. Update then raises the value in timed
 * steps until it reaches the target.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///     a class counting the animation
/// </summary>
public class CounterAnimation : MonoBehaviour
{
    public enum DATA_TYPE
    {
        Float,
        Int
    }

    private float animationTimer;
    public float animationTimeout = 0.5f;
    public int counterStep = 1;
    public DATA_TYPE dataType = DATA_TYPE.Int;
    private float currentValue;
    private float finalValue;
    private bool ready;
    private Text textField;

    // Start is called before the first frame update
    private void Start()
    {
        textField = GetComponent<Text>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Only the first non-zero number counts as the target. The ready flag stops the text from
        // being read again after InitCounter writes "0".
        if (!ready && float.Parse(textField.text) != 0) InitCounter();

        if (currentValue != finalValue)
        {
            animationTimer -= Time.deltaTime;
            if (animationTimer < 0f)
            {
                // Each tick adds counterStep percent of the target. For example, a target of 250
                // with step 1 adds 2.5 per tick, so it takes 100 ticks of animationTimeout each.
                // Any overshoot is clamped to the target.
                currentValue += (counterStep / 100f) * finalValue;
                if (currentValue > finalValue) currentValue = finalValue;

                textField.text = CurrentValue(currentValue);
                animationTimer = animationTimeout;
            }
        }
    }

    /// <summary>
    ///     returns the value
    /// </summary>
    private string CurrentValue(float value)
    {
        if (dataType == DATA_TYPE.Float) return value.ToString("f2");

        return Mathf.RoundToInt(value).ToString();
    }

    /// <summary>
    ///     initialize counter
    /// </summary>
    private void InitCounter()
    {
        finalValue = float.Parse(textField.text);
        textField.text = "0";
        currentValue = 0f;
        ready = true;
    }
}
