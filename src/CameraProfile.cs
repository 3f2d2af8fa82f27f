namespace Visual_components
{
    /// <summary>
    /// Resolution and mm/px calibration of one camera, kept in camera_profiles.json.
    /// </summary>
    public class CameraProfile
    {
        public int CameraIndex { get; set; }
        public int ResolutionWidth { get; set; }
        public int ResolutionHeight { get; set; }
        public double CalibrationValue { get; set; }
    }
}
