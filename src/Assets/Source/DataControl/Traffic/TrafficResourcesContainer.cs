using System.Collections.Generic;
using Assets.Source.DataControl.Base;
using Assets.Source.Vehicles.TrafficCars;
using UnityEngine;

namespace Assets.Source.DataControl.Traffic
{
    /// <summary>
    /// The prefabs TrafficMaster fills its pools with. Designer data only, so it keeps no file.
    /// </summary>
    public class TrafficResourcesContainer : BaseDataContainer
    {
        public static TrafficResourcesContainer instance;

        #region Resources
        [Header("Traffic resources")]
        public List<TrafficCar> trafficCars = new List<TrafficCar>();
        public List<GameObject> trafficObstacles = new List<GameObject>();
        #endregion

        #region Implementation of interface methods
        public override void initializeContainer()
        {
            instance = this;

            if (trafficCars.Count == 0) Debug.LogError("Traffic cars list is empty");
            if (trafficObstacles.Count == 0) Debug.LogError("Traffic obstacles list is empty");
        }

        /// <summary>
        /// Save, load and create are empty: the prefabs are the designer's and are not persisted.
        /// </summary>
        public override void saveContainer()
        {

        }

        public override void loadContainer()
        {

        }

        public override void createContainerData()
        {

        }
        #endregion
    }
}
