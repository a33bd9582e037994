using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Source.UI.Components
{
    /// <summary>
    /// The add-cash pop-up's cancel button: a click raises onCancelClose and closes the pop-up.
    /// </summary>
    public class CancelButton : MonoBehaviour, IPointerClickHandler
    {
        public static event onCancel onCancelClose;

        public void OnPointerClick(PointerEventData eventData)
        {
            sendCancel();
            closePopUp();
        }

        private void sendCancel()
        {
            if (onCancelClose != null)
            {
                // Sends null; listeners only need to know that the pop-up was closed.
                onCancelClose(null);
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onCancelClose'");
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
