/*
 * Builds the garage's selectable cars, wheels and paints from the slot arrays held by
 * `CarsResourcesContainer.instance`, which the constructor picks up, so that instance must be set
 * before a `GarageSpawner` is built. `createBodiesObject` instantiates one garage car per car slot
 * and copies that slot's current specs onto its `GarageCar`. It then calls `createWheels` to hang
 * every wheel variant under each of the car's wheel anchors, and parents the car under the given
 * transform. `createPaintsObjects` follows the same path for paint slots and also carries each
 * paint's colour. Instances keep their prefab's name, which `GarageSynchronizer` later sends to
 * the vehicle creator as the selected resource name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.GarageSystem.Components;

namespace Assets.Source.GarageSystem
{
    /// <summary>
    /// Stateless apart from the three slot arrays, so several spawners built from the same
    /// container produce the same set of objects.
    /// </summary>
    public class GarageSpawner
    {
        /// <summary>
        /// Controls of all slots data of cars data resources
        /// </summary>
        public CarDataSlot[] carsDataSlots = new CarDataSlot[ 0 ];

        /// <summary>
        /// Controls of all slots data of wheels data resources
        /// </summary>
        public WheelDataSlot[] wheelsSlotObjects = new WheelDataSlot[ 0 ];

        /// <summary>
        /// Controls of all slots data of paint data resources
        /// </summary>
        public PaintDataSlot[] paintSlotObjects = new PaintDataSlot[ 0 ];

        /// <summary>
        /// Sets resources slots from cars resource container
        /// </summary>
        public GarageSpawner()
        {
            // Arrays are reference types, so these fields share the container's arrays rather than
            // copying them; slot edits made through `GarageSynchronizer` are seen here too.
            carsDataSlots = CarsResourcesContainer.instance.carsDataSlots;
            wheelsSlotObjects = CarsResourcesContainer.instance.wheelsDataSlots;
            paintSlotObjects = CarsResourcesContainer.instance.paintDataSlots;
        }

        /// <summary>
        /// Check if the list of prefabs is initialized with components
        /// </summary>
        private bool isInitialized<T>( List<T> list )
        {
            // Gives true for any list with at least one item and false for an empty one; a null
            // list would throw on `Count`.
            return ( list.Count == 0 ) ? false : true;
        }

        /// <summary>
        /// Instantiates components of garage cars prefabs and returns a list of instances
        /// </summary>
        public List<GarageCar> createBodiesObject( Transform parent )
        {
            // Filled in slot order, so element i of the result belongs to `carsDataSlots[i]`, the
            // same index `GarageSynchronizer` takes for that car.
            List<GarageCar> carsObjects = new List<GarageCar>();

            GameObject k_instance;
            GameObject k_prefab;
            GarageCar k_component;

            Vector3 defaultVector = Vector3.zero;
            Quaternion defaultRotation = Quaternion.identity;

            // With no car slots this returns null, not an empty list, so callers must check for
            // null before iterating.
            if ( carsDataSlots.Length > 0 )
            {
                // The count is held in a byte, so this path expects at most 255 car slots.
                byte cl_length = ( byte )carsDataSlots.Length;

                for ( byte i = 0; i < cl_length; ++i )
                {
                    k_prefab = carsDataSlots[ i ].carObject.garageCarPrefab.gameObject;
                    // Spawned at the world origin with no rotation; the later parent assignment
                    // keeps world pose, so the car stays at the origin under its parent.
                    k_instance = UnityEngine.Object.Instantiate( k_prefab, defaultVector, defaultRotation );
                    // Copying the prefab name drops the "(Clone)" suffix Unity adds, so the name
                    // still identifies the prefab when passed on as the body resource name.
                    k_instance.name = k_prefab.name;

                    // The prefab must carry a `GarageCar`; otherwise `GetComponent` gives null and
                    // the next lines throw.
                    k_component = k_instance.GetComponent<GarageCar>();

                    // These are the current values (`speed`, not `speedDefaultVal`), so any
                    // upgrades written into the slot show up on the spawned car.
                    k_component.speed = carsDataSlots[ i ].carSpecs.speed;
                    k_component.handling = carsDataSlots[ i ].carSpecs.handling;
                    k_component.braking = carsDataSlots[ i ].carSpecs.braking;
                    k_component.isUnlocked = carsDataSlots[ i ].carSpecs.isUnlocked;

                    // Every car gets every wheel variant from the spawner's wheel slots, not a
                    // per-car selection.
                    createWheels( k_component, wheelsSlotObjects );

                    // Setting parent after the wheels are attached moves the whole car, wheels
                    // included, under one parent.
                    k_component.gameObject.transform.parent = parent;

                    carsObjects.Add( k_component );
                }

                // The list holds components, not GameObjects; callers reach the object through
                // `.gameObject`.
                return carsObjects;
            }

            return null;
        }

        /// <summary>
        /// For each wheel slot, one wheel is instantiated at each corner anchor, plus the two
        /// middle anchors on a six-wheel car. For example, 3 wheel slots on a four-wheel car give
        /// 12 instances, and 18 on a six-wheel car. Each anchor's list then holds one wheel per
        /// slot in slot order. An empty `resources` array adds nothing. Calling this twice on one
        /// car appends a second set.
        /// </summary>
        public void createWheels( GarageCar garageCar, WheelDataSlot[] resources )
        {
            if ( resources.Length > 0 )
            {
                byte i;
                // Byte count, so at most 255 wheel slots are expected.
                byte cl_wheelsLenght = ( byte )resources.Length;
                // The loops have no initializer, so `i` must be reset to 0 before each one;
                // otherwise the next loop would start at the count and run zero times.
                i = 0;

                Vector3 k_positionAnchor;
                Quaternion k_rotationAnchor;
                GameObject k_prefab;
                GameObject k_instance;
                GarageWheel k_component;

                // Front wheel left instantiation
                for ( ; i < cl_wheelsLenght; i++ )
                {
                    /// position and rotation of wheel anchor
                    k_positionAnchor = garageCar.wheelsAnchors.anchorFL.position;
                    // The wheel is spawned already at the anchor's world position and rotation, so
                    // parenting it afterwards leaves it sitting exactly on the anchor.
                    k_rotationAnchor = garageCar.wheelsAnchors.anchorFL.rotation;

                    /// prefab of the wheel and instance
                    k_prefab = resources[ i ].wheelObject.garageWheelPrefab.gameObject;
                    // `MonoBehaviour.Instantiate` is the inherited
                    // `UnityEngine.Object.Instantiate`, the same call used for the bodies.
                    k_instance = MonoBehaviour.Instantiate( k_prefab, k_positionAnchor, k_rotationAnchor );
                    // Kept equal to the prefab name because `updateVehicleCreatorWheelResource`
                    // sends `wheel.name` as the chosen wheel resource.
                    k_instance.name = k_prefab.name;

                    /// component of the wheel and update value
                    k_component = k_instance.GetComponent<GarageWheel>();
                    // Unlock state comes from the slot at the same index, so locked variants are
                    // still spawned, just flagged as locked.
                    k_component.isUnlocked = resources[ i ].wheelSpecs.isUnlocked;

                    /// add prefab to collection and set with local scale and parent
                    k_instance.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorFL.localScale;
                    // Unity's parent setter keeps world pose, so the wheel stays where it was
                    // spawned and now moves with the anchor.
                    k_instance.gameObject.transform.parent = garageCar.wheelsAnchors.anchorFL;
                    // Added in slot order, so `wheelsFL[i]` matches `resources[i]`; the other
                    // anchor lists follow the same order.
                    garageCar.wheelsFL.Add( k_instance.gameObject );

                }

                // Same reset as before the first loop, repeated before each later loop.
                i = 0;

                // Front wheel right instantiation
                for ( ; i < cl_wheelsLenght; i++ )
                {
                    k_positionAnchor = garageCar.wheelsAnchors.anchorFR.position;
                    k_rotationAnchor = garageCar.wheelsAnchors.anchorFR.rotation;

                    k_prefab = resources[ i ].wheelObject.garageWheelPrefab.gameObject;
                    k_instance = MonoBehaviour.Instantiate( k_prefab, k_positionAnchor, k_rotationAnchor );
                    k_instance.name = k_prefab.name;

                    k_component = k_instance.GetComponent<GarageWheel>();
                    k_component.isUnlocked = resources[ i ].wheelSpecs.isUnlocked;

                    k_instance.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorFL.localScale;
                    k_instance.gameObject.transform.parent = garageCar.wheelsAnchors.anchorFR;
                    garageCar.wheelsFR.Add( k_instance.gameObject );
                }

                i = 0;

                // Rear wheel left instantiation
                for ( ; i < cl_wheelsLenght; i++ )
                {
                    k_positionAnchor = garageCar.wheelsAnchors.anchorRL.position;
                    k_rotationAnchor = garageCar.wheelsAnchors.anchorRL.rotation;

                    k_prefab = resources[ i ].wheelObject.garageWheelPrefab.gameObject;
                    k_instance = MonoBehaviour.Instantiate( k_prefab, k_positionAnchor, k_rotationAnchor );
                    k_instance.name = k_prefab.name;

                    k_component = k_instance.GetComponent<GarageWheel>();
                    k_component.isUnlocked = resources[ i ].wheelSpecs.isUnlocked;

                    k_instance.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorFL.localScale;
                    k_instance.gameObject.transform.parent = garageCar.wheelsAnchors.anchorRL;
                    garageCar.wheelsRL.Add( k_instance.gameObject );
                }

                i = 0;

                // Rear wheel right instantiation
                for ( ; i < cl_wheelsLenght; i++ )
                {
                    k_positionAnchor = garageCar.wheelsAnchors.anchorRR.position;
                    k_rotationAnchor = garageCar.wheelsAnchors.anchorRR.rotation;

                    k_prefab = resources[ i ].wheelObject.garageWheelPrefab.gameObject;
                    k_instance = MonoBehaviour.Instantiate( k_prefab, k_positionAnchor, k_rotationAnchor );
                    k_instance.name = k_prefab.name;

                    k_component = k_instance.GetComponent<GarageWheel>();
                    k_component.isUnlocked = resources[ i ].wheelSpecs.isUnlocked;

                    k_instance.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorFL.localScale;
                    k_instance.gameObject.transform.parent = garageCar.wheelsAnchors.anchorRR;
                    garageCar.wheelsRR.Add( k_instance.gameObject );
                }

                // Checks if is 6x6 and spawn wheels if true
                if ( garageCar.wheelsAnchors.isSixWheels )
                {
                    // The car's flag follows its anchors and is only ever set to true in this
                    // method; a four-wheel car keeps whatever value it already had.
                    garageCar.isSixWheels = true;

                    // The counter is reset here as well, since `i` has run to the count in the
                    // last corner loop.
                    i = 0;

                    // Middle wheel left instantiation
                    for ( ; i < cl_wheelsLenght; i++ )
                    {
                        k_positionAnchor = garageCar.wheelsAnchors.anchorML.position;
                        k_rotationAnchor = garageCar.wheelsAnchors.anchorML.rotation;

                        k_prefab = resources[ i ].wheelObject.garageWheelPrefab.gameObject;
                        k_instance = MonoBehaviour.Instantiate( k_prefab, k_positionAnchor, k_rotationAnchor );
                        k_instance.name = k_prefab.name;

                        k_component = k_instance.GetComponent<GarageWheel>();
                        k_component.isUnlocked = resources[ i ].wheelSpecs.isUnlocked;

                        k_instance.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorFL.localScale;
                        k_instance.gameObject.transform.parent = garageCar.wheelsAnchors.anchorML;
                        garageCar.wheelsML.Add( k_instance.gameObject );
                    }

                    i = 0;

                    // Middle wheel right instantiation
                    for ( ; i < cl_wheelsLenght; i++ )
                    {
                        k_positionAnchor = garageCar.wheelsAnchors.anchorMR.position;
                        k_rotationAnchor = garageCar.wheelsAnchors.anchorMR.rotation;

                        k_prefab = resources[ i ].wheelObject.garageWheelPrefab.gameObject;
                        k_instance = MonoBehaviour.Instantiate( k_prefab, k_positionAnchor, k_rotationAnchor );
                        k_instance.name = k_prefab.name;

                        k_component = k_instance.GetComponent<GarageWheel>();
                        k_component.isUnlocked = resources[ i ].wheelSpecs.isUnlocked;

                        k_instance.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorFL.localScale;
                        k_instance.gameObject.transform.parent = garageCar.wheelsAnchors.anchorMR;
                        garageCar.wheelsMR.Add( k_instance.gameObject );
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors `createBodiesObject` for paint slots: one instance per slot at the origin, in
        /// slot order, named after its prefab and parented under `parent`.
        /// </summary>
        public List<GaragePaint> createPaintsObjects( Transform parent )
        {
            List<GaragePaint> paintObjects = new List<GaragePaint>();

            GameObject k_instance;
            GameObject k_prefab;
            GaragePaint k_component;

            Vector3 defaultVector = Vector3.zero;
            Quaternion defaultRotation = Quaternion.identity;

            // No paint slots gives null rather than an empty list.
            if ( paintSlotObjects.Length > 0 )
            {
                byte cl_length = ( byte )paintSlotObjects.Length;

                for ( byte i = 0; i < cl_length; ++i )
                {
                    k_prefab = paintSlotObjects[ i ].paintObject.garagePaintPrefab.gameObject;
                    k_instance = UnityEngine.Object.Instantiate( k_prefab, defaultVector, defaultRotation );
                    k_instance.name = k_prefab.name;

                    k_component = k_instance.GetComponent<GaragePaint>();

                    // The colour comes from the slot's paint object, not from the prefab instance,
                    // so the component holds what the data says.
                    k_component.paintColor = paintSlotObjects[ i ].paintObject.garagePaintColor;
                    k_component.isUnlocked = paintSlotObjects[ i ].paintSpecs.isUnlocked;

                    k_component.gameObject.transform.parent = parent;

                    paintObjects.Add( k_component );
                }

                return paintObjects;
            }

            return null;
        }
    }
}
