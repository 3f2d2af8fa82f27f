namespace Visual_components
{
    /// <summary>
    /// All algorithm settings in one place, saved to and loaded from vision_params.json. The
    /// defaults are the values default_UI() puts on the form.
    /// </summary>
    public class VisionParams
    {
        /// <summary>
        /// Min/Max pairs such as Polygon_MinArea and Polygon_MaxArea are stored exactly as given.
        /// Nothing in this class checks that the lower bound stays below the upper one.
        /// </summary>
        public int CAMERA_INDEX { get; set; } = 0;
        public string? OBJECT_TYPE { get; set; } = "Polygon object";

        public bool Polygon_Invert { get; set; } = false;
        public int Polygon_Threshold { get; set; } = 140;
        public double Polygon_MinArea { get; set; } = 20;
        public double Polygon_MaxArea { get; set; } = 90;
        public double Polygon_MinSize { get; set; } = 5;
        public double Polygon_MaxSize { get; set; } = 20;
        public double Polygon_MaxObjectNr { get; set; } = 100;
        public bool Polygon_CompareUpDown { get; set; } = false;
        public bool Polygon_TopBrighter { get; set; } = true;
        public bool Polygon_PolarityCheck { get; set; } = false;
        public bool Polygon_PolarityRotate { get; set; } = true;
        public int Polygon_GrayScaleMin { get; set; } = 100;
        public int Polygon_GrayScaleMax { get; set; } = 200;
        public bool Polygon_ShowAngles { get; set; } = true;

        public bool Fiducial_Invert { get; set; } = false;
        public int Fiducial_Threshold { get; set; } = 140;
        public double Fiducial_ROIX { get; set; } = 20;
        public double Fiducial_ROIY { get; set; } = 20;
        public double Fiducial_MinSize { get; set; } = 1;
        public double Fiducial_MaxSize { get; set; } = 6;
        public bool Fiducial_GrayScale { get; set; } = false;
        public int Fiducial_GrayScaleMin { get; set; } = 100;
        public int Fiducial_GrayScaleMax { get; set; } = 200;

        public double Edge_ROIX { get; set; } = 10;
        public double Edge_ROIY { get; set; } = 10;
        /// <summary>
        /// The two edge thresholds default to 50 and 150, so the lower one is a third of the
        /// higher.
        /// </summary>
        public int Edge_ThresholdLowest { get; set; } = 50;
        public int Edge_ThresholdHighest { get; set; } = 150;
        public int Edge_HoughThreshold { get; set; } = 20;
        public int Edge_MinLineLength { get; set; } = 8;
        public int Edge_MaxGap { get; set; } = 2;
        public bool Edge_Vertical { get; set; } = true;
    }
}
