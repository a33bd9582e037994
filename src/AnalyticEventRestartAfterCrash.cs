/*
 * Counts restarts in PlayerPrefs and reports the count through the SDK on click. Each enable
 * increments the stored counter and copies it into the event's try value, so the number sent is
 * the count at the last enable.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class AnalyticEventRestartAfterCrash : MonoBehaviour, IPointerClickHandler
{
	public string tryKeyName = "tryCounter";
	public GameEvent eventForSend = GameEvent.onRestartAfterCrash;
	Dictionary<string, object> eventData = new Dictionary<string, object> ();

	private void OnEnable()
	{
		PlayerPrefs.SetInt (this.tryKeyName, PlayerPrefs.GetInt (this.tryKeyName, 0)+1);
		this.eventData["try"] = PlayerPrefs.GetInt (this.tryKeyName, 0);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		this.SendEvent();
	}

	public void SendEvent()
	{
		if (SDK.Instance != null)
		{
			Debug.Log ("Send");
			SDK.Instance.SendEvent (this.eventForSend, eventData);
		}
		else
		{
			Debug.Log("SDK not available");
		}
	}
}
