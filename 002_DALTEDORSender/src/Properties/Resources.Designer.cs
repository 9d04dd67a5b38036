namespace DALTEDOR.Sender.Properties
{
    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("DALTEDOR.Sender.Properties.Resources", typeof(Resources).Assembly);

        private static global::System.Drawing.Bitmap GetBitmap(string name) => (global::System.Drawing.Bitmap)ResourceManager.GetObject(name);

        internal static global::System.Drawing.Bitmap DALTEDOR_logo1 => GetBitmap(nameof(DALTEDOR_logo1));
        internal static global::System.Drawing.Bitmap Ej_natkontakt => GetBitmap(nameof(Ej_natkontakt));
        internal static global::System.Drawing.Bitmap Natkontakt_ikon => GetBitmap(nameof(Natkontakt_ikon));
        internal static global::System.Drawing.Bitmap Automatisk => GetBitmap(nameof(Automatisk));
        internal static global::System.Drawing.Bitmap Manuell => GetBitmap(nameof(Manuell));
        internal static global::System.Drawing.Bitmap Error => GetBitmap(nameof(Error));
        internal static global::System.Drawing.Bitmap OK => GetBitmap(nameof(OK));
        internal static global::System.Drawing.Bitmap Downloading => GetBitmap(nameof(Downloading));
        internal static global::System.Drawing.Bitmap FilesToDownload => GetBitmap(nameof(FilesToDownload));
    }
}
