using UnityEngine;

namespace Assets.Source.DataControl.CarsData.Components
{
    /// <summary>
    /// Serializable so Unity can save the slot and its nested car data with the asset.
    /// </summary>
    [System.Serializable]
    public class CarDataSlot
    {
        public string slotName;

        //Data inherited directly from the prefabs, should not be altered in-game
        [SerializeField]
        public CarObject carObject;
        [SerializeField]
        public CarSpecifications carSpecs;
    }
}
