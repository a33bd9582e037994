/*
 * Holds a garage car's display parts together with its upgrade, unlock and price data, and lets
 * the garage switch wheel variants and body paint. Speed, handling and braking each have a
 * default, a limit and a current value, kept public but hidden in the inspector. visibleWheels
 * shows one variant per wheel position across the corner lists and, for six-wheeled cars, the
 * middle lists; getPaint and setPaint read and write the base color of the body material.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Source.Vehicles.Components;

namespace Assets.Source.GarageSystem.Components {
    [Serializable]
    public class GarageCar : MonoBehaviour {

        #region Fields and properties
        public MeshRenderer bodyMeshObject;
        public Transform partsParentTransform;
        
        /// <summary>
        /// Default, limit and current value for each stat; nothing in this class keeps the current
        /// value between them.
        /// </summary>
        [HideInInspector]
        public ushort speedDefalutVal;

        [HideInInspector]
        public ushort speedLimitVal;

        [HideInInspector]
        public ushort speed;

        [HideInInspector]
        public ushort handlingDefaultVal;

        [HideInInspector]
        public ushort handlingLimitVal;

        [HideInInspector]
        public ushort handling;

        [HideInInspector]
        public ushort brakingDefaultVal;

        [HideInInspector]
        public ushort brakingLimitVal;

        [HideInInspector]
        public ushort braking;

        [HideInInspector]
        public bool isUnlocked;

        [HideInInspector]
        public ushort price;

        [HideInInspector]
        public bool isBonusCar;

        [HideInInspector]
        public ushort discountValue;

        [SerializeField]
        public WheelsAnchors wheelsAnchors;

        public Transform cameraFront;

        [HideInInspector]
        public bool isSixWheels = false;

        /// <summary>
        /// Index i must refer to the same wheel variant in every one of these lists, since
        /// visibleWheels uses one index for all of them.
        /// </summary>
        [HideInInspector]
        public List<GameObject> wheelsFL = new List<GameObject>();
        [HideInInspector]
        public List<GameObject> wheelsFR = new List<GameObject>();
        [HideInInspector]
        public List<GameObject> wheelsRL = new List<GameObject>();
        [HideInInspector]
        public List<GameObject> wheelsRR = new List<GameObject>();

        /// <summary>
        /// Middle wheel lists, read only when isSixWheels is true.
        /// </summary>
        [HideInInspector]
        public List<GameObject> wheelsML = new List<GameObject>();
        [HideInInspector]
        public List<GameObject> wheelsMR = new List<GameObject>();
        #endregion
        
        #region Public methods
        public WheelsAnchors getResourceObject() {
            return wheelsAnchors;
        }

        /// <summary>
        /// Меняет отображение каждых колес на соответствующие примере
        /// </summary>
        public void visibleWheels(byte index) {
            byte i;
            // Every list is walked with the count of wheelsFL, so each other list used needs at
            // least that many entries. Example: with 3 variants, index 5 is clamped to 2, so the
            // third variant shows and the first two are hidden.
            byte size = (byte)wheelsFL.Count;
            byte maxSize = (byte)(size - 1);

            if (index > maxSize) {
                index = maxSize;
            }
            if (index < 0) {
                index = 0;
            }

            // Each list keeps only the chosen variant active, and SetActive is called only when
            // the state actually changes.
            for (i = 0; i < size; i++) {
                if(i != index) {
                    if (wheelsFL[i].activeSelf) {
                        wheelsFL[i].SetActive(false);
                    }
                    continue;
                }
                else {
                    if (!wheelsFL[i].activeSelf) {
                        wheelsFL[i].SetActive(true);
                    }
                }
            }
            for (i = 0; i < size; i++) {
                if (i != index) {
                    if (wheelsFR[i].activeSelf) {
                        wheelsFR[i].SetActive(false);
                    }
                    continue;
                }
                else {
                    if (!wheelsFR[i].activeSelf) {
                        wheelsFR[i].SetActive(true);
                    }
                }
            }
            for (i = 0; i < size; i++) {
                if (i != index) {
                    if (wheelsRL[i].activeSelf) {
                        wheelsRL[i].SetActive(false);
                    }
                    continue;
                }
                else {
                    if (!wheelsRL[i].activeSelf) {
                        wheelsRL[i].SetActive(true);
                    }
                }
            }
            for (i = 0; i < size; i++) {
                if (i != index) {
                    if (wheelsRR[i].activeSelf) {
                        wheelsRR[i].SetActive(false);
                    }
                    continue;
                }
                else {
                    if (!wheelsRR[i].activeSelf) {
                        wheelsRR[i].SetActive(true);
                    }
                }
            }
            if (isSixWheels) {
                for (i = 0; i < size; i++) {
                    if (i != index) {
                        if (wheelsML[i].activeSelf) {
                            wheelsML[i].SetActive(false);
                        }
                        continue;
                    }
                    else {
                        if (!wheelsML[i].activeSelf) {
                            wheelsML[i].SetActive(true);
                        }
                    }
                }
                for (i = 0; i < size; i++) {
                    if (i != index) {
                        if (wheelsMR[i].activeSelf) {
                            wheelsMR[i].SetActive(false);
                        }
                        continue;
                    }
                    else {
                        if (!wheelsMR[i].activeSelf) {
                            wheelsMR[i].SetActive(true);
                        }
                    }
                }
            }
        }

        public Color getPaint() {
            // Renderer.materials returns per-renderer copies whose names end in " (Instance)", so
            // the body paint material is found by that name.
            foreach (Material mat in bodyMeshObject.materials) {
                if (mat.name == "BodyMeshColor (Instance)") {
                    return mat.GetColor("_BaseColor");
                }
            }
            // If no material matches, the color is read from the renderer's first material
            // instead.
            return bodyMeshObject.material.GetColor("_BaseColor");
        }

        /// <summary>
        /// Sets the base color on every material that matches; with no match nothing changes,
        /// unlike the fallback in getPaint.
        /// </summary>
        public void setPaint(Color paint) {
            foreach (Material mat in bodyMeshObject.materials) {
                if (mat.name == "BodyMeshColor (Instance)") {
                    mat.SetColor("_BaseColor", paint);
                }
            }
        }
        #endregion
    }
}
