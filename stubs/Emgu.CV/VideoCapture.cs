// Part of a stand-in for Emgu.CV that hands the work on to OpenCvSharp.
// Camera stand-in: no camera can be had here, so camera N is the image file camera<N>.png in the
// current working folder. The file must exist when the capture is made (else IsOpened is false)
// and is read anew (colour BGR, Cv2.ImRead) at every Read, so the scene can be swapped between
// snaps. Get(FrameWidth/FrameHeight) gives the image's size; Set changes nothing; API is ignored.
using System;
using System.IO;
using Emgu.CV.CvEnum;

namespace Emgu.CV
{
    public class VideoCapture : IDisposable
    {
        public enum API { Msmf = 1400 }

        private readonly int _index;

        public VideoCapture(int camIndex, API captureApi)
        {
            _index = camIndex;
            IsOpened = File.Exists(FilePath);
        }

        private string FilePath => Path.Combine(Directory.GetCurrentDirectory(), "camera" + _index + ".png");

        public bool IsOpened { get; private set; }

        public bool Set(CapProp property, double value)
        {
            return false;
        }

        public double Get(CapProp property)
        {
            if (!IsOpened || !File.Exists(FilePath))
                return 0;
            using var img = OpenCvSharp.Cv2.ImRead(FilePath, OpenCvSharp.ImreadModes.Color);
            if (img.Empty())
                return 0;
            return property == CapProp.FrameWidth ? img.Cols : property == CapProp.FrameHeight ? img.Rows : 0;
        }

        /// <summary>Fills frame with the current image; if it cannot be read, frame is emptied and false returned.</summary>
        public bool Read(Mat frame)
        {
            using var img = IsOpened && File.Exists(FilePath)
                ? OpenCvSharp.Cv2.ImRead(FilePath, OpenCvSharp.ImreadModes.Color)
                : new OpenCvSharp.Mat();
            img.CopyTo(frame.M); // copying an empty image empties frame
            return !img.Empty();
        }

        public void Dispose()
        {
            IsOpened = false;
        }
    }
}
