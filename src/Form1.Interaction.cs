/*
 * Handles the form's mouse-driven modes: two-point calibration, two-point distance measurement and
 * single-point grayscale sampling. It also holds the contour-based candidate detection, frame
 * display, and saving, loading and resetting of the parameter controls. Each button handler sets a
 * mode flag, clears that mode's stored points and calls snap(). Each later click on pictureBox1 is
 * mapped from control to image pixels by PictureBoxToImagePoint and routed to whichever mode flag
 * is set, checked in the order gray sample, calibration, distance. The millimetres-per-pixel
 * factor set by calibration is shared state that DetectCandidates uses to turn millimetre settings
 * into pixel sizes. Parameters go from the controls into a VisionParams kept in myParams and
 * written to JSON, and update_UI copies myParams back into the controls.
 */
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Visual_components.Properties;

namespace Visual_components
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Starts calibration by setting the mode flag and clearing both points before snap() grabs
        /// a frame, so the next two clicks on the image become calibration points. If no frame is
        /// available afterwards, the user is told to snap and the handler returns.
        /// </summary>
        private void btnCalibrate_Click(object sender, EventArgs e)
        {
            _calibMode = true;
            _calibP1 = null;
            _calibP2 = null;
            snap();
            if (_lastFrame == null || _lastFrame.IsEmpty)
            {
                MessageBox.Show("Snap first.");
                return;
            }
            lblStatus.Text = "Calibration: click 2 points on image";
        }

        /// <summary>
        /// Sends a click to at most one mode. Modes are checked in a fixed order and each handled
        /// branch returns, so a click with no mode flag set does nothing.
        /// </summary>
        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            if (_measureGrayMode)
            {
                if (_lastFrame == null) return;

                // The click is converted from control coordinates to pixel coordinates of the last
                // frame before it is stored.
                Point pt = PictureBoxToImagePoint(
                    pictureBox1,
                    e.Location,
                    _lastFrame.Size);

                // The mode flag is cleared first, so a further click is not taken as another
                // sample. The sample point exists only for the single Detect() call below and is
                // cleared right after it.
                _measureGrayPt = pt;
                _measureGrayMode = false;

                Detect();
                _measureGrayPt = null;
                return;
            }




            if (_calibMode)
            {
                if (_lastFrame == null) return;

                // Calibration points are stored in image pixels, so the resulting factor does not
                // depend on how large the picture box is drawn.
                Point pt = PictureBoxToImagePoint(
                    pictureBox1,
                    e.Location,
                    _lastFrame.Size
                );

                // The first click fills P1 and the second fills P2. Detect() runs after each click
                // so the chosen points can be redrawn.
                if (_calibP1 == null)
                    _calibP1 = pt;
                else if (_calibP2 == null)
                    _calibP2 = pt;

                Detect();

                // Runs once both points exist. Example: P1 (100,100) and P2 (400,500) give dx 300,
                // dy 400 and distPx 500; entering 100 mm then yields 0.2 mm/px.
                if (_calibP1 != null && _calibP2 != null)
                {
                    // ---- pixel distance ----
                    double dx = _calibP2.Value.X - _calibP1.Value.X;
                    double dy = _calibP2.Value.Y - _calibP1.Value.Y;
                    double distPx = Math.Sqrt(dx * dx + dy * dy);

                    // ---- ask real distance ----
                    string input = Microsoft.VisualBasic.Interaction.InputBox(
                    "Enter real distance (mm):",
                    "Calibration",
                    "100"
                    );

                    // A cancelled InputBox returns an empty string, which fails TryParse. Zero or
                    // negative distances are also rejected, as are two identical points (distPx
                    // 0). In each of these cases _mmPerPixel keeps its previous value.
                    if (!double.TryParse(input, out double realMm) || realMm <= 0 || distPx <= 0)
                    {
                        lblStatus.Text = "Calibration cancelled/invalid";
                    }

                    else
                    {
                        _mmPerPixel = realMm / distPx;

                        // ---- Per-camera save ----
                        var profile = cameraProfiles.FirstOrDefault(p => p.CameraIndex == _cameraIndex);
                        // The profile matching the current camera index is updated in place. If
                        // none exists, a new one is created with its resolution read from the open
                        // capture device.
                        if (profile != null)
                        {
                            profile.CalibrationValue = _mmPerPixel;
                        }
                        else
                        {
                            profile = new CameraProfile
                            {
                                CameraIndex = _cameraIndex,
                                ResolutionWidth = (int)_cap!.Get(CapProp.FrameWidth),
                                ResolutionHeight = (int)_cap!.Get(CapProp.FrameHeight),
                                CalibrationValue = _mmPerPixel
                            };
                            cameraProfiles.Add(profile);
                        }

                        // The whole profile list is rewritten to camera_profiles.json, relative to
                        // the current working directory. The factor is also stored in application
                        // settings, so after a calibration it is held in both places.
                        string json = System.Text.Json.JsonSerializer.Serialize(cameraProfiles, new System.Text.Json.JsonSerializerOptions { WriteIndented = true });
                        File.WriteAllText("camera_profiles.json", json);

                        lblStatus.Text = $"Calibrated: {_mmPerPixel:F6} mm/px";
                        Settings.Default.MmPerPixel = _mmPerPixel;
                        Settings.Default.Save();
                    }

                    // Calibration mode ends once both points have been used, whether or not the
                    // entered distance was accepted; the two points stay stored.
                    _calibMode = false;
                }
                return;
            }




            // ---- MEASURE DISTANCE MODE ----
            if (_measureMode)
            {
                if (_lastFrame == null) return;

                // Measurement points are converted the same way as calibration points, so
                // distances are in image pixels of _lastFrame.
                Point pt = PictureBoxToImagePoint(
                    pictureBox1,
                    e.Location,
                    _lastFrame.Size
                );

                // Selection takes two steps. The first click stores P1 and prompts for the second
                // point. The second click stores P2, ends the mode and passes both points to
                // MeasureAndDisplay. With both points set, further clicks fall through and do
                // nothing.
                if (_measureP1 == null)
                {
                    _measureP1 = pt;
                    Detect();
                    lblStatus.Text = "Select second point for measurement.";
                    return;
                }

                if (_measureP2 == null)
                {
                    _measureP2 = pt;
                    Detect();
                    _measureMode = false;

                    MeasureAndDisplay();
                    return;
                }
            }

        }

        /// <summary>
        /// Finds bright blobs in a BGR frame (dark ones when Invert is set) and returns one
        /// Candidate per outer contour that passes the area and size limits. Millimetre sizes from
        /// the profile are used only when _mmPerPixel is positive; otherwise the profile's pixel
        /// fallbacks apply.
        /// </summary>
        private List<Candidate> DetectCandidates(Mat bgr, ComponentProfile p)
        {
            // Convert to Grayscale
            using var gray = new Mat();
            CvInvoke.CvtColor(bgr, gray, ColorConversion.Bgr2Gray);

            // Create Mask
            using var mask = new Mat();
            var type = p.Invert ? ThresholdType.BinaryInv : ThresholdType.Binary;
            // Pixels above p.Threshold become 255 and all others 0; BinaryInv reverses this so
            // dark parts become the foreground.
            CvInvoke.Threshold(gray, mask, p.Threshold, 255, type);

            // Morphology (adaptive from mm, using mm/px)
            int closePx = p.ClosePxFallback;
            int openPx = p.OpenPxFallback;

            // Millimetre sizes convert to pixels by dividing by mm/px. Example: CloseMm 0.5 at 0.1
            // mm/px gives 5 px, and OpenMm 0.4 gives 4 px, which is raised to 5 below.
            if (_mmPerPixel > 0)
            {
                if (p.CloseMm > 0) closePx = (int)Math.Round(p.CloseMm / _mmPerPixel);
                if (p.OpenMm > 0) openPx = (int)Math.Round(p.OpenMm / _mmPerPixel);
            }

            // Kernel sides are clamped to at least 1 and made odd, so the centre anchor (-1,-1)
            // falls on a real pixel. They are then capped at 51 for closing and 31 for opening.
            // Both caps are odd, so the sides stay odd.
            closePx = Math.Max(1, closePx);
            openPx = Math.Max(1, openPx);

            if (closePx % 2 == 0) closePx++;
            if (openPx % 2 == 0) openPx++;

            closePx = Math.Min(closePx, 51);
            openPx = Math.Min(openPx, 31);

            // Closing runs before opening: closing fills small holes and gaps inside blobs, then
            // opening removes specks smaller than its kernel. Both steps work in place on the mask
            // with a square all-ones kernel.
            if (closePx > 0)
            {
                using var k = new Mat(new Size(closePx, closePx), DepthType.Cv8U, 1);
                k.SetTo(new MCvScalar(1));
                CvInvoke.MorphologyEx(mask, mask, MorphOp.Close, k, new Point(-1, -1), 1, BorderType.Default, default);
            }

            if (openPx > 0)
            {
                using var k = new Mat(new Size(openPx, openPx), DepthType.Cv8U, 1);
                k.SetTo(new MCvScalar(1));
                CvInvoke.MorphologyEx(mask, mask, MorphOp.Open, k, new Point(-1, -1), 1, BorderType.Default, default);
            }

            // Area Filtering
            double minAreaPx = p.MinAreaPxFallback;
            double maxAreaPx = p.MaxAreaPxFallback;

            // The millimetre area range replaces the pixel fallbacks only when both bounds are
            // positive. Squaring 1/mmPerPixel gives pixels per square millimetre. At 0.1 mm/px
            // that is 100, so 20 to 90 mm² becomes 2000 to 9000 px².
            if (_mmPerPixel > 0 && p.MinAreaMm2 > 0 && p.MaxAreaMm2 > 0)
            {
                var mmPerPx = 1.0 / _mmPerPixel;
                var mm2PerPx2 = mmPerPx * mmPerPx;
                minAreaPx = p.MinAreaMm2 * mm2PerPx2;
                maxAreaPx = p.MaxAreaMm2 * mm2PerPx2;
            }

            using var contours = new VectorOfVectorOfPoint();
            // Only outer contours are retrieved, so holes inside a blob do not become candidates
            // of their own.
            CvInvoke.FindContours(mask, contours, null, RetrType.External, ChainApproxMethod.ChainApproxSimple);

            var list = new List<Candidate>();
            // id counts only accepted contours, so candidate ids run 0..n-1 without gaps, in
            // contour order.
            int id = 0;

            for (int i = 0; i < contours.Size; i++)
            {
                using var c = contours[i];
                double area = CvInvoke.ContourArea(c);
                // Both area bounds are inclusive: a contour whose area equals the minimum or
                // maximum is kept.
                if (area < minAreaPx || area > maxAreaPx) continue;

                var rect = CvInvoke.BoundingRectangle(c);

                // With calibration, both sides of the bounding box must lie within
                // MinBoxMm..MaxBoxMm. Without it, a fixed minimum of 40 pixels per side applies
                // and there is no upper limit.
                if (_mmPerPixel > 0)
                {
                    var wMm = rect.Width * _mmPerPixel;
                    var hMm = rect.Height * _mmPerPixel;
                    if (wMm < p.MinBoxMm || hMm < p.MinBoxMm) continue;
                    if (wMm > p.MaxBoxMm || hMm > p.MaxBoxMm) continue;
                }
                else
                {
                    if (rect.Width < 40 || rect.Height < 40) continue;
                }

                // Compute stuff
                var m = CvInvoke.Moments(c);
                // The centroid is M10/M00 and M01/M00, rounded to whole pixels. Degenerate
                // contours with a near-zero moment area are skipped.
                if (Math.Abs(m.M00) < 1e-6) continue; // Avoid divide by zero
                int cx = (int)Math.Round(m.M10 / m.M00);
                int cy = (int)Math.Round(m.M01 / m.M00);

                // The angle comes from the rotated minimum-area rectangle, while the axis-aligned
                // rectangle is kept separately as Box for size checks and drawing.
                var rot = CvInvoke.MinAreaRect(c);
                double ang = MeasuredAngle_0to90(rot, 0.2);

                list.Add(new Candidate
                {
                    Id = id++,
                    CenterPx = new Point(cx, cy),
                    Box = rect,
                    AreaPx = area,
                    AngleDeg = ang,
                    RotBox = rot
                });
            }

            return list;
        }

        // Helper for angle (Longest Edge)
        private static double AngleFromLongestEdge(VectorOfPoint contour)
        {
            // Returns the direction of the longest edge of a simplified outline, in degrees from 0
            // up to but not including 360. The contour is first approximated with a tolerance of
            // 1% of its closed perimeter, which smooths small jags so that the longest edge is a
            // real side.
            using var approx = new VectorOfPoint();
            double eps = 0.01 * CvInvoke.ArcLength(contour, true);
            CvInvoke.ApproxPolyDP(contour, approx, eps, true);

            // With fewer than two vertices there is no edge, so 0 is returned.
            if (approx.Size < 2) return 0.0;

            double bestLen2 = -1;
            Point p1 = approx[0], p2 = approx[1];

            // The modulo index wraps from the last vertex back to the first, so the closing edge
            // is compared too. On ties the earliest edge wins, because only a strictly longer edge
            // replaces the current best.
            for (int i = 0; i < approx.Size; i++)
            {
                Point a = approx[i];
                Point b = approx[(i + 1) % approx.Size];
                double dx = b.X - a.X, dy = b.Y - a.Y;
                double len2 = dx * dx + dy * dy;
                if (len2 > bestLen2)
                {
                    bestLen2 = len2;
                    p1 = a; p2 = b;
                }
            }

            // Atan2 works in image coordinates, where y grows downward, so angles turn clockwise
            // on screen. Example: an edge from (0,0) to (0,-10) gives -90, which is shifted to
            // 270.
            double ang = Math.Atan2(p2.Y - p1.Y, p2.X - p1.X) * 180.0 / Math.PI;
            if (ang < 0) ang += 360.0;
            return ang;
        }

        /// <summary>
        /// Displays a Mat in pictureBox1. The bitmap gets its own copy of the pixels, so callers
        /// may dispose the Mat right after the call, as chkCrosshair_CheckedChanged does.
        /// </summary>
        private void ShowMat(Mat mat)
        {
            int w = mat.Cols;
            int h = mat.Rows;
            int stride = mat.Step;
            // Copies Step bytes per row, not Cols*3, so row padding in the Mat is kept and each
            // row below is read from its own offset, y * stride.
            byte[] data = new byte[stride * h];
            Marshal.Copy(mat.DataPointer, data, 0, data.Length);

            // The rows are copied into a bitmap that owns its own pixels (a bitmap wrapping the
            // unpinned array is read as 32-bit by libgdiplus). Assumes a 3-channel 8-bit BGR Mat,
            // which Format24bppRgb reads in the same byte order.
            var safe = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            var bits = safe.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            for (int y = 0; y < h; y++)
                Marshal.Copy(data, y * stride, bits.Scan0 + y * bits.Stride, w * 3);
            safe.UnlockBits(bits);

            // The image being replaced is disposed before the new one is assigned, so frequent
            // frame updates do not leave bitmaps undisposed.
            pictureBox1.Image?.Dispose();
            pictureBox1.Image = safe;
        }

        /// <summary>
        /// Draws a plus sign with arms of half-length size centred on pt, with both arms clipped to
        /// the image borders. Example: pt (5,50) with size 10 gives a horizontal arm from x 0 to x
        /// 15.
        /// </summary>
        private void DrawCross(Mat img, Point pt, int size, MCvScalar color, int thickness)
        {
            int minX = Math.Max(pt.X - size, 0);
            int maxX = Math.Min(pt.X + size, img.Width - 1);
            int minY = Math.Max(pt.Y - size, 0);
            int maxY = Math.Min(pt.Y + size, img.Height - 1);

            CvInvoke.Line(img, new Point(minX, pt.Y), new Point(maxX, pt.Y), color, thickness);
            CvInvoke.Line(img, new Point(pt.X, minY), new Point(pt.X, maxY), color, thickness);
        }

        // Helper for mouse clicks
        private static Point PictureBoxToImagePoint(PictureBox pb, Point p, Size imgSize)
        {
            // Reverses a zoom-style fit, in which the image is scaled to fit the box with its
            // aspect ratio kept and is centred with bars on the spare axis. The drawn size and
            // offset of the image are rebuilt, then the click is shifted and scaled back to image
            // pixels.
            float imgAR = (float)imgSize.Width / imgSize.Height;
            float boxAR = (float)pb.ClientSize.Width / pb.ClientSize.Height;

            int dstW, dstH, offX, offY;
            // When the box is wider than the image, the full height is used and the bars sit left
            // and right. Example: a 640x480 image in an 800x480 box gives dstW 640 and offX 80, so
            // a click at (400,240) maps to (320,240).
            if (boxAR > imgAR)
            {
                dstH = pb.ClientSize.Height;
                dstW = (int)(dstH * imgAR);
                offX = (pb.ClientSize.Width - dstW) / 2;
                offY = 0;
            }
            else
            {
                dstW = pb.ClientSize.Width;
                dstH = (int)(dstW / imgAR);
                offX = 0;
                offY = (pb.ClientSize.Height - dstH) / 2;
            }

            int x = (int)((p.X - offX) * (float)imgSize.Width / dstW);
            int y = (int)((p.Y - offY) * (float)imgSize.Height / dstH);

            // Clicks on the bars or beyond the far edge are clamped into the image, so the
            // returned point is always a valid pixel.
            x = Math.Max(0, Math.Min(imgSize.Width - 1, x));
            y = Math.Max(0, Math.Min(imgSize.Height - 1, y));
            return new Point(x, y);
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void chkGrayCompareEnable_CheckedChanged(object sender, EventArgs e)
        {
            // The top/bottom choice is available only while the gray comparison is enabled.
            if (chkGrayCompareEnable.Checked)
            {
                radioTOP.Enabled = true;
                radioBOT.Enabled = true;
            }
            else
            {
                radioTOP.Enabled = false;
                radioBOT.Enabled = false;
            }

        }

        private void numThreshold_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies Invert from the selected profile into its checkbox, then shows at most one
        /// settings panel for the picked type. Every panel is given the same size and position, so
        /// the panels overlap and the visible one fills the area.
        /// </summary>
        private void cmbPartType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPartType.SelectedItem is ComponentProfile prof)
            {
                chkInvert.Checked = prof.Invert;
            }

            // hide all the parameter panels
            groupBox2.Visible = false;   // Object settings (Enhance Position)
            groupBox3.Visible = false;   // Fiducial settings
            groupBox4.Visible = false;   // corner / Edge detection settings

            // The choice is matched by the item's ToString text. Text that matches none of these
            // cases leaves all three panels hidden.
            string? picked = cmbPartType.SelectedItem?.ToString();

            if (picked == "Polygon object")
            {
                groupBox2.Visible = true;
                groupBox2.Size = new Size(494, 321);
                groupBox2.Location = new Point(5, 34);
                return;
            }

            if (picked == "Fiducial")
            {
                groupBox3.Visible = true;
                groupBox3.Size = new Size(494, 321);
                groupBox3.Location = new Point(5, 34);
                return;
            }

            // Corner detection and edge detection share one panel. Only edge detection uses the
            // horizontal/vertical choice, so those radio buttons are disabled for corner
            // detection.
            if (picked == "Corner detection" || picked == "Edge detection")
            {
                if (picked == "Corner detection")
                {
                    radioEdgeHorizontal.Enabled = false;
                    radioEdgeVertical.Enabled = false;
                }
                else
                {
                    radioEdgeHorizontal.Enabled = true;
                    radioEdgeVertical.Enabled = true;
                }
                groupBox4.Visible = true;
                groupBox4.Size = new Size(494, 321);
                groupBox4.Location = new Point(5, 34);
                return;
            }
        }

        /// <summary>
        /// Writes the checkbox state back into the selected profile's Invert, which
        /// DetectCandidates uses to pick the threshold type when given that profile. Setting
        /// chkInvert from cmbPartType_SelectedIndexChanged also fires this handler, which writes
        /// back the same value.
        /// </summary>
        private void chkInvert_CheckedChanged(object sender, EventArgs e)
        {
            if (cmbPartType.SelectedItem is ComponentProfile p)
                p.Invert = chkInvert.Checked;
        }


        private void chkCrosshair_CheckedChanged(object sender, EventArgs e)
        {
            if (_lastFrame == null || _lastFrame.IsEmpty)
                return;

            // The crosshair is drawn on a clone so _lastFrame stays unmarked. Unchecking the box
            // simply shows the plain frame again.
            using var img = _lastFrame.Clone();

            if (chkCrosshair.Checked)
                DrawFullCrosshair(img, new MCvScalar(255, 0, 0), 2);

            ShowMat(img);
        }

        private void btnMeasureDistance_Click(object sender, EventArgs e)
        {
            // Starts a new two-point measurement. Old points are cleared and a fresh frame is
            // grabbed, so both clicks refer to that frame.
            _measureMode = true;
            _measureP1 = null;
            _measureP2 = null;
            snap();
            lblStatus.Text = "Click two points to measure distance.";
        }

        private void chkSideBySideEnable_CheckedChanged(object sender, EventArgs e)
        {
            if(chkSideBySideEnable.Checked) 
            {
                prt_method1.Enabled = true;
                prt_method2.Enabled = true;
            } 
            else
            {
                prt_method1.Enabled= false;
                prt_method2.Enabled= false;
            }
        }

        private void chkGrayRangeEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (chkGrayRangeEnable.Checked)
            {
                numericGrayscaleMin.Enabled = true;
                numericGrayscaleMax.Enabled = true;
            }
            else
            {
                numericGrayscaleMin.Enabled = false;
                numericGrayscaleMax.Enabled = false;
            }
        }

        private void btnMeasureBrightness_Click(object sender, EventArgs e)
        {
            // Arms single-point grayscale sampling: the next click on the image stores the point
            // and runs Detect() once.
            _measureGrayMode = true;
            _measureGrayPt = null;
            snap();
            lblStatus.Text = "Click on the image to measure grayscale value.";
        }

        private void chkFiducialGrayEnable_CheckedChanged(object sender, EventArgs e)
        {
            if(chkFiducialGrayEnable.Checked)
            {
                numFiducialGrayMax.Enabled = true;
                numFiducialGrayMin.Enabled = true;
            }
            else
            {
                numFiducialGrayMax.Enabled = false; 
                numFiducialGrayMin.Enabled = false;
            }
        }

        private void btnSaveParams_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(
    "Are you sure you want to save the parameters?",
    "Confirm Save",
    MessageBoxButtons.YesNo,
    MessageBoxIcon.Question
            );

            // Parameters are saved only after the user confirms with Yes.
            if (result == DialogResult.Yes)
            {
                save_UI_to_Json();
            }
        }

        void save_UI_to_Json()
        {
            // Gathers every parameter control into a new VisionParams, makes it the current
            // myParams and writes it to vision_params.json, so the in-memory copy and the file
            // match after a save. Each radio-button pair is stored as one flag (radioTOP,
            // prt_method2, radioEdgeVertical), and update_UI rebuilds both buttons of the pair
            // from it. OBJECT_TYPE is null when no item is selected.
            VisionParams vision= new VisionParams
            {
                CAMERA_INDEX = (int)numericUpDownCameraIndex.Value,
                OBJECT_TYPE = cmbPartType.SelectedItem?.ToString(),

                Polygon_Invert = chkInvert.Checked,
                Polygon_Threshold = (int)numThreshold.Value,
                Polygon_MinArea   = (double)numMinArea.Value,
                Polygon_MaxArea   = (double)numMaxArea.Value,
                Polygon_MinSize   = (double)numMinSize.Value,
                Polygon_MaxSize = (double)numMaxSize.Value,

                Polygon_MaxObjectNr = (double)numMaxCandidates.Value,
                Polygon_CompareUpDown = chkGrayCompareEnable.Checked,
                Polygon_TopBrighter = radioTOP.Checked,
                Polygon_PolarityCheck = chkSideBySideEnable.Checked,
                Polygon_PolarityRotate = prt_method2.Checked,
                Polygon_GrayScaleMin = (int)numericGrayscaleMin.Value,
                Polygon_GrayScaleMax = (int)numericGrayscaleMax.Value,
                Polygon_ShowAngles = chk_angle.Checked,
 
                Fiducial_Invert = chkFiducialInvert.Checked,
                Fiducial_Threshold   = (int)numFiducialThreshold.Value,
                Fiducial_ROIX        = (double)numFiducialRoiX.Value,
                Fiducial_ROIY        = (double)numFiducialRoiY.Value,
                Fiducial_MinSize     = (double)numFiducialMinSize.Value,
                Fiducial_MaxSize = (double)numFiducialMaxSize.Value,
                Fiducial_GrayScale    = chkFiducialGrayEnable.Checked,
                Fiducial_GrayScaleMin = (int)numFiducialGrayMin.Value,
                Fiducial_GrayScaleMax= (int)numFiducialGrayMax.Value,

                Edge_ROIX = (double)roicornerX.Value,
                Edge_ROIY =   (double)roicornerY.Value,
                Edge_ThresholdLowest =   (int)numCannyLow.Value,
                Edge_ThresholdHighest = (int)numCannyHigh.Value,
                Edge_HoughThreshold = (int)numHoughThresh .Value,
                Edge_MinLineLength=    (int)numHoughMinLen.Value,
                Edge_MaxGap=   (int)numHoughMaxGap.Value,
                Edge_Vertical =    radioEdgeVertical.Checked,

            };
            myParams = vision;
            SaveParams(vision, "vision_params.json");
        }

        private void btnLoadParams_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(
    "Are you sure you want to load the saved parameters?",
    "Confirm load",
    MessageBoxButtons.YesNo,
    MessageBoxIcon.Question
            );

            // Loading applies the in-memory myParams to the controls after confirmation; this
            // handler does not read vision_params.json itself.
            if (result == DialogResult.Yes)
            {
                update_UI();
            }
        }
        void update_UI() 
        {
            // Copies myParams into the controls, the reverse of save_UI_to_Json. A NumericUpDown
            // throws ArgumentOutOfRangeException when given a value outside its Minimum..Maximum,
            // which would stop the copy partway through.
            numericUpDownCameraIndex.Value = myParams.CAMERA_INDEX;
            cmbPartType.Text = myParams.OBJECT_TYPE;

            // Setting a checkbox to a different value fires its CheckedChanged handler, so the
            // enabled state of dependent controls follows the loaded values.
            chkInvert.Checked = myParams.Polygon_Invert;
            numThreshold.Value = myParams.Polygon_Threshold;
            numMinArea.Value = (decimal)myParams.Polygon_MinArea;
            numMaxArea.Value = (decimal)myParams.Polygon_MaxArea;
            numMinSize.Value = (decimal)myParams.Polygon_MinSize;
            numMaxSize.Value = (decimal)myParams.Polygon_MaxSize;
            // The maximum object count is stored as a double and truncated to an int here.
            numMaxCandidates.Value = (int)myParams.Polygon_MaxObjectNr;
            chkGrayCompareEnable.Checked = myParams.Polygon_CompareUpDown;
            if(myParams.Polygon_TopBrighter) 
            {
                radioTOP.Checked= true;
                radioBOT.Checked= false;
            } 
            else
            {
                radioTOP.Checked = false;
                radioBOT.Checked = true;
            }
            chkSideBySideEnable.Checked = myParams.Polygon_PolarityCheck;
            if(myParams.Polygon_PolarityRotate)
            {
                prt_method2.Checked= true;
                prt_method1.Checked= false;
                
            }
            else
            {
                prt_method2.Checked = false;
                prt_method1.Checked = true;
            }
            numericGrayscaleMin.Value = myParams.Polygon_GrayScaleMin;
            numericGrayscaleMax.Value = myParams.Polygon_GrayScaleMax;
            chk_angle.Checked = myParams.Polygon_ShowAngles;

            chkFiducialInvert.Checked = myParams.Fiducial_Invert;
            numFiducialThreshold.Value = myParams.Fiducial_Threshold;
            numFiducialRoiX.Value = (decimal)myParams.Fiducial_ROIX;
            numFiducialRoiY.Value = (decimal)myParams.Fiducial_ROIY;
            numFiducialMinSize.Value = (decimal)myParams.Fiducial_MinSize;
            numFiducialMaxSize.Value = (decimal)myParams.Fiducial_MaxSize;
            chkFiducialGrayEnable.Checked = myParams.Fiducial_GrayScale;
            numFiducialGrayMin.Value = myParams.Fiducial_GrayScaleMin;
            numFiducialGrayMax.Value = myParams.Fiducial_GrayScaleMax;

            roicornerX.Value = (decimal)myParams.Edge_ROIX;
            roicornerY.Value = (decimal)myParams.Edge_ROIY;
            numCannyLow.Value = myParams.Edge_ThresholdLowest;
            numCannyHigh.Value = myParams.Edge_ThresholdHighest;
            numHoughThresh.Value = myParams.Edge_HoughThreshold;
            numHoughMinLen.Value = myParams.Edge_MinLineLength;
            numHoughMaxGap.Value = myParams.Edge_MaxGap;
            if (myParams.Edge_Vertical)
            {
                radioEdgeVertical.Checked= true;
                radioEdgeHorizontal.Checked= false;
            }
            else
            {
                radioEdgeVertical.Checked= false;
                radioEdgeHorizontal.Checked= true;
            }

        }
        void default_UI()
        {
            // Resets the parameter controls to fixed starting values. The camera index is left
            // unchanged, and myParams stays as it was until the next save.
            cmbPartType.Text = "Polygon object";                    

            chkInvert.Checked = false;
            numThreshold.Value = 140;                     // threshold
            numMinArea.Value = 20;                             // MinArea
            numMaxArea.Value = 90;                             // MaxArea
            numMinSize.Value = 5;                           // MinSize
            numMaxSize.Value = 20;                           // MaxSize

            numMaxCandidates.Value = 100;
            chkGrayCompareEnable.Checked = false;
            radioTOP.Checked = true;
            radioBOT.Checked = false;
            chkSideBySideEnable.Checked = false;
            prt_method2.Checked = true;
            prt_method1.Checked = false;
            numericGrayscaleMin.Value = 100;
            numericGrayscaleMax.Value = 200;
            chk_angle.Checked = true;

            chkFiducialInvert.Checked = false;                      // Fiducial invert
            numFiducialThreshold.Value = 140;                      // Threshold
            numFiducialRoiX.Value = 20;                              // ROI Px
            numFiducialRoiY.Value = 20;                              // ROI Py
            numFiducialMinSize.Value = 1;                           // MinSize
            numFiducialMaxSize.Value = 6;                         // MaxSize
            chkFiducialGrayEnable.Checked = false;
            numFiducialGrayMin.Value = 100;
            numFiducialGrayMax.Value = 200;

            roicornerX.Value = 10;
            roicornerY.Value = 10;
            numCannyLow.Value = 50;
            numCannyHigh.Value = 150;
            numHoughThresh.Value = 20;
            numHoughMinLen.Value = 8;
            numHoughMaxGap.Value = 2;
            radioEdgeVertical.Checked = true;
            radioEdgeHorizontal.Checked = false;
        }
    }

}
