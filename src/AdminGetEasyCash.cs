/*
 * Adds 500 to the user's profile cash whenever the object carrying this component is clicked.
 */
using UnityEngine;
using Assets.Source.DataControl.Profile;
using UnityEngine.EventSystems;

public class AdminGetEasyCash: MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        ProfileDataContainer.instance.addUserCash(500);
    }
}
