using Assets.Source.DataControl.Base;
using Assets.Source.DataControl.Components;
using UnityEngine;

namespace Assets.Source.DataControl.Profile
{
    /// <summary>
    /// The player's profile, kept in ProfileData.dat: cash, the garage's choice of car, paint and
    /// wheels, and the best score of each mode.
    /// </summary>
    public class ProfileDataContainer : BaseDataContainer
    {
        public static ProfileDataContainer instance;

        #region Cash
        [Header("Cash")]
        public int userCash;
        #endregion

        #region Garage choice
        /// <summary>
        /// Indexes into CarsResourcesContainer's car, paint and wheel slots.
        /// </summary>
        [Header("Garage choice")]
        public int carIndex;
        public int colorIndex;
        public int wheelsIndex;
        #endregion

        #region Best scores
        [Header("Best scores")]
        public int highestScoreOneWay;
        public int highestScoreTwoWays;
        public int highestScoreFreePursuit;
        #endregion

        private ProfileSaveData _profileData;

        #region Public methods
        public int getUserCash()
        {
            return userCash;
        }

        /// <summary>
        /// Adds a positive amount or takes a negative one; the cash never drops below 0.
        /// </summary>
        public void addUserCash(int amount)
        {
            userCash = Mathf.Max(0, userCash + amount);
        }
        #endregion

        #region Implementation of interface methods
        public override void initializeContainer()
        {
            instance = this;
        }

        public override void saveContainer()
        {
            storeContainerData();
            writeDataFile(Constants.PPATH_PROFILE_DATA, _profileData);
        }

        public override void loadContainer()
        {
            ProfileSaveData data;
            if (!readDataFile(Constants.PPATH_PROFILE_DATA, out data))
            {
                createContainerData();
                return;
            }

            _profileData = data;

            userCash = data.userCash;
            carIndex = data.carIndex;
            colorIndex = data.colorIndex;
            wheelsIndex = data.wheelsIndex;
            highestScoreOneWay = data.highestScoreOneWay;
            highestScoreTwoWays = data.highestScoreTwoWays;
            highestScoreFreePursuit = data.highestScoreFreePursuit;
        }

        public override void createContainerData()
        {
            _profileData = new ProfileSaveData();
            storeContainerData();
        }
        #endregion

        #region Save data
        /// <summary>
        /// Copies the current profile into the data that is saved.
        /// </summary>
        private void storeContainerData()
        {
            _profileData.userCash = userCash;
            _profileData.carIndex = carIndex;
            _profileData.colorIndex = colorIndex;
            _profileData.wheelsIndex = wheelsIndex;
            _profileData.highestScoreOneWay = highestScoreOneWay;
            _profileData.highestScoreTwoWays = highestScoreTwoWays;
            _profileData.highestScoreFreePursuit = highestScoreFreePursuit;
        }
        #endregion
    }

    /// <summary>
    /// What ProfileData.dat holds.
    /// </summary>
    [System.Serializable]
    public class ProfileSaveData
    {
        public int userCash;
        public int carIndex;
        public int colorIndex;
        public int wheelsIndex;
        public int highestScoreOneWay;
        public int highestScoreTwoWays;
        public int highestScoreFreePursuit;
    }
}
