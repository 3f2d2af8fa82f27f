namespace Visual_components
{
    /// <summary>
    /// The licence or trial record, stored as JSON in the hidden file and in the registry.
    /// </summary>
    public class LicenseFile
    {
        public string HardwareId { get; set; } = "";
        public string LicenseKey { get; set; } = "";
        public DateTime FirstRun { get; set; }
        public bool Licensed { get; set; }
    }
}
