using Assets.Source.UI.Base;
using UnityEngine;

namespace Assets.Source.UI.Components
{
    /// <summary>
    /// One paint slot of PaintPanel. A click passes the slot index on through onPaintSelect.
    /// </summary>
    public class PaintButton : BaseSlotButton
    {
        /// <summary>
        /// Shown while the paint is locked; PaintPanel switches it.
        /// </summary>
        public GameObject lockImage;

        public static event onButton onPaintSelect;

        /// <summary>
        /// Takes the index of the paint slot this button stands for (a byte).
        /// </summary>
        public override void initializeButton(object initData)
        {
            if (lockImage == null) Debug.LogError("Paint button lock image is null");

            selectionData = initData;
        }

        protected override void sendSelectionData(object param)
        {
            if (onPaintSelect != null)
            {
                onPaintSelect(param);
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onPaintSelect'");
            }
        }
    }
}
