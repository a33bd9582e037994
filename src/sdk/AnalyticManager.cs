/*
 * Sends a game event to Unity Analytics as a custom event named after its enum value, together
 * with its data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;


namespace sdk
{
	public class AnalyticManager
	{
		public AnalyticManager()
		{
			
		}
		
		public void sendCustomEvent(GameEvent _event, IDictionary<string, object> _eventData)
		{
			Debug.Log ("Get event");
			Analytics.CustomEvent (_event.ToString (), _eventData);
		}
	}
}
