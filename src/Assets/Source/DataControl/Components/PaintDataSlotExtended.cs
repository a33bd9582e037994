/*
 * Holds one paint as four float channels (red, green, blue, alpha) plus an unlock flag, in a
 * serializable struct that Unity can store in fields or lists.
 */
using UnityEngine;

namespace Assets.Source.DataControl.Components
{
    [System.Serializable]
    public struct PaintDataSlotExtended
    {
        public float red;
        public float green;
        public float blue;
        public float alpha;
        public bool isUlocked;

        public PaintDataSlotExtended(float red, float green, float blue, float alpha, bool isUlocked)
        {
            this.red = red;
            this.green = green;
            this.blue = blue;
            this.alpha = alpha;
            this.isUlocked = isUlocked;
        }
    }
}
