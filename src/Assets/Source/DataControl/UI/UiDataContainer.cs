using Assets.Source.DataControl.Base;
using UnityEngine;

namespace Assets.Source.DataControl.UI
{
    /// <summary>
    /// UI prefabs spawned at runtime. Designer data only, so it keeps no file.
    /// </summary>
    public class UiDataContainer : BaseDataContainer
    {
        public static UiDataContainer instance;

        #region Prefabs
        /// <summary>
        /// The pop-up UiMaster shows when a purchase fails for lack of cash.
        /// </summary>
        [Header("UI prefabs")]
        public GameObject popUpAddCashPanel;

        /// <summary>
        /// One paint slot button of PaintPanel (PaintButton, Button, Lock child).
        /// </summary>
        public GameObject paintSlotButton;
        #endregion

        #region Implementation of interface methods
        public override void initializeContainer()
        {
            instance = this;

            if (popUpAddCashPanel == null || paintSlotButton == null)
                Debug.LogError("Some UI prefab is not initialized");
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
