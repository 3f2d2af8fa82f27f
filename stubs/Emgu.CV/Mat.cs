// Part of a stand-in for Emgu.CV that hands the work on to OpenCvSharp.
// Mat wraps an OpenCvSharp.Mat; only the members the app calls are here.
using System;
using System.Drawing;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;

namespace Emgu.CV
{
    public class Mat : IDisposable
    {
        internal OpenCvSharp.Mat M;

        public Mat()
        {
            M = new OpenCvSharp.Mat();
        }

        internal Mat(OpenCvSharp.Mat m)
        {
            M = m;
        }

        /// <summary>A view of the parent's pixels inside roi; writes go to the parent.</summary>
        public Mat(Mat parent, Rectangle roi)
        {
            M = new OpenCvSharp.Mat(parent.M, new OpenCvSharp.Rect(roi.X, roi.Y, roi.Width, roi.Height));
        }

        public Mat(Size size, DepthType type, int channels)
        {
            M = new OpenCvSharp.Mat(size.Height, size.Width, OpenCvSharp.MatType.MakeType((int)type, channels));
        }

        public bool IsEmpty => M.Empty();
        public int Width => M.Cols;
        public int Height => M.Rows;
        public int Cols => M.Cols;
        public int Rows => M.Rows;
        public Size Size => new Size(M.Cols, M.Rows);
        public int Step => (int)M.Step();
        public IntPtr DataPointer => M.Data;
        public int NumberOfChannels => M.Channels();

        public Mat Clone()
        {
            return new Mat(M.Clone());
        }

        public void SetTo(MCvScalar value)
        {
            M.SetTo(value.ToScalar());
        }

        public void Dispose()
        {
            M.Dispose();
        }
    }
}
