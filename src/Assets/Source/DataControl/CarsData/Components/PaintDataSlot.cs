/*
 * Pairs a named slot with a paint asset and its shop state, so that a serialized list keeps each
 * paint's unlock flag and price beside the asset they describe.
 */
using UnityEngine;

namespace Assets.Source.DataControl.CarsData.Components
{
    [System.Serializable]
    public class PaintDataSlot
    {
        public string slotName;

        //Data inherited directly from the prefabs, should not be altered in-game
        [SerializeField]
        public PaintObject paintObject;
        [SerializeField]
        public PaintSpecifications paintSpecs;
    }

    [System.Serializable]
    public struct PaintSpecifications
    {
        public bool isUnlocked;
        public ushort price;

        /// <summary>
        /// Sets the unlock flag and the price together; as a ushort, the price can range from 0 to
        /// 65535.
        /// </summary>
        public PaintSpecifications(bool isUnlocked, ushort price)
        {
            this.isUnlocked = isUnlocked;
            if (price < 0) this.price = 0;
            else this.price = price;
        }
    }
}
