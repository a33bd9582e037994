using UnityEngine;
using UnityEngine.UI;

using Assets.Source.Game.Race;
using Assets.Source.DataControl.SettingsData;
using Assets.Source.Vehicles.Base;

namespace Assets.Source.InputSystem.Components
{
    public class NitroButton : UIButton
    {
        public Slider nitroSlider;
        public GameObject nitroFlare;

        private BasePlayerCar playerCarReference;

        public float energyValue = 100f;
        public float currentEnergyPoints = 100f;

        public float nitroMultiplier = 3f;

        /// <summary>
        /// Overrides the base Start without calling it, so it has to set the sensitivity itself.
        /// </summary>
        public override void Start()
        {
            inputSensitivity = SettingsDataContainer.instance.buttonsSensitivity;
        }

        public override void Update()
        {
            // The flare and multiplier are fetched lazily because the player car may not exist
            // yet when the button starts; until it does, the button waits.
            if ( RaceMaster.instance.playerCarReference == null )
            {
                return;
            }

            if ( nitroFlare == null )
            {
                if ( RaceMaster.instance.playerCarReference.GetComponent<NitroManager>() )
                {
                    nitroFlare = RaceMaster.instance.playerCarReference.GetComponent<NitroManager>().nitroObject;
                    nitroMultiplier = RaceMaster.instance.playerCarReference.GetComponent<NitroManager>().nitroMultiplier;
                }
            }

            if ( playerCarReference == null )
            {
                playerCarReference = RaceMaster.instance.playerCarReference;
            }

            nitroSlider.value = currentEnergyPoints;

            if ( buttonPressed )
            {
                inputValue += Time.deltaTime * inputSensitivity;
            }
            else
            {
                inputValue -= Time.deltaTime * inputSensitivity;
            }

            inputValue = Mathf.Clamp( inputValue, min: 0.0f, max: 1.0f );

            /// If player still pushing nitro button and has energy points, nitroobject is enabled
            /// and will ve active until he release the button. 
            if ( buttonPressed && currentEnergyPoints > 0.0f )
            {
                nitroFlare.SetActive( true );

                if ( !playerCarReference.IsChangingGear )
                {
                    // Drains 48 points a second, whatever the frame rate: 100 points last about
                    // 2.1 seconds.
                    currentEnergyPoints -= 48f * Time.deltaTime;
                }
            }

            /// Increment nitro count points if the player not using nitro yet
            if ( !buttonPressed && currentEnergyPoints < energyValue )
            {
                currentEnergyPoints += 3f * Time.deltaTime;
            }

            /// Disable nitro object if the player release the button 
            /// or if the energy value of the player is zero.
            if ( !buttonPressed && nitroFlare.activeInHierarchy
                || currentEnergyPoints <= 0.0f )
            {
                nitroFlare.SetActive( false );
            }
        }

        public float NitroMultiplier()
        {
            // While boosting this returns the multiplier, otherwise the ramped 0 to 1 button
            // value.
            if ( buttonPressed && currentEnergyPoints > 0.0f )
            {
                return nitroMultiplier;
            }

            return inputValue;
        }
    }
}
