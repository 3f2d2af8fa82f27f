/*
 * Runs one inspection pass on the last snapped frame and shows an annotated copy of it. The pass
 * takes exactly one path, checked in this order: calibration overlay, grayscale probe at a point,
 * two-point distance measurement, then a pipeline chosen by the selected profile's name (corner,
 * edge, fiducial, or a general candidate filter). The profile paths turn a pixel position into
 * millimetres relative to the image centre using _mmPerPixel, with Y flipped so that up is
 * positive. They report through the status, X, Y, angle and OK/NOK labels and the resultX,
 * resultY, resultD and resultF strings. Every path ends by passing the overlay Mat to ShowMat
 * before the using block disposes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Net.Sockets;
using Emgu.CV;                    // Mat
using Emgu.CV.CvEnum;             // FontFace, LineType, BorderType, AlgorithmHint, ColorConversion
using Emgu.CV.Structure;          // MCvScalar, LineSegment2D
using System.Management;



namespace Visual_components
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// When true, Detect only draws the two calibration clicks and returns before any
        /// measurement or detection runs.
        /// </summary>
        private bool _calibMode = false;
        /// <summary>
        /// Calibration clicks in full-frame pixel coordinates. Each one is drawn as soon as it has
        /// a value, and the connecting line appears only once both exist.
        /// </summary>
        private Point? _calibP1 = null;
        private Point? _calibP2 = null;

        /// <summary>
        /// When true, and no gray probe point is set, Detect draws the two measurement clicks and
        /// reports their distance and angle instead of running a profile pipeline.
        /// </summary>
        private bool _measureMode = false;
        /// <summary>
        /// Measurement clicks in full-frame pixel coordinates. The distance and angle are computed
        /// only when both are set.
        /// </summary>
        private Point? _measureP1 = null;
        private Point? _measureP2 = null;

        /// <summary>
        /// All drawing goes onto vis, a clone of _lastFrame, so the frozen frame stays unmarked.
        /// Every analysis reads from _lastFrame itself, which keeps overlay pixels out of gray
        /// means and edge detection. Each branch returns after ShowMat, so only one mode runs per
        /// call.
        /// </summary>
        private void Detect()
        {
            // Every path below reads _lastFrame, so nothing can run until a frame has been
            // snapped.
            if (_lastFrame == null || _lastFrame.IsEmpty)
            {
                MessageBox.Show("Snap first.");
                return;
            }

            // ---------- Visualization (single Mat, single copy) ----------
            using (var vis = _lastFrame.Clone())
            {
                // MCvScalar colours are in OpenCV BGR order, so (255,0,0) draws the crosshair in
                // blue with a thickness of 2.
                if (chkCrosshair.Checked)
                {
                    DrawFullCrosshair(vis, new MCvScalar(255, 0, 0), 2);
                }

                // ---------- Calibration mode ----------
                if (_calibMode)
                {
                    // (0,255,255) in BGR is yellow. The crosses are 30 px in size and 4 px thick.
                    if (_calibP1.HasValue)
                        DrawCross(vis, _calibP1.Value, 30, new MCvScalar(0, 255, 255), 4);

                    if (_calibP2.HasValue)
                        DrawCross(vis, _calibP2.Value, 30, new MCvScalar(0, 255, 255), 4);

                    if (_calibP1.HasValue && _calibP2.HasValue)
                        CvInvoke.Line(vis, _calibP1.Value, _calibP2.Value, new MCvScalar(0, 255, 255), 2);

                    // This path returns without touching resultX, resultY, resultD or resultF, so
                    // those keep their values from the previous inspection.
                    lblStatus.Text = "Calibration: click 2 points";
                    lblAngle.Text = "Angle: -";
                    ShowMat(vis);
                    return;
                }
                if (chkCrosshair.Checked)
                {
                    DrawFullCrosshair(vis, new MCvScalar(255, 0, 0), 2);
                }
                // The grayscale probe takes priority over measurement mode and every profile
                // whenever _measureGrayPt has a value.
                if (_measureGrayPt.HasValue)
                {
                    // The probe square is 3 mm on a side. For example, 3.0 / 0.05 mm per px gives
                    // 60 px. Math.Max keeps at least 1 px even at coarse scales.
                    double roiMm = 3.0;

                    int size;
                    if (_mmPerPixel > 0)
                        size = Math.Max(1, (int)Math.Round(roiMm / _mmPerPixel));
                    else
                        size = 10; // fallback if not calibrated

                    // The square is centred on the point with integer division. For size 60 and
                    // point (100,80), the rectangle is (70,50,60,60). An odd size of 61 gives half
                    // = 30, so the square runs from X-30 to X+30.
                    int half = size / 2;

                    var roi = new Rectangle(
                        _measureGrayPt.Value.X - half,
                        _measureGrayPt.Value.Y - half,
                        size,
                        size
                    );

                    // keep ROI inside image bounds
                    roi = ClampRect(roi, _lastFrame.Width, _lastFrame.Height);

                    // draw ROI box on vis
                    CvInvoke.Rectangle(vis, roi, new MCvScalar(0, 255, 255), 2);

                    // The clamp above is needed because a submat rectangle must lie inside the
                    // frame. The ROI is converted with Bgr2Gray, so _lastFrame is expected to be
                    // 3-channel BGR.
                    using (var roiMat = new Mat(_lastFrame, roi))   // submat view
                    using (var gray = new Mat())
                    {
                        // Mean() returns MCvScalar per channel; grayscale is channel 0
                        CvInvoke.CvtColor(roiMat, gray, ColorConversion.Bgr2Gray);
                        // The mean is taken over the whole clamped square and shown with one
                        // decimal.
                        double meanVal = CvInvoke.Mean(gray).V0;
                        lblStatus.Text = $"Grayscale at ROI: {meanVal:0.0}";
                    }

                    ShowMat(vis);
                    return;
                }


                if (chkCrosshair.Checked)
                {
                    DrawFullCrosshair(vis, new MCvScalar(255, 0, 0), 2);
                }
                // This path sets only the status and angle labels and never writes the result
                // strings.
                if (_measureMode)
                {
                    if (_measureP1.HasValue)
                        DrawCross(vis, _measureP1.Value, 30, new MCvScalar(0, 255, 0), 4);

                    if (_measureP2.HasValue)
                        DrawCross(vis, _measureP2.Value, 30, new MCvScalar(0, 255, 0), 4);

                    if (_measureP1.HasValue && _measureP2.HasValue)
                    {
                        CvInvoke.Line(vis, _measureP1.Value, _measureP2.Value, new MCvScalar(255, 0, 0), 2);

                        var p1 = _measureP1.Value;
                        var p2 = _measureP2.Value;

                        // For example, P1 (100,200) and P2 (130,160) give dx = 30 and dy = -40 in
                        // image coordinates, where Y points down.
                        double dxPx = p2.X - p1.X;
                        double dyPx = p2.Y - p1.Y;

                        // With the example above, lenPx = 50. At 0.02 mm/px this becomes ΔX
                        // +0.600, ΔY +0.800 and Len 1.000 mm, and the angle is atan2(40,30) ≈
                        // 53.1°.
                        double lenPx = Math.Sqrt(dxPx * dxPx + dyPx * dyPx);

                        // Without calibration, the mm values stay at zero and display as 0.000,
                        // while the angle is still computed from pixels.
                        double dxMm = 0.0;
                        double dyMm = 0.0;
                        double lenMm = 0.0;

                        // Only do mm conversion if calibrated
                        if (_mmPerPixel > 0)
                        {
                            dxMm = dxPx * _mmPerPixel;
                            dyMm = -dyPx * _mmPerPixel; // flip Y so it matches the math coordinate style
                            lenMm = lenPx * _mmPerPixel;
                        }

                        // Angle with Y pointing up
                        double angleDeg = Math.Atan2(-dyPx, dxPx) * 180.0 / Math.PI;

                        // Update UI
                        lblStatus.Text =
                            $"ΔX: {dxMm:+0.000;-0.000;0.000} mm, ΔY: {dyMm:+0.000;-0.000;0.000} mm, " +
                            $"Len: {lenMm:0.000} mm, Angle: {angleDeg:0.0}°";
                    }
                    else
                    {
                        // Shown while one or both clicks are still missing. The crosses for any
                        // points already set are still drawn.
                        lblStatus.Text = "Measurement: click 2 points";
                    }

                    // The measurement angle appears in the status text, so the separate angle
                    // label is cleared.
                    lblAngle.Text = "Angle: -";
                    ShowMat(vis);
                    return;
                }

                if (_lastFrame == null || _lastFrame.IsEmpty)
                {
                    MessageBox.Show("Snap first.");
                    return;
                }

                // The result is null when nothing is selected or the selected item is not a
                // ComponentProfile. Either case stops here with a message.
                var profile = cmbPartType.SelectedItem as ComponentProfile;
                if (profile == null)
                {
                    MessageBox.Show("Select component type.");
                    return;
                }

                // Called before DetectCandidates, which receives the same profile object.
                // Candidates are computed for every profile, although only the fiducial path and
                // the general path below use them.
                ApplyUiToProfile(profile);

                // Run pipeline on _lastFrame (frozen image)
                var candidates = DetectCandidates(_lastFrame, profile);

                if (chkCrosshair.Checked)
                {
                    DrawFullCrosshair(vis, new MCvScalar(255, 0, 0), 2);
                }

                // Profiles are told apart by an exact, case-sensitive match on Name.
                if (profile.Name == "Corner detection")
                {
                    // NumericUpDown values are decimals, and the casts truncate them toward zero.
                    // Both boxes below share these Canny and Hough settings.
                    int low = (int)numCannyLow.Value;
                    int high = (int)numCannyHigh.Value;
                    int hthr = (int)numHoughThresh.Value;
                    int minLen = (int)numHoughMinLen.Value;
                    int maxGap = (int)numHoughMaxGap.Value;
                    // The horizontal/vertical choice does not apply to corner detection, so those
                    // radios are disabled here and re-enabled by the edge path.
                    radioEdgeHorizontal.Enabled = false;
                    radioEdgeVertical.Enabled = false;
                    // ROI in full image coords
                    var roi = CenterRoiPx((double)roicornerX.Value, (double)roicornerY.Value);
                    CvInvoke.Rectangle(vis, roi, new MCvScalar(128, 128, 128), 2);

                    // Define 2 boxes inside ROI: upper half and right half
                    var HBox = new Rectangle(roi.X, roi.Y, roi.Width, roi.Height / 2);
                    // For an ROI of (100,50,200,120), HBox is (100,50,200,60) and VBox is
                    // (200,50,100,120). They overlap in the ROI's upper-right quarter.
                    var VBox = new Rectangle(roi.X + roi.Width / 2, roi.Y, roi.Width / 2, roi.Height);

                    CvInvoke.Rectangle(vis, HBox, new MCvScalar(0, 255, 255), 2);
                    CvInvoke.Rectangle(vis, VBox, new MCvScalar(0, 255, 255), 2);

                    (Point, Point)? H_edge = null;
                    (Point, Point)? V_edge = null;

                    // The submats are cut from the ROI without clamping, so CenterRoiPx has to
                    // return a rectangle inside the frame.
                    using (var cornerH = new Mat(_lastFrame, HBox))
                    using (var cornerGray = new Mat())
                    {
                        CvInvoke.CvtColor(cornerH, cornerGray, ColorConversion.Bgr2Gray);
                        // A 3x3 blur runs in place before Canny to reduce noise edges. Canny uses
                        // aperture 3 with the L1 gradient, and Hough uses 1 px and 1° resolution.
                        CvInvoke.GaussianBlur(cornerGray, cornerGray, new Size(3, 3), 0);

                        using (var edges = new Mat())
                        {
                            CvInvoke.Canny(cornerGray, edges, low, high, 3, false);

                            var lines = CvInvoke.HoughLinesP(
                                edges,
                                1.0,
                                Math.PI / 180.0,
                                hthr, minLen, maxGap);
                            // Among segments with |cos| < 0.3, keep the one with the smallest horizontal extent
                            LineSegment2D? HBoxBest = null;
                            // |cos| < 0.3 keeps segments within about 17.5° of vertical, so the
                            // upper box yields a near-vertical edge. For example, dx = 5 and dy =
                            // 40 gives |cos| ≈ 0.12, so that segment is accepted.
                            foreach (var l in lines)
                            {
                                double dx = l.P2.X - l.P1.X;
                                double dy = l.P2.Y - l.P1.Y;
                                double absCos = Math.Abs(Math.Cos(Math.Atan2(dy, dx)));
                                if (absCos < 0.3)
                                {
                                    // The smallest |dx| picks the most upright qualifying segment.
                                    // On a tie, the earlier segment is kept because the comparison
                                    // is strict.
                                    if (HBoxBest == null || Math.Abs(dx) < Math.Abs(HBoxBest.Value.P2.X - HBoxBest.Value.P1.X))
                                    {
                                        HBoxBest = l;
                                    }
                                }
                            }

                            if (HBoxBest != null)
                            {
                                var pstart = HBoxBest.Value.P1;
                                // Hough returns coordinates local to the submat, so the box origin
                                // is added to map them back to full-frame pixels.
                                var p1_global = new Point(pstart.X + HBox.X, pstart.Y + HBox.Y);

                                var pend = HBoxBest.Value.P2;
                                var p2_global = new Point(pend.X + HBox.X, pend.Y + HBox.Y);

                                // Draw the measured edge in green
                                CvInvoke.Line(vis, p1_global, p2_global, new MCvScalar(0, 255, 0), 2);

                                // Store the edge
                                H_edge = (p1_global, p2_global);
                            }
                        }
                    }

                    // This mirrors the upper-box search on the right half, but looks for a
                    // near-horizontal edge instead.
                    using (var cornerV = new Mat(_lastFrame, VBox))
                    using (var cornerGray = new Mat())
                    {
                        CvInvoke.CvtColor(cornerV, cornerGray, ColorConversion.Bgr2Gray);
                        CvInvoke.GaussianBlur(cornerGray, cornerGray, new Size(3, 3), 0);

                        using (var edges = new Mat())
                        {
                            CvInvoke.Canny(cornerGray, edges, low, high, 3, false);

                            var lines = CvInvoke.HoughLinesP(
                                edges,
                                1.0,
                                Math.PI / 180.0,
                                hthr, minLen, maxGap);
                            // Among segments with |sin| < 0.3, keep the one with the smallest vertical extent
                            LineSegment2D? VBoxBest = null;
                            foreach (var l in lines)
                            {
                                double dx = l.P2.X - l.P1.X;
                                double dy = l.P2.Y - l.P1.Y;
                                // |sin| < 0.3 accepts segments within about 17.5° of horizontal.
                                // The smallest |dy| picks the flattest one, and ties keep the
                                // earlier segment.
                                double absSin = Math.Abs(Math.Sin(Math.Atan2(dy, dx)));
                                if (absSin < 0.3)
                                {
                                    if (VBoxBest == null || Math.Abs(dy) < Math.Abs(VBoxBest.Value.P2.Y - VBoxBest.Value.P1.Y))
                                    {
                                        VBoxBest = l;
                                    }
                                }
                            }

                            if (VBoxBest != null)
                            {
                                var pstart = VBoxBest.Value.P1;
                                // This is the same local-to-full-frame offset, using the right
                                // box's origin.
                                var p1_global = new Point(pstart.X + VBox.X, pstart.Y + VBox.Y);

                                var pend = VBoxBest.Value.P2;
                                var p2_global = new Point(pend.X + VBox.X, pend.Y + VBox.Y);

                                // Draw the measured edge in green
                                CvInvoke.Line(vis, p1_global, p2_global, new MCvScalar(0, 255, 0), 2);

                                // Store the edge
                                V_edge = (p1_global, p2_global);
                            }
                        }
                    }

                    // Then intersect both edges
                    if (H_edge != null && V_edge != null)
                    {

                        // The two segments are passed in full-frame coordinates. Only a returned
                        // value is drawn and converted. Otherwise, only the status text changes.
                        var interPoint = GetIntersection(H_edge.Value.Item1, H_edge.Value.Item2, V_edge.Value.Item1, V_edge.Value.Item2);
                        if (interPoint.HasValue)
                        {
                            // Draw the intersection point
                            CvInvoke.Circle(vis,
                                Point.Round(interPoint.Value),
                                8,                      // radius
                                new MCvScalar(0, 255, 255), // yellow color (BGR)
                                2,                      // thickness
                                LineType.EightConnected);
                            // For example, in a 640x480 frame the point (400,180) at 0.05 mm/px
                            // gives X = (400-320)·0.05 = +4.000 and Y = -(180-240)·0.05 = +3.000.
                            if (_mmPerPixel > 0)
                            {
                                double px = interPoint.Value.X;   // PointF from GetIntersection (image coords, top-left origin)
                                double py = interPoint.Value.Y;

                                double centerX = _lastFrame.Width / 2.0;   // image center (since origin is center)
                                double centerY = _lastFrame.Height / 2.0;

                                double xMm = (px - centerX) * _mmPerPixel;
                                double yMm = -(py - centerY) * _mmPerPixel; // flip Y so it matches X/Y grid convention

                                lblPickXmm.Text = $"X: {xMm:+0.000;-0.000;0.000} mm";
                                lblPickYmm.Text = $"Y: {yMm:+0.000;-0.000;0.000} mm";
                                resultX = $"X:{xMm:+0.000;-0.000;0.000}";
                                resultY = $"Y:{yMm:+0.000;-0.000;0.000}";
                            }
                            else
                            {
                                // Fallback: not calibrated (still shows pixel coordinates)
                                lblPickXmm.Text = $"X: {interPoint.Value.X}";
                                lblPickYmm.Text = $"Y: {interPoint.Value.Y}";
                                // Without calibration, the labels show the raw pixel position, but
                                // the result strings report an error instead of a value.
                                resultX = "X:error";
                                resultY = "Y:error";
                            }



                            lblStatus.Text = "Corner found";
                            lblOkNok.Text = "OK";
                            // A found corner is the only OK outcome of this branch.
                            resultF = "OK";

                            // Corner mode reports a position only, so the angle result is a
                            // placeholder.
                            resultD = "Angle:-";
                            lblOkNok.ForeColor = Color.LimeGreen;

                        }
                        else
                        {
                            lblStatus.Text = "No intersection";
                        }

                    }
                    else
                    {
                        // Reached when either box produced no qualifying segment, which is enough
                        // to fail the whole corner.
                        lblStatus.Text = "Edge(s) not found";
                        lblPickXmm.Text = "X: -";
                        lblPickYmm.Text = "Y: -";
                        lblOkNok.Text = "NOK";
                        lblOkNok.ForeColor = Color.Red;
                        resultX = "X:-";
                        resultY = "Y:-";
                        resultD = "Angle:-";
                        resultF = "NOK";
                    }
                    // ShowMat is called here and the branch returns, so execution never reaches
                    // the edge or fiducial paths.
                    ShowMat(vis);

                    return;
                }

                if (chkCrosshair.Checked)
                {
                    DrawFullCrosshair(vis, new MCvScalar(255, 0, 0), 2);
                }

                // Unlike corner mode, this path searches the whole ROI once and uses the radio
                // buttons to choose the orientation.
                if (profile.Name == "Edge detection")
                {
                    int low = (int)numCannyLow.Value;
                    int high = (int)numCannyHigh.Value;
                    int hthr = (int)numHoughThresh.Value;
                    int minLen = (int)numHoughMinLen.Value;
                    int maxGap = (int)numHoughMaxGap.Value;
                    // Enabled so the operator can pick which orientation the search below accepts.
                    radioEdgeHorizontal.Enabled = true;
                    radioEdgeVertical.Enabled = true;
                    // ROI in full image coords
                    var roi = CenterRoiPx((double)roicornerX.Value, (double)roicornerY.Value);
                    CvInvoke.Rectangle(vis, roi, new MCvScalar(0, 255, 255), 2);
                    // The ROI is not clamped before the submat is cut, so CenterRoiPx has to
                    // return a rectangle inside the frame.
                    using (var cornerH = new Mat(_lastFrame, roi))
                    using (var cornerGray = new Mat())
                    {
                        CvInvoke.CvtColor(cornerH, cornerGray, ColorConversion.Bgr2Gray);
                        CvInvoke.GaussianBlur(cornerGray, cornerGray, new Size(3, 3), 0);

                        using (var edges = new Mat())
                        {
                            CvInvoke.Canny(cornerGray, edges, low, high, 3, false);

                            var lines = CvInvoke.HoughLinesP(
                                edges,
                                1.0,
                                Math.PI / 180.0,
                                hthr, minLen, maxGap);
                            // Pick the longest vertical or horizontal line accordingly

                            LineSegment2D? best = null;
                            // Starting at double.MinValue guarantees that the first qualifying
                            // segment is taken.
                            var bestLen = double.MinValue;
                            // The radio is read once, so every segment is judged against the same
                            // orientation.
                            bool checkv = radioEdgeVertical.Checked;
                            foreach (var l in lines)
                            {

                                double dx = l.P2.X - l.P1.X;
                                double dy = l.P2.Y - l.P1.Y;
                                // The angle is folded into 0..90°. For example, dx = -10 and dy =
                                // 40 gives |atan2| ≈ 104.0°, which becomes 76.0° and counts as
                                // vertical.
                                double angle = Math.Abs(Math.Atan2(dy, dx) * 180.0 / Math.PI);
                                if (angle > 90) angle = 180 - angle;

                                // --- Vertical mode: want lines closer to 90° ---
                                bool isVertical = angle > 45.0;

                                // --- Horizontal mode: want lines closer to 0° ---
                                bool isHorizontal = angle <= 45.0;
                                // Exactly 45° counts as horizontal, because the vertical test uses
                                // a strict greater-than.
                                if ((checkv && isVertical) || (!checkv && isHorizontal))
                                {
                                    // The longest qualifying segment wins. On equal lengths, the
                                    // earlier segment is kept.
                                    var len = l.Length;
                                    if (len > bestLen)
                                    {
                                        bestLen = len;
                                        best = l;
                                    }
                                }
                            }

                            if (best != null)
                            {
                                var pstart = best.Value.P1;
                                // Local submat coordinates are shifted by the ROI origin to get
                                // full-frame pixels.
                                var p1_global = new Point(pstart.X + roi.X, pstart.Y + roi.Y);

                                var pend = best.Value.P2;
                                var p2_global = new Point(pend.X + roi.X, pend.Y + roi.Y);

                                // Draw the measured edge in green
                                CvInvoke.Line(vis, p1_global, p2_global, new MCvScalar(0, 255, 0), 2);
                                // Midpoint
                                double midX = (p1_global.X + p2_global.X) / 2.0;
                                // The reported position is the segment midpoint. For endpoints
                                // (100,50) and (103,250), it is (101.5,150).
                                double midY = (p1_global.Y + p2_global.Y) / 2.0;

                                // Direction angle (degrees, -180..180)
                                double angleDeg = Math.Atan2(p2_global.Y - p1_global.Y,
                                                             p2_global.X - p1_global.X) * 180.0 / Math.PI;

                                // This uses the same centre-relative, Y-up conversion as the
                                // corner path, applied to the midpoint.
                                if (_mmPerPixel > 0)
                                {
                                    double centerX = _lastFrame.Width / 2.0;   // image center (since origin is center)
                                    double centerY = _lastFrame.Height / 2.0;

                                    double xMm = (midX - centerX) * _mmPerPixel;
                                    double yMm = -(midY - centerY) * _mmPerPixel; // flip Y so it matches X/Y grid convention

                                    lblPickXmm.Text = $"X: {xMm:+0.000;-0.000;0.000} mm";
                                    lblPickYmm.Text = $"Y: {yMm:+0.000;-0.000;0.000} mm";
                                    resultX = $"X:{xMm:+0.000;-0.000;0.000}";
                                    resultY = $"Y:{yMm:+0.000;-0.000;0.000}";
                                }
                                else
                                {
                                    // Fallback: not calibrated (still shows pixel coordinates)
                                    lblPickXmm.Text = $"X: {midX:0.0}";
                                    lblPickYmm.Text = $"Y: {midY:0.0}";
                                    // Without calibration, the labels show the midpoint in pixels
                                    // with one decimal, and the results report an error.
                                    resultX = "X:error";
                                    resultY = "Y:error";
                                }
                                // --- Display Angle ---
                                lblAngle.Text = $"Angle: {angleDeg:0.0}°";
                                // The angle is measured in image coordinates with Y pointing down
                                // and is not flipped, unlike measurement mode. P1 (0,0) to P2
                                // (10,10) reads +45.0°. Its sign also depends on which endpoint
                                // Hough returned first.
                                resultD = $"Angle:{angleDeg:0.0}°";

                                lblStatus.Text = "Edge found";
                                lblOkNok.Text = "OK";
                                resultF = "OK";
                                lblOkNok.ForeColor = Color.LimeGreen;

                            }
                            else
                            {
                                // Reached when no segment matched the chosen orientation. All
                                // outputs are reset to placeholders and NOK.
                                lblStatus.Text = "No edge found";
                                lblPickXmm.Text = "X: -";
                                lblPickYmm.Text = "Y: -";
                                lblAngle.Text = "Angle: -";
                                lblOkNok.Text = "NOK";
                                lblOkNok.ForeColor = Color.Red;
                                resultX = "X:-";
                                resultY = "Y:-";
                                resultD = "Angle:-";
                                resultF = "NOK";
                            }


                        }
                    }


                    ShowMat(vis);

                    return;
                }


                if (chkCrosshair.Checked)
                {
                    DrawFullCrosshair(vis, new MCvScalar(255, 0, 0), 2);
                }

                // Fiducial: select ONE candidate closest to ROI center
                if (profile.Name == "Fiducial")
                {
                    // Fiducial selection ROI in pixel space
                    var roi = CenterRoiPx((double)numFiducialRoiX.Value,
                              (double)numFiducialRoiY.Value);
                    // The fiducial search uses its own ROI size controls, separate from the corner
                    // and edge ROI.
                    CvInvoke.Rectangle(vis, roi, new MCvScalar(0, 255, 255), 2);

                    // Filter candidates by: inside ROI + gray inside range
                    var inside = candidates
                        .Where(x => PointInRect(x.CenterPx, roi))
                        .ToList();
                    // The lambda is run once per candidate when ToList evaluates the query. It
                    // prints each candidate's mean gray, including candidates that are then
                    // rejected.
                    if (chkFiducialGrayEnable.Checked)
                    {
                        int grayMin = (int)numFiducialGrayMin.Value;
                        int grayMax = (int)numFiducialGrayMax.Value;

                        inside = inside
                            .Where(c =>
                            {
                                // The box is clamped so the gray mean reads only pixels inside the
                                // frame.
                                var r = ClampRect(c.Box, _lastFrame.Width, _lastFrame.Height);

                                double meanGray = MeanGrayInRect_NoConvert(_lastFrame, r);

                                // Show gray next to candidate
                                CvInvoke.PutText(vis,
                                    $"{meanGray:0}",
                                    new Point(r.X, r.Y - 4),
                                    FontFace.HersheySimplex,
                                    0.5,
                                    new MCvScalar(0, 200, 0),
                                    1);

                                // Both bounds are inclusive. With min 50 and max 120, a mean of
                                // exactly 120 passes.
                                return meanGray >= grayMin && meanGray <= grayMax;
                            })
                            .ToList();
                    }
                    // This covers both an empty ROI and a gray filter that rejected every
                    // candidate.
                    if (inside.Count == 0)
                    {
                        lblStatus.Text = "Fiducial not found";
                        lblAngle.Text = "Angle: -";
                        lblPickXmm.Text = "X: -";
                        lblPickYmm.Text = "Y: -";
                        lblOkNok.Text = "NOK";
                        lblOkNok.ForeColor = Color.Red;
                        resultX = "X:-";
                        resultY = "Y:-";
                        resultD = "Angle:-";
                        resultF = "NOK";
                        ShowMat(vis);
                        return;
                    }

                    // Pick the one closest to ROI center (ROI center == image center)
                    int rcx = roi.X + roi.Width / 2;
                    int rcy = roi.Y + roi.Height / 2;

                    // Squared integer distance gives the same ordering as true distance without a
                    // square root. OrderBy is stable, so ties keep the original candidate order.
                    // First cannot throw, because the list is known to be non-empty here.
                    var best = inside
                        .OrderBy(x =>
                        {
                            int dx = x.CenterPx.X - rcx;
                            int dy = x.CenterPx.Y - rcy;
                            return dx * dx + dy * dy;
                        })
                        .First();

                    // Mark selected candidate clearly
                    CvInvoke.Circle(vis, best.CenterPx, 16, new MCvScalar(0, 255, 0), 3);
                    DrawCross(vis, best.CenterPx, 25, new MCvScalar(0, 255, 0), 2);


                    // This uses the same centre-relative, Y-up mm conversion as the other
                    // profiles, applied to the chosen candidate's centre.
                    if (_mmPerPixel > 0)
                    {
                        double px = best.CenterPx.X;   // candidate center (image coords, top-left origin)
                        double py = best.CenterPx.Y;

                        double centerX = _lastFrame.Width / 2.0;   // image center (since origin is center)
                        double centerY = _lastFrame.Height / 2.0;

                        double xMm = (px - centerX) * _mmPerPixel;
                        double yMm = -(py - centerY) * _mmPerPixel; // flip Y so it matches X/Y grid convention

                        lblPickXmm.Text = $"X: {xMm:+0.000;-0.000;0.000} mm";
                        lblPickYmm.Text = $"Y: {yMm:+0.000;-0.000;0.000} mm";
                        resultX = $"X:{xMm:+0.000;-0.000;0.000}";
                        resultY = $"Y:{yMm:+0.000;-0.000;0.000}";
                    }
                    else
                    {
                        // Without calibration, the labels show zero millimetres, while the result
                        // strings report an error.
                        lblPickXmm.Text = "X: 0.000 mm";
                        lblPickYmm.Text = "Y: 0.000 mm";
                        resultX = "X:error";
                        resultY = "Y:error";
                    }

                    // The fiducial angle is not measured, so the angle label and result carry
                    // placeholders.
                    lblStatus.Text = "Fiducial find";
                    lblAngle.Text = "Angle: -";

                    lblOkNok.Text = "OK";
                    lblOkNok.ForeColor = Color.LimeGreen;
                    resultD = "Angle:-";
                    resultF = "OK";
                    // Also draw its box explicitly
                    CvInvoke.Rectangle(vis, best.Box, new MCvScalar(0, 255, 0), 2);


                    ShowMat(vis);
                    return;
                }



                // Optional: show empty message
                if (candidates.Count == 0)
                {
                    lblStatus.Text = "Found: 0";
                    lblAngle.Text = "Angle: -";
                    lblPickXmm.Text = "X: -";
                    lblPickYmm.Text = "Y: -";
                    lblOkNok.Text = "NOK";
                    lblOkNok.ForeColor = Color.Red;
                    resultX = "X:-";
                    resultY = "Y:-";
                    resultD = "Angle:-";
                    resultF = "NOK";
                    ShowMat(vis);
                    return;
                }

                // Sort by distance to image center, keep only N for visualization
                var cx = _lastFrame.Width / 2;
                var cy = _lastFrame.Height / 2;

                // N limits how many candidates nearest the image centre are tested. If N is 0,
                // Take returns an empty list, and the run ends with the all-NOK message below.
                int N = (int)numMaxCandidates.Value;
                // Candidates are sorted by squared pixel distance to the image centre. The stable
                // ordering keeps detection order on ties.
                candidates = candidates
                    .OrderBy(x =>
                    {
                        int dx = x.CenterPx.X - cx;
                        int dy = x.CenterPx.Y - cy;
                        return dx * dx + dy * dy;
                    })
                    .Take(N)
                    .ToList();

                // BGA filter by GRAY by comparing with 180 degres opposite side of the edge
                var bgaBlocks = new List<Candidate>();

                // Each candidate is judged on its own. Every enabled test runs and draws its debug
                // ROIs whatever the earlier tests decided.
                foreach (var c in candidates)
                {
                    // A candidate starts as accepted. Each enabled test may change the verdict,
                    // and the gray range gate near the end can only reject.
                    bool blockok = true;

                    // ---------- Top-Bottom gray ROI debug vis ----------
                    if (chkGrayCompareEnable.Checked)
                    {
                        var R = c.Box;
                        // The box is split into a top and bottom half. For an odd height such as
                        // 11, the top gets 5 rows and the bottom gets 6.
                        int halfH = R.Height / 2;

                        var RU = new Rectangle(R.X, R.Y, R.Width, halfH);          // top box
                        var RD = new Rectangle(R.X, R.Y + halfH, R.Width, R.Height - halfH); // bottom box

                        RU = ClampRect(RU, _lastFrame.Width, _lastFrame.Height);
                        RD = ClampRect(RD, _lastFrame.Width, _lastFrame.Height);

                        double hgMean = MeanGrayInRect_NoConvert(_lastFrame, RU);
                        double lgMean = MeanGrayInRect_NoConvert(_lastFrame, RD);

                        // With radioTOP checked, the candidate passes only when its top half is
                        // darker than its bottom half. Otherwise, the top half must be the
                        // brighter one. Equal means fail both ways.
                        if (radioTOP.Checked)
                        {
                            blockok = hgMean < lgMean;
                        }
                        else
                        {
                            blockok = hgMean > lgMean;

                        }

                        // draw ROIs so you can SEE them
                        CvInvoke.Rectangle(vis, RU, new MCvScalar(128, 128, 128), 2);
                        CvInvoke.Rectangle(vis, RD, new MCvScalar(128, 128, 128), 2);


                    }

                    // ---------- Arrow-side split ROIs + gray compare ----------
                    if (chkSideBySideEnable.Checked)
                    {
                        // Two rotated ROIs are built from the candidate's rotated box, one at the
                        // arrow's start side and one at its end side, and their gray means are
                        // compared.
                        var (roiArrowStart, roiArrowEnd) = BuildHalfSizeRoisFromArrowStart(c.RotBox);

                        double arrowStartMean = MeanGrayInRotatedRect_NoConvert(_lastFrame, roiArrowStart);
                        double arrowEndMean = MeanGrayInRotatedRect_NoConvert(_lastFrame, roiArrowEnd);

                        // This assignment replaces any verdict from the top/bottom test. When both
                        // tests are enabled, the side-by-side comparison alone decides before the
                        // range gate runs.
                        blockok = arrowStartMean > arrowEndMean;
                        if (prt_method2.Checked)
                        {
                            // In this mode a failing comparison is treated as reversed
                            // orientation. For example, AngleDeg 350 becomes 530 % 360 = 170.
                            // Candidate must be a reference type for this assignment inside
                            // foreach to compile, so the change persists and can later be reported
                            // as main.AngleDeg.
                            if (blockok == false)
                            {
                                // Flip the candidate so downstream ops (arrow/circle) use the corrected orientation
                                c.AngleDeg = (c.AngleDeg + 180.0) % 360.0;
                                blockok = true;
                            }
                        }


                        // debug draw
                        var dbg = new MCvScalar(200, 200, 200);
                        // Light gray outlines show both arrow-side ROIs on the overlay.
                        DrawRotatedRect(vis, roiArrowStart, dbg, 2);
                        DrawRotatedRect(vis, roiArrowEnd, dbg, 2);
                    }


                    // ---------- Preliminary decision ----------
                    var finalColor = blockok
                        ? new MCvScalar(0, 255, 255)   // yellow = candidate OK (but grayscale overrides below)
                        : new MCvScalar(0, 0, 255);  // red = candidate NOT OK (but grayscale overrides below)

                    // This interim outline is drawn again at the end with the final colour, using
                    // the same box and thickness.
                    DrawRotatedRect(vis, c.RotBox, finalColor, 2);
                    // The optional blue arrow is drawn again after the final outline so it stays
                    // on top.
                    if (chk_angle.Checked)
                        DrawEdgeArrowOnMeasuredEdge(vis, c.RotBox, new MCvScalar(255, 0, 0), 8);
                    // ---- Grayscale check (override, final gate) ----
                    if (chkGrayRangeEnable.Checked)
                    {
                        // The candidate's axis-aligned box is clamped to the frame before
                        // averaging, so the gate reads only valid pixels.
                        var box = c.Box;
                        box = ClampRect(box, _lastFrame.Width, _lastFrame.Height);

                        double meanGrayness = MeanGrayInRect_NoConvert(_lastFrame, box);

                        if (meanGrayness < (double)numericGrayscaleMin.Value ||
                            meanGrayness > (double)numericGrayscaleMax.Value)
                        {
                            // The gate can only reject a candidate. Both bounds are inclusive, so
                            // a mean equal to the minimum or maximum still passes.
                            blockok = false;
                        }
                        // debug print
                        CvInvoke.PutText(vis,
                            $"{meanGrayness:0}",
                            new Point(box.X, box.Y - 4),
                            FontFace.HersheySimplex,
                            0.5,
                            new MCvScalar(0, 200, 0),
                            1);
                    }

                    // ---------- Final decision ----------
                    var finalColor2 = blockok
                        ? new MCvScalar(0, 255, 0)     // green = candidate OK
                        : new MCvScalar(0, 255, 255);  // yellow = candidate NOT OK

                    // This final outline covers the interim one, so green marks accepted
                    // candidates and yellow marks rejected ones.
                    DrawRotatedRect(vis, c.RotBox, finalColor2, 2);
                    if (chk_angle.Checked)
                        DrawEdgeArrowOnMeasuredEdge(vis, c.RotBox, new MCvScalar(255, 0, 0), 8);

                    // Only candidates still accepted after every enabled test can become the main
                    // result.
                    if (blockok)
                        bgaBlocks.Add(c);
                }
                // This is reached when no candidate survives the tests, including the case where
                // Take(N) left none.
                if (bgaBlocks.Count == 0)
                {
                    lblStatus.Text = "All candidates NOK by upper/lower gray test";
                    lblAngle.Text = "Angle: -";
                    lblPickXmm.Text = "X: -";
                    lblPickYmm.Text = "Y: -";
                    lblOkNok.Text = "NOK";
                    lblOkNok.ForeColor = Color.Red;
                    resultX = "X:-";
                    resultY = "Y:-";
                    resultD = "Angle:-";
                    resultF = "NOK";
                    ShowMat(vis);
                    return;
                }
                // Choose ONE “main” candidate = closest to image center
                var imgCenter = new Point(_lastFrame.Width / 2, _lastFrame.Height / 2);

                // This is the same squared-distance ordering used earlier, now restricted to
                // accepted candidates. The earliest one wins ties, and First is safe because the
                // list is non-empty.
                var main = bgaBlocks
                    .OrderBy(x =>
                    {
                        int dx = x.CenterPx.X - imgCenter.X;
                        int dy = x.CenterPx.Y - imgCenter.Y;
                        return dx * dx + dy * dy;
                    })
                    .First();

                // Mark it clearly
                CvInvoke.Circle(vis, main.CenterPx, 16, new MCvScalar(0, 255, 0), 3);
                DrawCross(vis, main.CenterPx, 25, new MCvScalar(0, 255, 0), 2);

                // The count is taken after Take(N), so it includes candidates that the tests
                // rejected.
                lblStatus.Text = $"Found: {candidates.Count}";
                // This uses the same centre-relative, Y-up mm conversion as the other profiles,
                // applied to the main candidate's centre.
                if (_mmPerPixel > 0)
                {
                    double px = main.CenterPx.X;   // candidate center (image coords, top-left origin)
                    double py = main.CenterPx.Y;

                    double centerX = _lastFrame.Width / 2.0;   // image center (since origin is center)
                    double centerY = _lastFrame.Height / 2.0;

                    double xMm = (px - centerX) * _mmPerPixel;
                    double yMm = -(py - centerY) * _mmPerPixel; // flip Y so it matches X/Y grid convention

                    lblPickXmm.Text = $"X: {xMm:+0.000;-0.000;0.000} mm";
                    lblPickYmm.Text = $"Y: {yMm:+0.000;-0.000;0.000} mm";
                    resultX = $"X:{xMm:+0.000;-0.000;0.000}";
                    resultY = $"Y:{yMm:+0.000;-0.000;0.000}";
                }
                else
                {
                    // Without calibration, no pixel fallback is shown, and the results report an
                    // error.
                    lblPickXmm.Text = "X: (no calib)";
                    lblPickYmm.Text = "Y: (no calib)";
                    resultX = "X:error";
                    resultY = "Y:error";
                }
                MeasuredAngle_0to90(main.RotBox, squareDiffFrac: 0.2);

                // AngleDeg includes any 180° flip applied by the side-by-side test under
                // prt_method2.
                lblAngle.Text = $"Angle: {main.AngleDeg:F1} °";

                lblOkNok.Text = "OK";
                lblOkNok.ForeColor = Color.LimeGreen;
                resultD = $"Angle:{main.AngleDeg:F1}";
                resultF = "OK";

                // This is the one path that falls through to the end of the using block, which
                // disposes vis after ShowMat returns.
                ShowMat(vis);
            }
        }

    }
}
