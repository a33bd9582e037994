/*
 * Sends a configurable analytics event through the SDK when clicked or when SendEvent is called.
 * Up to two inspector key/value pairs, plus the scene name read in Awake, are added to one
 * dictionary just before sending. The dictionary is then cleared so the next send starts empty,
 * and pairs added earlier with AddKey go out with the next send.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class AnalyticClickEvent : MonoBehaviour, IPointerClickHandler
{
	public GameEvent eventForSend;
	public bool sendSceneName;
	/// <summary>
	/// Keys left at this value, which matches checkStringKey, are skipped by AddingKeys.
	/// </summary>
	public string nameKey1 = "-12345";
	public string resultKey1 = "-12345";
	public string nameKey2 = "-12345";
	public string resultKey2 = "-12345";

	public string nameSceneNameKey = "Scene";
	string resultSceneNameKey= string.Empty;

	string checkStringKey = "-12345";

	[SerializeField]
	private IDictionary<string, object> eventData = new Dictionary<string, object>();

	void Awake()
	{
		if (this.sendSceneName)
		{
			this.resultSceneNameKey = Application.loadedLevelName;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		this.SendEvent();
	}

	public void SendEvent()
	{
		this.AddingKeys();
		if (SDK.Instance != null)
		{
			Debug.Log ("Send");
			SDK.Instance.SendEvent (this.eventForSend, this.eventData);
		}
		else
		{
			Debug.Log("SDK not available");
		}
		this.eventData.Clear ();
	}

	/// <summary>
	/// Dictionary.Add throws on a key already present, including one that AddingKeys adds during
	/// the same send.
	/// </summary>
	public void AddKey(string keyName, string keyResult)
	{
		this.eventData.Add (keyName, keyResult);
	}
	public void AddKey(string keyName, int keyResult)
	{
		this.eventData.Add (keyName, keyResult);
	}
	public void AddKey(string keyName, float keyResult)
	{
		this.eventData.Add (keyName, keyResult);
	}

	private void AddingKeys()
	{
		if (this.nameKey1 != this.checkStringKey)
		{
			Debug.Log ("Add " + this.nameKey1 + "   " + this.resultKey1);
			this.eventData.Add (nameKey1, resultKey1);
		}
		if (this.nameKey2 != this.checkStringKey)
		{
			Debug.Log ("Add " + this.nameKey2 + "   " + this.resultKey2);
			this.eventData.Add (nameKey2, resultKey2);
		}
		if(this.sendSceneName)
		{
			this.eventData.Add(this.nameSceneNameKey, this.resultSceneNameKey);
		}
	}

}
