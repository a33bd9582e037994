using UnityEngine;
using UnityEngine.UI;

/// <summary>
///     A class containing distance to float method and its variables
/// </summary>
public class DistanceToFloat : MonoBehaviour
{
    public Text oldText;
    private Text textField;

    // Start is called before the first frame update
    private void Start()
    {
        textField = GetComponent<Text>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Reads a whole number from the other text each frame and shows it divided by 1000 with
        // two decimals, so 12345 becomes 12.35.
        textField.text = (int.Parse(oldText.text) / 1000f).ToString("f2");
    }
}
