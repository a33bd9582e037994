/*
 * Turns the on-screen buttons held by `InputMaster.instance` into steering and drive axes. Each
 * call to `updateInput` samples the button states and their sensitivities. Each axis is built from
 * two half-axes that ramp over time, and `getInput` packs the last computed values into
 * `Controls`. That means `updateInput` must run before `getInput` in a frame, or the previous
 * frame's values are returned. While nitro is pressed, the drive axis is replaced by the nitro
 * button's value.
 */
using Assets.Source.InputControl.Base;
using Assets.Source.InputSystem.Components;
using Assets.Source.DataControl.SettingsData;
using UnityEngine;

namespace Assets.Source.InputControl.InputTypes
{
    public class InputAllButtons : BaseInput
    {
        /// Steer values
        private float inputRightSteer;
        /// <summary>
        /// The right half stays in [0, 1] and the left half in [-1, 0]; their sum is the steer axis
        /// in [-1, 1].
        /// </summary>
        private float inputLeftSteer;

        private float posSensSteer;
        private float negSensSteer;

        private bool isPositiveSteer;
        private bool isNegativeSteer;

        /// Drive values
        private float inputRightDrive;
        /// <summary>
        /// Drive half-axes use the same ranges as steering: gas in [0, 1] and brake in [-1, 0].
        /// </summary>
        private float inputLeftDrive;

        private float posSensDrive;
        private float negSensDrive;

        private bool isPositiveDrive;
        private bool isNegativeDrive;

        /// <summary>
        /// Holds the nitro button's value from the last update, whether or not nitro is currently
        /// used.
        /// </summary>
        private float nitroMultiplier;

        public override void updateInput()
        {
            // Horn button
            isUsingHorn = InputMaster.instance.hornButton.getButtonDown();

            /// Steer values
            /// Capturing input by buttons
            isPositiveSteer = InputMaster.instance.steerRightButton.buttonPressed;
            isNegativeSteer = InputMaster.instance.steerLeftButton.buttonPressed;

            /// Input sensitivity from buttons
            posSensSteer = InputMaster.instance.steerRightButton.inputSensitivity;
            negSensSteer = InputMaster.instance.steerLeftButton.inputSensitivity;

            // Ramps are kept between calls, so steering eases in and out instead of jumping.
            steerInput = getSteerInput( isPositiveSteer, isNegativeSteer, posSensSteer, negSensSteer );


            /// Drive values
            /// Capturing input by buttons
            isPositiveDrive = InputMaster.instance.gasButton.buttonPressed;
            isNegativeDrive = InputMaster.instance.brakeButton.buttonPressed;

            /// Input sensitivity from buttons
            posSensDrive = InputMaster.instance.gasButton.inputSensitivity;
            negSensDrive = InputMaster.instance.brakeButton.inputSensitivity;

            isUsingNitro = InputMaster.instance.nitroButton.buttonPressed;
            // As `NitroButton` shows, this is the car's nitro multiplier while the button is held
            // with energy left; otherwise it is the button's own ramped value in [0, 1].
            nitroMultiplier = InputMaster.instance.nitroButton.NitroMultiplier();

            // The drive ramps are not advanced while nitro is held, so they keep their values and
            // resume from there on release.
            if ( !isUsingNitro )
            {
                driveInput = getDriveInput( isPositiveDrive, isNegativeDrive, posSensDrive, negSensDrive );
            }
            else
            {
                driveInput = nitroMultiplier;
            }
        }

        // Returns an Controls structure using values collected
        public override Controls getInput()
        {
            return new Controls( driveInput, steerInput, isUsingHorn, isUsingNitro );
        }

        // Capturing data from buttons for steering input
        private float getSteerInput( bool positive, bool negative, float posSens, float negSens )
        {
            // At sensitivity 1.5 and 60 frames a second, each frame adds about 0.025, so a held
            // button reaches 1 in about 0.67 seconds and a released one falls back to 0 in the
            // same time.
            if ( positive )
            {
                inputRightSteer += Time.deltaTime * posSens;
            }
            else
            {
                inputRightSteer -= Time.deltaTime * posSens;
            }

            inputRightSteer = Mathf.Clamp01( inputRightSteer );

            if ( negative )
            {
                inputLeftSteer -= Time.deltaTime * negSens;
            }
            else
            {
                inputLeftSteer += Time.deltaTime * negSens;
            }

            // With both buttons held, right reaches 1 and left reaches -1, so the result is 0.
            inputLeftSteer = Mathf.Clamp( inputLeftSteer, min: -1.0f, max: 0.0f );

            return ( inputRightSteer + inputLeftSteer );
        }

        // Capturing data from buttons for acceleration and brake input
        private float getDriveInput( bool positive, bool negative, float posSens, float negSens )
        {
            // Same two-half ramp as steering, with gas filling the positive half and brake the
            // negative half.
            if ( positive )
            {
                inputRightDrive += Time.deltaTime * posSens;
            }
            else
            {
                inputRightDrive -= Time.deltaTime * posSens;
            }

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
