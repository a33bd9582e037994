/*
 * Drives every data container listed in dataContainers through its lifecycle, always in array
 * order. Each container is initialized in Awake, refreshed through updateEditor on every Update,
 * loaded on enable and saved on disable. Because of ExecuteInEditMode, Awake and Update also run
 * in the editor, so loading and saving are limited to play mode.
 */
using System;
using System.Linq;
using Assets.Source.DataControl.Base;
using UnityEngine;

namespace Assets.Source.DataControl.Master
{
    [ExecuteInEditMode]
    public class DataMaster : MonoBehaviour
    {
        #region Entities
        public static DataMaster instance;

        public BaseDataContainer[] dataContainers;
        #endregion

        #region MonoBehaviour methods
        public void Awake()
        {
            initializeContainers();
        }

        public void OnEnable()
        {
            if (Application.isPlaying) loadData();
        }

        public void OnDisable()
        {

            if (Application.isPlaying) saveData();
        }

        public void Update()
        {
            updateContainers();
        }
        #endregion

        #region Container control
        void initializeContainers()
        {
            if (dataContainers.Length == 0) Debug.LogError("Data containers array is null");

            // Set before any container is initialized, so it is already in effect when containers
            // load or save.
            Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

            dataContainers.ToList().ForEach(c =>{c.initializeContainer();});
        }

        void updateContainers()
        {
            dataContainers.ToList().ForEach(c => { c.updateEditor(); });
        }
        #endregion

        #region Save/Load Control
        public void saveData()
        {
            dataContainers.ToList().ForEach(c => { c.saveContainer(); });
        }

        public void loadData()
        {
            dataContainers.ToList().ForEach(c => { c.loadContainer(); });
        }
        #endregion
    }
}
