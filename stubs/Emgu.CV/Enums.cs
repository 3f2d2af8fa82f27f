// Part of a stand-in for Emgu.CV that hands the work on to OpenCvSharp.
// Values are OpenCV's own, so each enum casts straight to its OpenCvSharp counterpart.
namespace Emgu.CV.CvEnum
{
    public enum LineType { EightConnected = 8 }
    public enum CapProp { FrameWidth = 3, FrameHeight = 4 }
    public enum ColorConversion { Bgr2Gray = 6 }
    public enum FontFace { HersheySimplex = 0 }
    public enum DepthType { Cv8U = 0 }
    public enum ThresholdType { Binary = 0, BinaryInv = 1 }
    public enum MorphOp { Open = 2, Close = 3 }
    public enum BorderType { Default = 4 }
    public enum RetrType { External = 0 }
    public enum ChainApproxMethod { ChainApproxSimple = 2 }
}
