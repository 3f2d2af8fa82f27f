// Part of a stand-in for Emgu.CV that hands the work on to OpenCvSharp.
// Small value types the app uses, with conversions to their OpenCvSharp counterparts.
using System;
using System.Drawing;

namespace Emgu.CV.Structure
{
    public struct MCvScalar
    {
        public double V0, V1, V2, V3;

        public MCvScalar(double v0, double v1 = 0, double v2 = 0, double v3 = 0)
        {
            V0 = v0; V1 = v1; V2 = v2; V3 = v3;
        }

        internal OpenCvSharp.Scalar ToScalar() => new OpenCvSharp.Scalar(V0, V1, V2, V3);
        internal static MCvScalar From(OpenCvSharp.Scalar s) => new MCvScalar(s.Val0, s.Val1, s.Val2, s.Val3);
    }

    public struct RotatedRect
    {
        public PointF Center;
        public SizeF Size;
        public float Angle;

        public RotatedRect(PointF center, SizeF size, float angle)
        {
            Center = center; Size = size; Angle = angle;
        }

        /// <summary>The four corners, in OpenCV's order.</summary>
        public PointF[] GetVertices()
        {
            var r = new OpenCvSharp.RotatedRect(new OpenCvSharp.Point2f(Center.X, Center.Y),
                new OpenCvSharp.Size2f(Size.Width, Size.Height), Angle);
            return Array.ConvertAll(r.Points(), p => new PointF(p.X, p.Y));
        }

        /// <summary>The upright rectangle that bounds the four corners.</summary>
        public RectangleF MinAreaRect()
        {
            var v = GetVertices();
            float x0 = v[0].X, y0 = v[0].Y, x1 = x0, y1 = y0;
            foreach (var p in v)
            {
                x0 = Math.Min(x0, p.X); y0 = Math.Min(y0, p.Y);
                x1 = Math.Max(x1, p.X); y1 = Math.Max(y1, p.Y);
            }
            return new RectangleF(x0, y0, x1 - x0, y1 - y0);
        }

        internal static RotatedRect From(OpenCvSharp.RotatedRect r) =>
            new RotatedRect(new PointF(r.Center.X, r.Center.Y), new SizeF(r.Size.Width, r.Size.Height), r.Angle);
    }

    public struct LineSegment2D
    {
        public Point P1, P2;

        public LineSegment2D(Point p1, Point p2)
        {
            P1 = p1; P2 = p2;
        }

        public double Length => Math.Sqrt((double)(P2.X - P1.X) * (P2.X - P1.X) + (double)(P2.Y - P1.Y) * (P2.Y - P1.Y));
    }

    public class Moments
    {
        /// <summary>
        /// Emgu's Moments also carries M11, M20, M02 and the higher and central moments; this stub
        /// has just these three.
        /// </summary>
        public double M00, M10, M01;
    }
}
