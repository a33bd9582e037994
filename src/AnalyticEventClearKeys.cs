/*
 * Resets the named PlayerPrefs counter to zero when its object awakes.
 */
using UnityEngine;

public class AnalyticEventClearKeys : MonoBehaviour
{
	public string KeyForClear = "tryCounter";

	void Awake()
	{
		PlayerPrefs.SetInt (KeyForClear, 0);
	}
}
