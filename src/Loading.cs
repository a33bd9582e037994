/*
 * Starts loading the scene set in loadingTarget, with the indicator animation, when the component
 * starts.
 */
using UnityEngine;
using Assets.Source.UI.Loading.Base;

public class Loading : BaseLoadingScreen
{
    public Loading () { }

    public void Awake()
    {

    }

    public void Start ()
    {
        loadScene();
    }
}
