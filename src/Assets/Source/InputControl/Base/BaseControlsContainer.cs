using Assets.Source.InputSystem.Components;
using Assets.Source.Utilities;

namespace Assets.Source.InputControl.Base
{
    /// <summary>
    /// Holds the on-screen buttons for one control layout; each layout subclass adds only the
    /// initialization.
    /// </summary>
    public class BaseControlsContainer : CustomMono
    {
        /// <summary>
        /// UI left steer button
        /// </summary>
        public UIButton steerLeftButton;

        /// <summary>
        /// UI right steer button
        /// </summary>
        public UIButton steerRightButton;

        /// <summary>
        /// UI accelerator button
        /// </summary>
        public UIButton gasButton;

        /// <summary>
        /// UI brake button
        /// </summary>
        public UIButton brakeButton;

        /// <summary>
        /// UI horn button
        /// </summary>
        public UIButton hornButton;
    }
}
