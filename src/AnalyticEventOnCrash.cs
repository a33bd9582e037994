/*
 * Sends its event on construction. The override only calls the base, which forwards to the SDK
 * when one is present.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticEventOnCrash : AnalyticEvent
{
	public AnalyticEventOnCrash(GameEvent eventForSend, Dictionary<string, object> eventData)
	{
		this.SendEvent (eventForSend, eventData);
	}

	public override void SendEvent(GameEvent eventForSend, Dictionary<string, object> eventData)
	{
		base.SendEvent (eventForSend, eventData);
	}
}
