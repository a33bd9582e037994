namespace Assets.Source.InputControl.Base
{
    /// <summary>
    /// Control variables structure
    /// </summary>
    public struct Controls
    {
        /// <summary>
        /// Drive input variable utility
        /// </summary>
        public float driveInput;

        /// <summary>
        /// Steer input variable utility
        /// </summary>
        public float steerInput;

        /// <summary>
        /// isUsingHorn input variable utility
        /// </summary>
        public bool isUsingHorn;

        /// <summary>
        /// isUsingNitro input variable utility
        /// </summary>
        public bool isUsingNitro;

        /// <summary>
        /// Control variables structure - constructor
        /// </summary>
        public Controls( float driveInput, float steerInput, bool isUsingHorn, bool isUsingNitro )
        {
            this.driveInput = driveInput;
            this.steerInput = steerInput;
            this.isUsingHorn = isUsingHorn;
            this.isUsingNitro = isUsingNitro;
        }
    }
}
