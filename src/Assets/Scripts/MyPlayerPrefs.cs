public static class MyPlayerPrefs
{
    public const string AdFree = "AdFree";
    public const string Quality = "Quality";
    public const string Shadow = "Shadow";
    public const string Resolution = "Resolution";
    public const string Sensitivity = "Sensitivity";
    public const string FPS = "FPS";
    public const string SMK = "SMK";
    public const string SessionCount = "SessionCount";
    public const string FirstStunt = "FirstStunt";
    public const string GarageCar = "GarageCar";
    public const string Money = "Money";
    public const string GunLocked = "GunLocked";
    public const string GunAmmo = "GunAmmo";
    public const string GunLoaded = "GunLoaded";
    public const string Property = "Property";
}
