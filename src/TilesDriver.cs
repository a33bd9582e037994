/*
 * Runs a scrolling road beside a display car. Start spawns the profile's chosen car with its paint
 * and wheels. SpawnCar fills the wheels list with one rotator per spawned wheel. Each frame,
 * Update recycles tiles that have passed behind, moves every tile backward along z, and spins
 * those wheels while the car stays at carPos.
 */
using System.Collections.Generic;
using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.GarageSystem.Components;
using UnityEngine;

/// <summary>
///     A class containing tiles driver class
/// </summary>
public class TilesDriver : MonoBehaviour
{
    public float speed = 10f;
    public Transform[] tiles;
    public float tileLength = 90f;
    public Vector3 carPos;
    public List<MenuWheelRotator> wheels;

    // Start is called before the first frame update
    private void Start()
    {
        SpawnCar();
    }

    // Update is called once per frame
    private void Update()
    {
        // A tile that is a full tileLength behind the origin moves to one tileLength past its
        // predecessor in the array, and tile 0 follows the last tile. For example, with tileLength
        // 90 and tiles at -90, 0 and 90, tile 0 moves to 90 + 90 = 180.
        for (int i = 0; i < tiles.Length; i++)
            if (tiles[i].position.z <= tileLength * -1f)
            {
                if (i == 0)
                    tiles[i].position = new Vector3(0f, 0f, tiles[tiles.Length - 1].position.z + tileLength);
                else
                    tiles[i].position = new Vector3(0f, 0f, tiles[i - 1].position.z + tileLength);
            }

        // Lerp from z toward z minus speed by deltaTime moves each tile back by exactly speed
        // times deltaTime. The step is clamped to speed if deltaTime exceeds 1.
        for (int i = 0; i < tiles.Length; i++)
            tiles[i].position = Vector3.Lerp(tiles[i].position, new Vector3(0f, 0f, tiles[i].position.z - speed), Time.deltaTime);

        //Rotate wheel
        foreach(var wheel in wheels)
        {
            // Each wheel's rotation speed is twice the tile speed, and MenuWheelRotator scales it
            // further.
            wheel.spinWheel(speed * 2);
        }
    }

    private void SpawnCar()
    {
        // The car, paint and wheels are chosen by profile indexes into the CarsResourcesContainer
        // slot arrays.
        int carIndex = ProfileDataContainer.instance.carIndex;
        var car = CarsResourcesContainer.instance.carsDataSlots[carIndex].carObject.garageCarPrefab.gameObject;
        var spawnedCar = Instantiate(car, carPos, Quaternion.identity);
        GarageCar garageCar = spawnedCar.GetComponent<GarageCar>();

        int paintIndex = ProfileDataContainer.instance.colorIndex;
        var paint = CarsResourcesContainer.instance.paintDataSlots[paintIndex].paintObject.garagePaintColor;
        // Only materials with this exact name get the paint colour, which is set through the
        // _BaseColor property.
        foreach (var mat in garageCar.bodyMeshObject.materials)
        {
            if (mat.name == "BodyMeshColor (Instance)")
            {
                mat.SetColor("_BaseColor", paint);
            }
        }

        int wheelsIndex = ProfileDataContainer.instance.wheelsIndex;
        var wheelsObject = CarsResourcesContainer.instance.wheelsDataSlots[wheelsIndex].wheelObject.garageWheelPrefab.gameObject;

        //spawn wheels
        Vector3 colliderPos;
        Quaternion rot;

        // Each wheel spawns at its anchor's position and rotation, takes the anchor's local scale,
        // and is parented to the anchor so it moves with the car. The MenuWheelRotator added to
        // the wheel joins the list that Update spins.
        colliderPos = garageCar.wheelsAnchors.anchorFL.position;
        rot = garageCar.wheelsAnchors.anchorFL.rotation;
        GameObject obj = Instantiate(wheelsObject, colliderPos, rot);
        obj.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorFL.localScale;
        obj.gameObject.transform.parent = garageCar.wheelsAnchors.anchorFL;
        wheels.Add(obj.AddComponent<MenuWheelRotator>());

        colliderPos = garageCar.wheelsAnchors.anchorFR.position;
        rot = garageCar.wheelsAnchors.anchorFR.rotation;
        obj = Instantiate(wheelsObject, colliderPos, rot);
        obj.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorFR.localScale;
        obj.gameObject.transform.parent = garageCar.wheelsAnchors.anchorFR;
        wheels.Add(obj.AddComponent<MenuWheelRotator>());
        // This flag negates the rotation angle for right-side wheels.
        obj.GetComponent<MenuWheelRotator>().isRightWheel = true;

        colliderPos = garageCar.wheelsAnchors.anchorRL.position;
        rot = garageCar.wheelsAnchors.anchorRL.rotation;
        obj = Instantiate(wheelsObject, colliderPos, rot);
        obj.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorRL.localScale;
        obj.gameObject.transform.parent = garageCar.wheelsAnchors.anchorRL;
        wheels.Add(obj.AddComponent<MenuWheelRotator>());

        colliderPos = garageCar.wheelsAnchors.anchorRR.position;
        rot = garageCar.wheelsAnchors.anchorRR.rotation;
        obj = Instantiate(wheelsObject, colliderPos, rot);
        obj.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorRR.localScale;
        obj.gameObject.transform.parent = garageCar.wheelsAnchors.anchorRR;
        wheels.Add(obj.AddComponent<MenuWheelRotator>());
        obj.GetComponent<MenuWheelRotator>().isRightWheel = true;

        // Six-wheel cars also get middle wheels, which take the front-left anchor's scale instead
        // of their own.
        if (garageCar.wheelsAnchors.isSixWheels)
        {
            colliderPos = garageCar.wheelsAnchors.anchorML.position;
            rot = garageCar.wheelsAnchors.anchorML.rotation;
            obj = Instantiate(wheelsObject, colliderPos, rot);
            obj.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorFL.localScale;
            obj.gameObject.transform.parent = garageCar.wheelsAnchors.anchorML;
            wheels.Add(obj.AddComponent<MenuWheelRotator>());

            colliderPos = garageCar.wheelsAnchors.anchorMR.position;
            rot = garageCar.wheelsAnchors.anchorMR.rotation;
            obj = Instantiate(wheelsObject, colliderPos, rot);
            obj.gameObject.transform.localScale = garageCar.wheelsAnchors.anchorFL.localScale;
            obj.gameObject.transform.parent = garageCar.wheelsAnchors.anchorMR;
            wheels.Add(obj.AddComponent<MenuWheelRotator>());
            obj.GetComponent<MenuWheelRotator>().isRightWheel = true;
        }
    }
}
