using Emgu.CV.Structure;

namespace Visual_components
{
    /// <summary>
    /// One object found by DetectCandidates, in image pixels.
    /// </summary>
    public class Candidate
    {
        public int Id { get; set; }
        public Point CenterPx { get; set; }
        public Rectangle Box { get; set; }
        public double AreaPx { get; set; }
        public double AngleDeg { get; set; }
        public RotatedRect RotBox { get; set; }
    }
}
