/*
 * On click, asks InApps to buy consumable number inappNumber and passes value along with it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InAppButton : MonoBehaviour, IPointerClickHandler
{
	public int inappNumber;
	public int value;

	public void OnPointerClick(PointerEventData eventData)
	{
		Debug.Log("Try to buy inapp #" + inappNumber);
		InApps.Instance.BuyConsumable(this.inappNumber, this.value);
	}
}
