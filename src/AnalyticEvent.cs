/*
 * Forwards an event and its data to the SDK, or logs when no SDK instance exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticEvent
{
	public virtual void SendEvent(GameEvent eventForSend, Dictionary<string, object> eventData)
	{
		if (SDK.Instance != null) {
			SDK.Instance.SendEvent (eventForSend, eventData);
		} else {
			Debug.Log("SDK not available");
		}
	}
}
