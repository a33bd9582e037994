using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

using Assets.Source.DataControl.SettingsData;

namespace Assets.Source.InputSystem.Components
{
    /// <summary>
    /// Turns pointer events into a held value ramping over 1/inputSensitivity seconds, a one-shot
    /// click flag and a toggle.
    /// </summary>
    public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        /// <summary>
        /// Validate value from control input output
        /// </summary>
        [HideInInspector] public float inputValue;

        public bool buttonPressed;

        /// <summary>
        /// Verifies if button is be clicked
        /// </summary>
        public bool buttonClicked;

        /// <summary>
        /// Verifies if button is toggled
        /// </summary>
        public bool buttonToggled;

        /// <summary>
        /// Provides componsation to input value to reach the maximum value 
        /// of 1.0f will decrement to reach 0.0f with distinct values in time
        /// </summary>
        [HideInInspector] public float inputSensitivity = 1.5f;

        /// <summary>
        /// Offset applied to the button position while it is pressed
        /// </summary>
        public Vector2 pressedOffset = new Vector2( 0.0f, -3.0f );

        /// <summary>
        /// Provides the current input value of the button
        /// </summary>
        public float InputValue
        {
            get { return inputValue; }
            private set
            {
                inputValue = value;
            }
        }

        // Start is called before the first frame update
        // Sets- inputsensitivity from data sets parameters
        public virtual void Start()
        {
            inputSensitivity = SettingsDataContainer.instance.buttonsSensitivity;
        }

        /// <summary>
        /// Called when button is pressed on the UI Canvas
        /// </summary>
        public virtual void OnPointerDown( PointerEventData eventData )
        {
            buttonPressed = true;
            // The offset is added on down and removed on up, or on disable for a button hidden
            // while held.
            transform.position += ( Vector3 )pressedOffset;
        }

        public void OnPointerUp( PointerEventData eventData )
        {
            buttonPressed = false;
            transform.position -= ( Vector3 )pressedOffset;
        }

        // Update is called once per frame
        public virtual void Update()
        {
            if ( buttonPressed )
            {
                // At sensitivity 1.5, the value takes about 0.67 seconds to go from 0 to 1.
                inputValue += Time.deltaTime * inputSensitivity;
            }
            else
            {
                inputValue -= Time.deltaTime * inputSensitivity;
            }

            inputValue = Mathf.Clamp( inputValue, min: 0.0f, max: 1.0f );
        }

        public void OnPointerClick( PointerEventData eventData )
        {
            buttonClicked = true;

            buttonToggled = !buttonToggled;

            // The click flag stays up for about 0.02 seconds, so a reader polling once per frame
            // may see it for one frame or none.
            StartCoroutine( releaseButton() );
        }

        /// <summary>
        /// Returns a bool to verify action is click performed
        /// </summary>
        public bool getButtonDown()
        {
            return buttonClicked;
        }

        /// <summary>
        /// Returns a bool to verify if button is pressed
        /// </summary>
        public bool getButton()
        {
            return buttonPressed;
        }

        /// <summary>
        /// Returns a bool to verify if button is toggled
        /// </summary>
        public bool getButtonToggle()
        {
            return buttonToggled;
        }

        /// <summary>
        /// Reset on both enable and disable so a hidden button never keeps reporting a press or
        /// stays shifted by it.
        /// </summary>
        public void OnDisable()
        {
            if ( buttonPressed )
            {
                transform.position -= ( Vector3 )pressedOffset;
            }

            buttonPressed = false;
            buttonClicked = false;

            inputValue = 0.0f;
        }

        public void OnEnable()
        {
            buttonPressed = false;
            buttonClicked = false;

            inputValue = 0.0f;
        }

        private IEnumerator releaseButton()
        {
            yield return ( new WaitForSeconds( .02f ) );

            buttonClicked = false;
        }
    }
}
