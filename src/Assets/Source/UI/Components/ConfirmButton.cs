using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Source.UI.Components
{
    /// <summary>
    /// The add-cash pop-up's confirm button: a click raises onConfirmAddCash (UiMaster opens the
    /// add-cash panel) and closes the pop-up.
    /// </summary>
    public class ConfirmButton : MonoBehaviour, IPointerClickHandler
    {
        public static event onConfirm onConfirmAddCash;

        public void OnPointerClick(PointerEventData eventData)
        {
            sendConfirm();
            closePopUp();
        }

        private void sendConfirm()
        {
            if (onConfirmAddCash != null)
            {
                // Sends null; listeners only need to know that the player confirmed.
                onConfirmAddCash(null);
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onConfirmAddCash'");
            }
        }

        /// <summary>
        /// Destroys the pop-up this button belongs to.
        /// </summary>
        private void closePopUp()
        {
            Destroy(GetComponentInParent<PopUpAddCash>().gameObject);
        }
    }
}
