/*
 * Each call spins the wheel about its local x axis by speed times frame time times ten degrees,
 * negated for right-side wheels.
 */
using UnityEngine;

public class MenuWheelRotator : MonoBehaviour
{
    public bool isRightWheel;

  private float _multiplier = 10;
  private Vector3 wheelRotation = Vector3.zero;

    public void spinWheel(float rotationSpeed)
    {
        var angle = rotationSpeed * Time.deltaTime * _multiplier;

        if (isRightWheel)
        {
            wheelRotation.x = angle * -1;
        }
        else
        {
            wheelRotation.x = angle;
        }

        transform.Rotate(wheelRotation, Space.Self);
    }
}
