namespace Assets.Source.DataControl.VehiclesData
{
    /// <summary>
    /// The car the garage chose, for PlayerCreator: the prefab names of its body, wheels and paint
    /// (looked up in CarsResourcesContainer's slots) and its stats.
    /// </summary>
    [System.Serializable]
    public class VehicleCreatorModule
    {
        public string bodyResourceName;
        public string wheelResourceName;
        public string paintResourceName;

        public ushort speed;
        public ushort handling;
        public ushort braking;
    }
}
