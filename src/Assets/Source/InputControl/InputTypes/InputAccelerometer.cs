using UnityEngine;

using Assets.Source.InputControl.Base;
using Assets.Source.DataControl.SettingsData;

namespace Assets.Source.InputControl.InputTypes
{
    /// <summary>
    /// Tilt steering combined with gas and brake buttons; nitro replaces the drive value.
    /// </summary>
    public class InputAccelerometer : BaseInput
    {
        private float inputSteer;

        /// Drive values
        private float inputRightDrive;
        private float inputLeftDrive;

        private float posSensDrive;
        private float negSensDrive;

        private bool isPositiveDrive;
        private bool isNegativeDrive;

        private float smoothedSteer;
        private float smoothSteerVel;
        private float catchUpDelay;

        private float nitroMultiplier = 3.0f;

        public override void updateInput()
        {
            // Horn button
            isUsingHorn = InputMaster.instance.hornButton.getButtonDown();

            /// Steer Input
            steerInput = getSteerInput();

            /// Drive values
            /// Capturing input by buttons
            isPositiveDrive = InputMaster.instance.gasButton.buttonPressed;
            isNegativeDrive = InputMaster.instance.brakeButton.buttonPressed;

            /// Input sensitivity from buttons
            posSensDrive = InputMaster.instance.gasButton.inputSensitivity;
            negSensDrive = InputMaster.instance.brakeButton.inputSensitivity;

            isUsingNitro = InputMaster.instance.nitroButton.buttonPressed;

            // If there a active nitro message buttons output will be overrided
            if ( !isUsingNitro )
            {
                driveInput = getDriveInput( isPositiveDrive, isNegativeDrive, posSensDrive, negSensDrive );
            }
            else
            {
                // The nitro button's multiplier while its gauge lasts, then its ramped button value.
                nitroMultiplier = InputMaster.instance.nitroButton.NitroMultiplier();
                driveInput = nitroMultiplier;
            }
        }

        // Returns an Controls structure using values collected
        public override Controls getInput()
        {
            return new Controls( driveInput, steerInput, isUsingHorn, isUsingNitro );
        }

        // Capturing data from accelerometer for steering input
        private float getSteerInput()
        {
            catchUpDelay = SettingsDataContainer.instance.tiltDelay;
            // Example: an x tilt of 0.5 at sensitivity 1.5 gives 1.05, which is not clamped to 1.
            inputSteer = ( Input.acceleration.x * SettingsDataContainer.instance.buttonsSensitivity ) * 1.4f;
            // SmoothDamp needs the stored velocity from the previous frame; resetting it would
            // make steering jump.
            smoothedSteer = Mathf.SmoothDamp( smoothedSteer, inputSteer, ref smoothSteerVel, catchUpDelay );

            return smoothedSteer;
        }

        // Capturing data from buttons for acceleration and brake input
        private float getDriveInput( bool positive, bool negative, float posSens, float negSens )
        {
            if ( positive )
            {
                inputRightDrive += Time.deltaTime * posSens;
            }
            else
            {
                inputRightDrive -= Time.deltaTime * posSens;
            }

            // The gas part stays within 0 to 1 and the brake part within -1 to 0, so the sum is
            // between -1 and 1; both held at full gives 0.
            inputRightDrive = Mathf.Clamp01( inputRightDrive );

            if ( negative )
            {
                inputLeftDrive -= Time.deltaTime * negSens;
            }
            else
            {
                inputLeftDrive += Time.deltaTime * negSens;
            }

            inputLeftDrive = Mathf.Clamp( inputLeftDrive, min: -1.0f, max: 0.0f );

            return ( inputRightDrive + inputLeftDrive );
        }
    }
}
