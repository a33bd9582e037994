/*
 * Loads a target scene in the background while spinning and recoloring an indicator image, and
 * lets the new scene activate only after the animation finishes. A subclass picks the target
 * through loadingTarget and calls loadScene, which starts two coroutines: one begins the
 * asynchronous load with activation held back, and the other steps the indicator and then releases
 * activation through the shared asyncOperation field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Assets.Source.Utilities;

namespace Assets.Source.UI.Loading.Base
{
    public class BaseLoadingScreen : CustomMono
    {
        public enum LOADING_TARGET
        {
            MENU_SCENE,
            GARAGE_SCENE,
            RACE_SCENE
        }

        public LOADING_TARGET loadingTarget;
        public Image loadingIndicatorObject;

        public Color startColor = Color.red;
        public Color endColor = Color.green;
        public Color resultColor;

        private float _degrees;
        private float _stepSpeed;

        private int _steps = 16;
        private float _stepSpeedMin = 0.01f;
        private float _stepSpeedMax = 0.3f;

        private float colorT;

        private Vector3 _rotationEulers = Vector3.zero;

        protected AsyncOperation asyncOperation;

        protected virtual void initializeLoadingScreen ()
        {
            //Initialize custom mono data
            initializeCustomMono();

            //Check if indicator object is null
            if (loadingIndicatorObject == null)
            {
                Debug.LogError("Loading screen indicator is null");
            }
            loadingIndicatorObject.color = startColor;
        }

        //Load specified scene
        protected void loadScene ()
        {
            // Maps each target to its scene name: menu, garage, or main for the race. A value
            // outside the enum starts nothing.
            switch(loadingTarget)
            {
                case LOADING_TARGET.MENU_SCENE:
                    StartCoroutine(loadScene("menu"));
                    StartCoroutine(rotateIndicator());
                    break;
                case LOADING_TARGET.GARAGE_SCENE:
                    StartCoroutine(loadScene("garage"));
                    StartCoroutine(rotateIndicator());
                    break;
                case LOADING_TARGET.RACE_SCENE:
                    StartCoroutine(loadScene("main"));
                    StartCoroutine(rotateIndicator());
                    break;
            }
        }

        //Loader's functions
        private IEnumerator loadScene (string name)
        {
            asyncOperation = SceneManager.LoadSceneAsync(name);
            // With activation held back, the load stops short of switching scenes, so the yield
            // below waits until rotateIndicator sets allowSceneActivation at its end.
            asyncOperation.allowSceneActivation = false;
            yield return asyncOperation;
        }

        protected IEnumerator rotateIndicator ()
        {
            // Runs 16 steps. On the first, _steps drops to 15, so colorT is 1/16 and the angle is
            // 337.5 degrees; on the last, _steps is 0, giving full endColor at 0 degrees. Each
            // step waits 0.01 to 0.3 seconds, so the whole animation takes about 0.16 to 4.8
            // seconds.
            while (_steps > 0)
            {
                _steps--;
                colorT = 1f - _steps / 16f;

                resultColor = Color.Lerp(startColor, endColor, colorT);
                loadingIndicatorObject.color = resultColor;

                _stepSpeed = Random.Range(_stepSpeedMin, _stepSpeedMax);
                _degrees = 22.5f * _steps;
                _rotationEulers = new Vector3(0f, 0f, _degrees);

                loadingIndicatorObject.gameObject.transform.rotation = Quaternion.Euler(_rotationEulers);

                yield return new WaitForSeconds(_stepSpeed);
            }
            asyncOperation.allowSceneActivation = true;
        }
    }
}
