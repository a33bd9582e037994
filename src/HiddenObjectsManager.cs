/*
 * On enable, keeps one object set based on the active scene's name. In the scenes named garage or
 * menu, the garage objects are activated and the in-game objects are destroyed. Any other scene
 * does the reverse.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
///     A class containing hidden objects methods and variable
/// </summary>
public class HiddenObjectsManager : MonoBehaviour
{
    public GameObject[] garageObj;
    public GameObject[] ingameObj;
    private string sceneName;

    private void OnEnable()
    {
        sceneName = SceneManager.GetActiveScene().name;
        ShowObjects(sceneName);
    }

    /// <summary>
    ///     Shows the objects
    /// </summary>
    private void ShowObjects(string scene)
    {
        if (scene == "garage" || scene == "menu")
        {
            if (garageObj.Length > 0)
                foreach (var gObj in garageObj)
                    gObj.SetActive(true);

            // The unused set is destroyed rather than hidden, so re-enabling this component cannot
            // bring it back.
            if (ingameObj.Length > 0)
                foreach (var iObj in ingameObj)
                    Destroy(iObj);
        }
        else
        {
            if (ingameObj.Length > 0)
                foreach (var iObj in ingameObj)
                    iObj.SetActive(true);

            if (garageObj.Length > 0)
                foreach (var gObj in garageObj)
                    Destroy(gObj);
        }
    }
}
