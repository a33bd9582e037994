namespace Assets.Source.InputControl.Base
{
    /// <summary>
    /// One input scheme; updateInput must run each frame before getInput, which only returns the
    /// last computed values.
    /// </summary>
    public abstract class BaseInput
    {
        /// <summary>
        /// Drive input variable
        /// </summary>
        protected float driveInput;

        /// <summary>
        /// Steer input variable
        /// </summary>
        protected float steerInput;

        /// <summary>
        /// isUsingHorn input variable
        /// </summary>
        protected bool isUsingHorn;

        /// <summary>
        /// isUsingNitro input variable
        /// </summary>
        protected bool isUsingNitro;

        /// <summary>
        /// Overrides the updateInput function for different types of controls
        /// </summary>
        public abstract void updateInput();

        /// <summary>
        /// Returns input variables of controls
        /// </summary>
        public abstract Controls getInput();
    }
}
