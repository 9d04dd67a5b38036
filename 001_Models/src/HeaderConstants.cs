/// <summary>
/// Header key names kept as constants so callers share one spelling.
/// </summary>
public static class HeaderConstants
{
    public const string DeviceId = "DeviceId";
    public const string MachineName = "MachineName";
    public const string DaltedorId = "DaltedorId";
}
