using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class TotalDistanceToKM : MonoBehaviour
{
    private Text textField;

    // Start is called before the first frame update
    private void Start()
    {
        textField = GetComponent<Text>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Converts once: after the first pass the text holds a decimal point, so it is not parsed
        // again; 5400 becomes 5.40.
        if (!textField.text.Contains("."))
            textField.text = (int.Parse(textField.text) / 1000f).ToString("f2", CultureInfo.InvariantCulture);
    }
}
