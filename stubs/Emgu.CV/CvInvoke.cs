// Part of a stand-in for Emgu.CV that hands the work on to OpenCvSharp.
// Each function converts its arguments and calls the matching OpenCvSharp Cv2 function.
using System;
using System.Drawing;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using Cv2 = OpenCvSharp.Cv2;

namespace Emgu.CV
{
    /// <summary>
    /// Unlike Emgu.CV, whose functions take IInputArray and IOutputArray, these accept only Mat and
    /// VectorOfPoint, so other array types do not compile against this stub.
    /// </summary>
    public static class CvInvoke
    {
        private static OpenCvSharp.Point P(Point p) => new OpenCvSharp.Point(p.X, p.Y);

        public static void Line(Mat img, Point pt1, Point pt2, MCvScalar color, int thickness = 1,
            LineType lineType = LineType.EightConnected, int shift = 0)
        {
            Cv2.Line(img.M, P(pt1), P(pt2), color.ToScalar(), thickness, (OpenCvSharp.LineTypes)lineType, shift);
        }

        public static void Circle(Mat img, Point center, int radius, MCvScalar color, int thickness = 1,
            LineType lineType = LineType.EightConnected, int shift = 0)
        {
            Cv2.Circle(img.M, P(center), radius, color.ToScalar(), thickness, (OpenCvSharp.LineTypes)lineType, shift);
        }

        public static void Rectangle(Mat img, Rectangle rect, MCvScalar color, int thickness = 1,
            LineType lineType = LineType.EightConnected, int shift = 0)
        {
            var r = new OpenCvSharp.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            Cv2.Rectangle(img.M, r, color.ToScalar(), thickness, (OpenCvSharp.LineTypes)lineType, shift);
        }

        public static void PutText(Mat img, string text, Point org, FontFace fontFace, double fontScale, MCvScalar color,
            int thickness = 1, LineType lineType = LineType.EightConnected, bool bottomLeftOrigin = false)
        {
            Cv2.PutText(img.M, text, P(org), (OpenCvSharp.HersheyFonts)fontFace, fontScale, color.ToScalar(),
                thickness, (OpenCvSharp.LineTypes)lineType, bottomLeftOrigin);
        }

        public static void CvtColor(Mat src, Mat dst, ColorConversion code)
        {
            Cv2.CvtColor(src.M, dst.M, (OpenCvSharp.ColorConversionCodes)code);
        }

        public static void GaussianBlur(Mat src, Mat dst, Size ksize, double sigmaX, double sigmaY = 0,
            BorderType borderType = BorderType.Default)
        {
            Cv2.GaussianBlur(src.M, dst.M, new OpenCvSharp.Size(ksize.Width, ksize.Height), sigmaX, sigmaY,
                (OpenCvSharp.BorderTypes)borderType);
        }

        public static void Canny(Mat image, Mat edges, double threshold1, double threshold2, int apertureSize = 3,
            bool l2Gradient = false)
        {
            Cv2.Canny(image.M, edges.M, threshold1, threshold2, apertureSize, l2Gradient);
        }

        public static LineSegment2D[] HoughLinesP(Mat image, double rho, double theta, int threshold,
            double minLineLength = 0, double maxGap = 0)
        {
            var lines = Cv2.HoughLinesP(image.M, rho, theta, threshold, minLineLength, maxGap);
            return Array.ConvertAll(lines, l => new LineSegment2D(new Point(l.P1.X, l.P1.Y), new Point(l.P2.X, l.P2.Y)));
        }

        public static void ExtractChannel(Mat src, Mat dst, int coi)
        {
            Cv2.ExtractChannel(src.M, dst.M, coi);
        }

        public static void FillConvexPoly(Mat img, VectorOfPoint points, MCvScalar color,
            LineType lineType = LineType.EightConnected, int shift = 0)
        {
            Cv2.FillConvexPoly(img.M, points.ToCv(), color.ToScalar(), (OpenCvSharp.LineTypes)lineType, shift);
        }

        public static MCvScalar Mean(Mat src, Mat? mask = null)
        {
            return MCvScalar.From(mask == null ? Cv2.Mean(src.M) : Cv2.Mean(src.M, mask.M));
        }

        public static double Threshold(Mat src, Mat dst, double threshold, double maxValue, ThresholdType thresholdType)
        {
            return Cv2.Threshold(src.M, dst.M, threshold, maxValue, (OpenCvSharp.ThresholdTypes)thresholdType);
        }

        public static void MorphologyEx(Mat src, Mat dst, MorphOp operation, Mat kernel, Point anchor, int iterations,
            BorderType borderType, MCvScalar borderValue)
        {
            Cv2.MorphologyEx(src.M, dst.M, (OpenCvSharp.MorphTypes)operation, kernel.M, P(anchor), iterations,
                (OpenCvSharp.BorderTypes)borderType, borderValue.ToScalar());
        }

        /// <summary>Fills contours with the outlines found; hierarchy, if given, gets 1xN rows of
        /// (next, previous, child, parent).</summary>
        public static void FindContours(Mat image, VectorOfVectorOfPoint contours, Mat? hierarchy, RetrType mode,
            ChainApproxMethod method, Point offset = default)
        {
            Cv2.FindContours(image.M, out OpenCvSharp.Point[][] found, out OpenCvSharp.HierarchyIndex[] h,
                (OpenCvSharp.RetrievalModes)mode, (OpenCvSharp.ContourApproximationModes)method, P(offset));
            contours.Items.Clear();
            foreach (var c in found)
            {
                var v = new VectorOfPoint();
                v.Set(c);
                contours.Items.Add(v);
            }
            if (hierarchy != null)
            {
                hierarchy.M.Create(1, h.Length, OpenCvSharp.MatType.CV_32SC4);
                for (int i = 0; i < h.Length; i++)
                    hierarchy.M.Set(0, i, new OpenCvSharp.Vec4i(h[i].Next, h[i].Previous, h[i].Child, h[i].Parent));
            }
        }

        public static double ContourArea(VectorOfPoint contour, bool oriented = false)
        {
            return Cv2.ContourArea(contour.ToCv(), oriented);
        }

        public static Rectangle BoundingRectangle(VectorOfPoint points)
        {
            var r = Cv2.BoundingRect(points.ToCv());
            return new Rectangle(r.X, r.Y, r.Width, r.Height);
        }

        public static Moments Moments(VectorOfPoint contour)
        {
            var m = Cv2.Moments(contour.ToCv());
            // Only M00, M10 and M01 are copied from the OpenCvSharp result; every other moment is
            // dropped.
            return new Moments { M00 = m.M00, M10 = m.M10, M01 = m.M01 };
        }

        public static RotatedRect MinAreaRect(VectorOfPoint points)
        {
            return RotatedRect.From(Cv2.MinAreaRect(points.ToCv()));
        }

        public static double ArcLength(VectorOfPoint curve, bool isClosed)
        {
            return Cv2.ArcLength(curve.ToCv(), isClosed);
        }

        public static void ApproxPolyDP(VectorOfPoint curve, VectorOfPoint approxCurve, double epsilon, bool closed)
        {
            approxCurve.Set(Cv2.ApproxPolyDP(curve.ToCv(), epsilon, closed));
        }
    }
}
