// Part of a stand-in for Emgu.CV that hands the work on to OpenCvSharp.
// Point lists as the app uses them; the data lives in managed arrays, so Dispose frees nothing.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Emgu.CV.Util
{
    public class VectorOfPoint : IDisposable
    {
        internal Point[] Points;

        public VectorOfPoint()
        {
            Points = new Point[0];
        }

        public VectorOfPoint(Point[] values)
        {
            Points = (Point[])values.Clone();
        }

        public int Size => Points.Length;
        public Point this[int index] => Points[index];

        internal OpenCvSharp.Point[] ToCv() => Array.ConvertAll(Points, p => new OpenCvSharp.Point(p.X, p.Y));
        internal void Set(OpenCvSharp.Point[] pts) => Points = Array.ConvertAll(pts, p => new Point(p.X, p.Y));

        public void Dispose()
        {
        }
    }

    public class VectorOfVectorOfPoint : IDisposable
    {
        internal List<VectorOfPoint> Items = new List<VectorOfPoint>();

        public int Size => Items.Count;
        public VectorOfPoint this[int index] => Items[index];

        public void Dispose()
        {
        }
    }
}
