public enum VehicleType
{
    Car,
    Helicopter
}
