using Assets.Source.InputControl.Base;

namespace Assets.Source.InputControl.Components
{
    public class ButtonsAutoAcControls : BaseControlsContainer
    {
        public void Awake()
        {
            // Gets an instance of this component
            initializeCustomMono();
        }
    }
}
