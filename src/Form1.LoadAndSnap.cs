/*
 * Measures, draws and samples detected rectangles, persists settings, and runs the form's startup,
 * capture and shutdown steps. Rotated rectangles from detection are turned into an orientation in
 * [0,90] degrees, outlined with an angle arrow, or sampled for mean brightness. Form1_Load
 * restores window and camera settings and loads vision parameters and camera profiles. It then
 * takes resolution and mm-per-pixel scale from the profile matching the camera index, builds the
 * part-type profile list and opens the capture device. snap fills _lastFrame from that device,
 * SnapAndDetect follows it with Detect, and closing the form disposes the image, frame and
 * capture.
 */
using Emgu.CV.Structure;
using Emgu.CV;
using Emgu.CV.CvEnum;
using System.Linq;
using System.Text.Json;
using System.IO.Ports;
using System.Net.Sockets;

namespace Visual_components
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rounds the four vertices to whole pixels, takes each edge's direction against +X, folds
        /// it into [0,90] and returns the smallest. For a box turned 30 degrees the edges give 30
        /// and 120, which fold to 30 and 60, so the result is 30.
        /// </summary>
        private static double EdgeAngleClosestToX_0to90(Emgu.CV.Structure.RotatedRect rr)
        {
            // get corner points
            var pts = rr.GetVertices()
                        .Select(q => new System.Drawing.Point((int)Math.Round(q.X), (int)Math.Round(q.Y)))
                        .ToArray();

            // The sentinel is replaced by the first edge because every folded angle is at most 90.
            double best = 1e9;

            for (int i = 0; i < 4; i++)
            {
                var p = pts[i];
                // The modulo wraps the fourth edge from vertex 3 back to vertex 0.
                var q = pts[(i + 1) % 4]; // next corner (edge)

                // edge direction
                double dx = q.X - p.X;
                double dy = q.Y - p.Y;

                // edge angle vs +X in image coords
                double a = Math.Atan2(dy, dx) * 180.0 / Math.PI;

                // normalize to [0,180)
                a = Math.Abs(a);
                while (a >= 180.0) a -= 180.0;

                // fold to [0,90]
                if (a > 90.0) a = 180.0 - a;

                // keep the edge closest to X direction
                if (a < best) best = a;
            }

            return best; // [0,90]
        }
        /// <summary>
        /// Uses the box's own Angle and adds 90 when Height exceeds Width, so the result follows
        /// the longer side. Angle -30 with size 10x20 becomes 150, then 240, then 60, and 60 is
        /// returned.
        /// </summary>
        private static double LongSideAngleFromRotRect_0to90(Emgu.CV.Structure.RotatedRect rr)
        {
            double ang = rr.Angle; // OpenCV/EmguCV rotation

            // normalize to [0,180)
            ang %= 180.0;
            if (ang < 0) ang += 180.0;

            // swap to long side
            if (rr.Size.Height > rr.Size.Width)
                ang += 90.0;

            // A second normalization is needed because adding 90 can push the value to 180 or
            // beyond.
            ang %= 180.0;
            if (ang < 0) ang += 180.0;

            // fold into [0,90]
            if (ang > 90.0) ang = 180.0 - ang;

            return ang;
        }
        /// <summary>
        /// Near-square boxes, as judged by IsNearSquare with the given fraction, are measured from
        /// their edge closest to X. Any other box is measured along its long side.
        /// </summary>
        private static double MeasuredAngle_0to90(Emgu.CV.Structure.RotatedRect rr, double squareDiffFrac = 0.20)
        {
            if (IsNearSquare(rr, squareDiffFrac))
                return EdgeAngleClosestToX_0to90(rr);

            return LongSideAngleFromRotRect_0to90(rr);
        }
        /// <summary>
        /// Overwrites a profile's detection settings from the form controls. The profile named
        /// exactly "Fiducial" reads the fiducial page and gets fixed area bounds of 0.1 to 4000
        /// mm². Every other profile reads the general controls. Both branches fix CloseMm at 0.6
        /// and OpenMm at 0.2.
        /// </summary>
        private void ApplyUiToProfile(ComponentProfile p)
        {
            if (p.Name == "Fiducial")
            {
                // Fiducial settings come from fiducial page
                p.Invert = chkFiducialInvert.Checked;
                p.Threshold = (int)numFiducialThreshold.Value;
                p.CloseMm = 0.6;
                p.OpenMm = 0.2;

                p.MinAreaMm2 = 0.1;
                p.MaxAreaMm2 = 4000.0;
                p.MinBoxMm = (double)numFiducialMinSize.Value;
                p.MaxBoxMm = (double)numFiducialMaxSize.Value;
                // Returning here stops the general controls from overwriting the fiducial values.
                return;
            }
            p.Invert = chkInvert.Checked;
            p.Threshold = (int)numThreshold.Value;
            p.CloseMm = 0.6;
            p.OpenMm = 0.2;

            p.MinAreaMm2 = (double)numMinArea.Value;
            p.MaxAreaMm2 = (double)numMaxArea.Value;
            p.MinBoxMm = (double)numMinSize.Value;
            p.MaxBoxMm = (double)numMaxSize.Value;

        }
        /// <summary>
        /// Worked example: -100 becomes 260 after the modulo and correction, 80 after subtracting
        /// 180, and stays 80. An input of 135 folds to 45.
        /// </summary>
        private static double NormalizeAngle0to90(double angDeg)
        {
            // Normalize into [0,180) then fold to [0,90].
            angDeg %= 360.0;
            if (angDeg < 0) angDeg += 360.0;
            if (angDeg >= 180.0) angDeg -= 180.0;
            if (angDeg > 90.0) angDeg = 180.0 - angDeg;
            return angDeg;
        }

        /// <summary>
        /// Joins each rounded vertex to the next, wrapping at the end, to give a closed outline.
        /// </summary>
        private static void DrawRotatedRect(Emgu.CV.Mat img, Emgu.CV.Structure.RotatedRect rr, Emgu.CV.Structure.MCvScalar color, int thickness)
        {
            var pts = rr.GetVertices()
                        .Select(p => new Point((int)Math.Round(p.X), (int)Math.Round(p.Y)))
                        .ToArray();
            for (int i = 0; i < 4; i++)
            {
                CvInvoke.Line(img, pts[i], pts[(i + 1) % 4], color, thickness);
            }
        }

        /// <summary>
        /// The angle is in degrees and image y grows downward, so positive angles turn clockwise on
        /// screen. With angle 90 and length 50 the tip lands 50 px below center and is marked with
        /// a radius-4 circle.
        /// </summary>
        private static void DrawAngleArrow(Emgu.CV.Mat img, System.Drawing.Point center, double angleDeg, int lengthPx, Emgu.CV.Structure.MCvScalar color, int thickness)
        {
            double rad = angleDeg * Math.PI / 180.0;
            int x2 = center.X + (int)Math.Round(Math.Cos(rad) * lengthPx);
            int y2 = center.Y + (int)Math.Round(Math.Sin(rad) * lengthPx);

            CvInvoke.Line(img, center, new System.Drawing.Point(x2, y2), color, thickness);
            CvInvoke.Circle(img, new System.Drawing.Point(x2, y2), 4, color, thickness);
        }

        /// <summary>
        /// Writes indented JSON and replaces any existing file; write errors are not caught.
        /// </summary>
        private void SaveParams(VisionParams p, string path)
        {
            var json = JsonSerializer.Serialize(p, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(path, json);
        }

        /// <summary>
        /// A missing file, or any read or parse exception, yields a default VisionParams instead of
        /// an error.
        /// </summary>
        private VisionParams LoadParams(string path)
        {
            if (!File.Exists(path))
                return new VisionParams();

            try
            {
                var json = File.ReadAllText(path);
                return JsonSerializer.Deserialize<VisionParams>(json);
            }
            catch
            {
                return new VisionParams();
            }
        }

        /// <summary>
        /// License check, window restore, camera index, parameter and profile loading, listener
        /// start, scale, part profiles and finally the camera open run in this order on form load.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            CheckLicenseAndTrial();

            // The handle*Change flags suppress control change handlers while values are set
            // programmatically during load.
            handleHideControlsChange = false;
            hide_controls();
            handleHideControlsChange = true;

            // Main window size/position
            this.StartPosition = FormStartPosition.Manual;
            this.Left = Settings1.Default.MainFormLeft;
            this.Top = Settings1.Default.MainFormTop;
            this.Width = Settings1.Default.MainFormWidth;
            this.Height = Settings1.Default.MainFormHeight;
            resize_windows();

            // Camera index
            handleCameraIndexChange = false;
            numericUpDownCameraIndex.Value = Settings1.Default.CameraIndex;
            // The change handler is suppressed here, so the field must be set directly.
            _cameraIndex = Settings1.Default.CameraIndex;
            handleCameraIndexChange = true;

            // Load calibration + vision params ONCE
            myParams = LoadParams("vision_params.json");

            // Load camera profiles ONCE
            string cameraPath = "camera_profiles.json";
            if (File.Exists(cameraPath))
            {
                // This read and parse have no try/catch, so a malformed camera profile file throws
                // during load.
                cameraProfiles = JsonSerializer.Deserialize<List<CameraProfile>>(File.ReadAllText(cameraPath));
            }
            else
            {
                cameraProfiles = new List<CameraProfile>();
            }

            // Default calibration/camera resolution fallback
            var defaultCamera = cameraProfiles.FirstOrDefault(p => p.CameraIndex == _cameraIndex);
            // These resolution and scale defaults apply only when no camera profile matches the
            // current index.
            int target_w = 3840;
            int target_h = 2160;
            double calib = 0.02;

            if (defaultCamera != null)
            {
                target_w = defaultCamera.ResolutionWidth;
                target_h = defaultCamera.ResolutionHeight;
                calib = defaultCamera.CalibrationValue;
            }

            // TCP/RS232 status default
            lblStatusCon.Text = "No listening for TCP/RS232.";
            // The TCP/RS232 listener starts only when the EnableCon setting is on; otherwise the
            // label keeps its default text.
            if (Settings1.Default.EnableCon)
            {
                start_listening();
            }

            // Load mm/pixel scale
            _mmPerPixel = calib > 0 ? calib : Properties.Settings.Default.MmPerPixel;

            // A positive calibration wins over the stored MmPerPixel setting. Because the fallback
            // calib is 0.02, the stored setting is reached only when a matching profile holds zero
            // or less.
            if (_mmPerPixel > 0)
                lblStatus.Text = $"Loaded scale: {_mmPerPixel:F6} mm/px";
            else
                lblStatus.Text = "No calibration yet";

            // Profiles
            _profiles.Add(new ComponentProfile()
            {
                Name = "Polygon object",
                Threshold = (int)numThreshold.Value,
                Invert = false,
                CloseMm = 0.6,
                OpenMm = 0.2,
                MinAreaMm2 = (double)numMinArea.Value,
                MaxAreaMm2 = (double)numMaxArea.Value,
                MinBoxMm = (double)numMinSize.Value,
                MaxBoxMm = (double)numMaxSize.Value
            });

            // These fiducial starting values are replaced by the fiducial page controls whenever
            // ApplyUiToProfile runs on this profile.
            _profiles.Add(new ComponentProfile()
            {
                Name = "Fiducial",
                Threshold = 140,
                Invert = false,
                CloseMm = 0.6,
                OpenMm = 0.2,
                MinAreaMm2 = 0.0,
                MaxAreaMm2 = 9999.0,
                MinBoxMm = 2.0,
                MaxBoxMm = 6.0
            });

            // These two profiles set only Name, so every other field keeps its type default.
            _profiles.Add(new ComponentProfile { Name = "Corner detection" });
            _profiles.Add(new ComponentProfile { Name = "Edge detection" });

            cmbPartType.Items.Clear();
            cmbPartType.Items.AddRange(_profiles.ToArray());
            // Index 0 is "Polygon object", the first profile added.
            cmbPartType.SelectedIndex = 0;

            // Camera open test
            lblStatus.Text = "Opening camera...";

            _cap = new VideoCapture(_cameraIndex, _api);

            if (!_cap.IsOpened)
            {
                lblStatus.Text = "Camera not opened";
                MessageBox.Show("Camera not opened. Try another index or API (MSMF/DShow).");
                // Returning leaves _cap allocated but not opened; snap checks IsOpened before use.
                return;
            }

            _cap.Set(CapProp.FrameWidth, target_w);
            _cap.Set(CapProp.FrameHeight, target_h);

            // The values are read back because the device may not accept the requested size, and
            // the status shows the actual one.
            double w = _cap.Get(CapProp.FrameWidth);
            double h = _cap.Get(CapProp.FrameHeight);

            lblStatus.Text = $"Camera OK: {w} x {h}";
        }


        /// <summary>
        /// Releases the displayed image, the last frame and the capture device before normal
        /// closing continues.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            pictureBox1.Image?.Dispose();
            _lastFrame?.Dispose();
            _cap?.Dispose();
            base.OnFormClosing(e);
        }

        private void btnSnap_Click(object sender, EventArgs e)
        {
            SnapAndDetect();
        }
        /// <summary>
        /// Replaces _lastFrame and reads three frames into the same Mat, so only the last frame
        /// remains. An empty result sets the status and returns without showing anything.
        /// </summary>
        private void snap()
        {
            if (_cap == null || !_cap.IsOpened)
            {
                MessageBox.Show("Camera not opened.");
                return;
            }

            lblStatus.Text = "Snapping...";
            _lastFrame?.Dispose();
            _lastFrame = new Emgu.CV.Mat();

            // Grab a couple frames to flush the camera buffer
            for (int i = 0; i < 3; i++)
                _cap.Read(_lastFrame);

            if (_lastFrame.IsEmpty)
            {
                lblStatus.Text = "Snap failed (empty frame)";
                return;
            }
            ShowMat(_lastFrame);
            lblStatus.Text = "ONLY Snap: OK";
        }
        /// <summary>
        /// Detect runs after snap returns, including when snap failed or the camera was not open.
        /// </summary>
        private void SnapAndDetect()
        {
            snap();
            Detect();
        }

        /// <summary>
        /// Scale is clamped to [0.05,1.0], so 2.0 acts as 1.0. At 0.5 a 20x10 box becomes 10x5 with
        /// the same center and angle.
        /// </summary>
        private static Emgu.CV.Structure.RotatedRect ShrinkRotatedRect(Emgu.CV.Structure.RotatedRect rr, double scale)
        {
            scale = Math.Max(0.05, Math.Min(1.0, scale));
            return new Emgu.CV.Structure.RotatedRect(
                rr.Center,
                new SizeF((float)(rr.Size.Width * scale), (float)(rr.Size.Height * scale)),
                rr.Angle
            );
        }



        /// <summary>
        /// Samples the bounding box of the rotated rect, clipped to the image, and averages only
        /// pixels inside the rect's polygon. For 3-channel input only channel 0 is read; no color
        /// conversion is done.
        /// </summary>
        private double MeanGrayInRotatedRect_NoConvert(Mat img, Emgu.CV.Structure.RotatedRect rr)
        {
            var box = Rectangle.Round(rr.MinAreaRect());
            box = Rectangle.Intersect(box, new Rectangle(0, 0, img.Width, img.Height));
            // When the box lies outside the image the intersection is empty and is caught here. A
            // result of 0.0 therefore means either a too-small region or an all-black one.
            if (box.Width <= 2 || box.Height <= 2) return 0.0;

            using var roiMat = new Mat(img, box);

            // Ensure single-channel
            Mat grayRoi = roiMat;
            Mat? ownedGray = null;
            if (roiMat.NumberOfChannels == 3)
            {
                ownedGray = new Mat();
                CvInvoke.ExtractChannel(roiMat, ownedGray, 0);
                grayRoi = ownedGray;
            }

            using var mask = new Mat(grayRoi.Size, Emgu.CV.CvEnum.DepthType.Cv8U, 1);
            mask.SetTo(new MCvScalar(0));

            // Vertices are shifted by the box origin so the mask polygon lines up with the ROI's
            // own coordinates.
            var local = rr.GetVertices()
                .Select(p => new Point((int)Math.Round(p.X - box.X), (int)Math.Round(p.Y - box.Y)))
                .ToArray();

            using var poly = new Emgu.CV.Util.VectorOfPoint(local);
            CvInvoke.FillConvexPoly(mask, poly, new MCvScalar(255));

            double mean = CvInvoke.Mean(grayRoi, mask).V0;
            ownedGray?.Dispose();
            return mean;
        }

        /// <summary>
        /// Clips a rectangle to a w by h image. For r=(-5,10,20,20), w=10 and h=100 the result is
        /// LTRB (0,10,10,30). With no overlap it returns Rectangle.Empty.
        /// </summary>
        private static Rectangle ClampRect(Rectangle r, int w, int h)
        {
            int x0 = Math.Max(0, r.X);
            int y0 = Math.Max(0, r.Y);
            int x1 = Math.Min(w, r.Right);
            int y1 = Math.Min(h, r.Bottom);

            if (x1 <= x0 || y1 <= y0) return Rectangle.Empty;
            return Rectangle.FromLTRB(x0, y0, x1, y1);
        }

        /// <summary>
        /// Averages every pixel of the clipped rectangle, with no mask. A rectangle fully outside
        /// the image returns 0.0.
        /// </summary>
        private double MeanGrayInRect_NoConvert(Mat img, Rectangle roi)
        {
            roi = ClampRect(roi, img.Width, img.Height);
            if (roi.IsEmpty) return 0.0;

            using var roiMat = new Mat(img, roi);

            Mat grayRoi = roiMat;
            Mat? ownedGray = null;

            // single-channel assumed, but guard anyway
            if (roiMat.NumberOfChannels == 3)
            {
                ownedGray = new Mat();
                CvInvoke.ExtractChannel(roiMat, ownedGray, 0);
                grayRoi = ownedGray;
            }

            double mean = CvInvoke.Mean(grayRoi, null).V0;
            ownedGray?.Dispose();
            return mean;
        }

    }
}
