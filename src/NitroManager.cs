using UnityEngine;

/// <summary>
///     A class containing nitro manager method and its variables
/// </summary>
public class NitroManager : MonoBehaviour
{
    /// <summary>
    /// Holds settings only; other code reads them.
    /// </summary>
    public GameObject nitroObject;
    public float nitroMultiplier = 3;
}
