namespace Assets.Source.DataControl.CarsData.Components
{
    /// <summary>
    /// A car's stats, price and unlock state. Speed is the car's top raw speed (the units of the
    /// road's tilesMoveSpeed), handling its steering and braking its braking; each has a default
    /// and a limit for upgrades. A struct, so a copy is separate; edits must be assigned back to
    /// the slot. Ushort fields cap each value at 65535.
    /// </summary>
    [System.Serializable]
    public struct CarSpecifications
    {
        public ushort speedDefaultVal;
        public ushort speedLimitVal;
        public ushort speed;

        public ushort handlingDefaultVal;
        public ushort handlingLimitVal;
        public ushort handling;

        public ushort brakingDefaultVal;
        public ushort brakingLimitVal;
        public ushort braking;

        public bool isUnlocked;
        public ushort price;
        public bool isBonusCar;
        public ushort discountValue;

        public CarSpecifications(ushort speedDefaultVal, ushort speedLimitVal, ushort speed,
                                 ushort handlingDefaultVal, ushort handlingLimitVal, ushort handling,
                                 ushort brakingDefaultVal, ushort brakingLimitVal, ushort braking,
                                 bool isUnlocked, ushort price, bool isBonusCar, ushort discountValue)
        {
            this.speedDefaultVal = speedDefaultVal;
            this.speedLimitVal = speedLimitVal;
            this.speed = speed;

            this.handlingDefaultVal = handlingDefaultVal;
            this.handlingLimitVal = handlingLimitVal;
            this.handling = handling;

            this.brakingDefaultVal = brakingDefaultVal;
            this.brakingLimitVal = brakingLimitVal;
            this.braking = braking;

            this.isUnlocked = isUnlocked;
            this.price = price;
            this.isBonusCar = isBonusCar;
            this.discountValue = discountValue;
        }
    }
}
