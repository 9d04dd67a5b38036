namespace DALTEDOR.Sender.Properties
{
    /// <summary>
    /// Application settings; Encoding names the encoding of StanForD Classic files.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("ISO-8859-1")]
        public string Encoding => (string)this[nameof(Encoding)];
    }
}
