/*
 * Shows a smoothed frame-rate readout in a UI Text, tinted green, yellow or red by threshold. When
 * enabled, it also forces a garbage collection on every 40th frame. Both run from Update each
 * frame.
 */
using Assets.Source.Utilities;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.Memory {
    public class MemoryMaster : CustomMono {
        public bool collectGarbageOnFPSDrop;
        public Text fpsText;
        private float deltaTime;
        private float fps;

        public void Awake() {
            initializeCustomMono();
        }

        public void Update() {
            if (collectGarbageOnFPSDrop && Time.frameCount % 40 == 0)
                GC.Collect();

            //fps

            fpsCounter();

            // Text is reassigned only when the rounded value changes.
            if (fpsText.text != fps.ToString())
                fpsText.text = fps.ToString();

            if (fps > 30 && fpsText.color != Color.green)
                fpsText.color = Color.green;

            // A reading of exactly 30 matches none of the three ranges, so the colour stays as it
            // was.
            if (fps < 30 && fps > 25 && fpsText.color != Color.yellow)
                fpsText.color = Color.yellow;

            if (fps <= 25 && fpsText.color != Color.red)
                fpsText.color = Color.red;
        }

        private void fpsCounter() {
            // Exponential moving average: each frame moves the stored frame time 10% toward the
            // latest one. For example, stored 0.02 s and new 0.03 s gives 0.021 s, shown as 47.6
            // fps.
            deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
            fps = (float)Math.Round(1.0f / deltaTime, 1);
        }
    }
}
