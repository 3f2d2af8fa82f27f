namespace Visual_components
{
    /// <summary>
    /// Detection settings of one part type. Sizes in mm are used once a calibration exists; the
    /// pixel fallbacks are used without one.
    /// </summary>
    public class ComponentProfile
    {
        public string Name { get; set; } = "";
        public int Threshold { get; set; } = 140;
        public bool Invert { get; set; }
        public double CloseMm { get; set; }
        public double OpenMm { get; set; }
        public double MinAreaMm2 { get; set; }
        public double MaxAreaMm2 { get; set; }
        public double MinBoxMm { get; set; }
        public double MaxBoxMm { get; set; }

        public int ClosePxFallback { get; set; } = 5;
        public int OpenPxFallback { get; set; } = 3;
        public double MinAreaPxFallback { get; set; } = 500;
        public double MaxAreaPxFallback { get; set; } = double.MaxValue;

        public override string ToString() => Name;
    }
}
