/*
 * A purchasable garage wheel option that holds only its unlock state and price.
 */
using System;
using UnityEngine;

namespace Assets.Source.GarageSystem.Components {
    [Serializable]
    public class GarageWheel : MonoBehaviour {

        #region Fields and properties

        [ShowOnly]
        public bool isUnlocked;

        [HideInInspector]
        public ushort price;

        #endregion
    }
}
