/*
 * Turns the on-screen steer, brake, horn and nitro buttons into drive and steer values for the
 * auto-accelerate control scheme. InputMaster calls updateInput once per frame. That call reads
 * the buttons through InputMaster.instance, ramps the steer and drive axes over time, and stores
 * the results in fields inherited from BaseInput. getInput then packs those fields into a Controls
 * value. Each axis is built from two accumulators that persist between frames, so values rise and
 * fall gradually instead of jumping.
 */
using Assets.Source.InputControl.Base;
using UnityEngine;

namespace Assets.Source.InputControl.InputTypes {
    public class InputAutoAcButtons : BaseInput {
        /// <summary>
        /// Right and left halves of the steer axis, kept between frames. The right half stays in
        /// 0..1 and the left half in -1..0.
        /// </summary>
        private float inputRightSteer;
        private float inputLeftSteer;

        private float posSensSteer;
        private float negSensSteer;

        private bool isPositiveSteer;
        private bool isNegativeSteer;

        //drive

        private float inputRightDrive;
        private float inputLeftDrive;

        private float posSensDrive;
        private float negSensDrive;

        private bool isPositiveDrive;
        private bool isNegativeDrive;

        private float nitroMultiplier;

        public override void updateInput() {
            isUsingHorn = InputMaster.instance.hornButton.getButtonDown();

            //steer

            isPositiveSteer = InputMaster.instance.steerRightButton.buttonPressed;
            isNegativeSteer = InputMaster.instance.steerLeftButton.buttonPressed;

            posSensSteer = InputMaster.instance.steerRightButton.inputSensitivity;
            negSensSteer = InputMaster.instance.steerLeftButton.inputSensitivity;

            steerInput = getSteerInput(isPositiveSteer, isNegativeSteer, posSensSteer, negSensSteer);

            //gas

            isNegativeDrive = InputMaster.instance.brakeButton.buttonPressed;
            // Drive counts as positive whenever the brake is up, so with no touch at all drive
            // ramps toward +1.
            isPositiveDrive = !isNegativeDrive;

            posSensDrive = InputMaster.instance.brakeButton.inputSensitivity;
            negSensDrive = InputMaster.instance.brakeButton.inputSensitivity;

            isUsingNitro = InputMaster.instance.nitroButton.buttonPressed;
            nitroMultiplier = InputMaster.instance.nitroButton.NitroMultiplier();

            // While nitro is held the ramp is bypassed and driveInput is set straight to the nitro
            // multiplier. The drive accumulators keep their last values and resume from there when
            // nitro is released.
            if (!isUsingNitro)
                driveInput = getDriveInput(isPositiveDrive, isNegativeDrive, posSensDrive, negSensDrive);
            else
                driveInput = nitroMultiplier;
        }

        public override Controls getInput() {
            return new Controls(driveInput, steerInput, isUsingHorn, isUsingNitro);
        }

        /// <summary>
        /// Each half moves by deltaTime times its sensitivity per frame toward its pressed or
        /// released end. Example: sensitivity 2 at 60 fps moves a half by about 0.033 per frame, so
        /// full right steer takes about 0.5 s. Holding both buttons gives right 1 plus left -1,
        /// which is 0.
        /// </summary>
        private float getSteerInput(bool positive, bool negative, float posSens, float negSens) {
            if (positive)
                inputRightSteer += Time.deltaTime * posSens;
            else
                inputRightSteer -= Time.deltaTime * posSens;

            inputRightSteer = Mathf.Clamp01(inputRightSteer);

            if (negative)
                inputLeftSteer -= Time.deltaTime * negSens;
            else
                inputLeftSteer += Time.deltaTime * negSens;

            // The left half rests at 0 when released and falls toward -1 when pressed, so the sum
            // always stays in -1..1.
            inputLeftSteer = Mathf.Clamp(inputLeftSteer, -1, 0);

            return inputRightSteer + inputLeftSteer;
        }

        /// <summary>
        /// Same two-half ramp as getSteerInput, applied to the drive accumulators, so drive also
        /// ends in -1..1.
        /// </summary>
        private float getDriveInput(bool positive, bool negative, float posSens, float negSens) {
            if (positive)
                inputRightDrive += Time.deltaTime * posSens;
            else
                inputRightDrive -= Time.deltaTime * posSens;

            inputRightDrive = Mathf.Clamp01(inputRightDrive);

            if (negative)
                inputLeftDrive -= Time.deltaTime * negSens;
            else
                inputLeftDrive += Time.deltaTime * negSens;

            inputLeftDrive = Mathf.Clamp(inputLeftDrive, -1, 0);

            return inputRightDrive + inputLeftDrive;
        }
    }
}
