/// <summary>
/// Which wheels CarControllerTest drives.
/// </summary>
public enum CarDriveType
{
    FourWheelDrive,
    FrontWheelDrive,
    BackWheelDrive
}
