/*
 * Holds the main window's state and helper routines for a camera-based part-finding tool. Its
 * fields cover the EmguCV capture device, the last frame, the mm-per-pixel scale,
 * click-measurement state, the TCP and serial link objects, the shared VisionParams settings and
 * the designer's controls. The constructor builds the controls and attaches hover help to the
 * tuning inputs. GetMeasuredEdgeAB picks one long edge and a direction on a RotatedRect;
 * DrawEdgeArrowOnMeasuredEdge draws it as an arrow, and BuildHalfSizeRoisFromArrowStart splits the
 * rectangle into halves ordered by that arrow's start. MeasureAndDisplay and CenterRoiPx convert
 * between pixels and millimetres through _mmPerPixel. A license string is kept in the current
 * user's registry, and IsValidParameter checks name/value text against VisionParams by reflection.
 */
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using Microsoft.Win32;
using System.IO.Ports;
using System.Management;
using System.Net.Sockets;
using System.Text.Json;

namespace Visual_components
{
    public partial class Form1 : Form
    {
        /*EMGUCV library VIDEOCAPTURE haldes access to camera and get video stream*/
        private VideoCapture _cap;
        /* Store last captured frame, piksel distance to milimeter conversion, static varibales for using shared between functions*/
        private Mat? _lastFrame;
        /*Conversion factors*/
        private double _mmPerPixel = 0;
        /*Calibration stored values*/
        private bool _calibHasP1 = false;                 // this bool follows if matbox aready have first point
        private bool _calibHasP2 = false;                 // this bool follows if matbox aready have second point
        /*Measment logic and variables*/
        private bool _measuring = false;
        /// <summary>
        /// End points of a two-click distance measurement, in image pixel coordinates.
        /// </summary>
        private Point _measurePt1, _measurePt2;
        private int _measureClicks = 0;
        private bool _measureGrayMode = false;
        /// <summary>
        /// Nullable, so "no point stored" is kept apart from a real point at (0,0).
        /// </summary>
        private Point? _measureGrayPt = null;
        /*TCP initial values*/
        private TcpListener _tcpListener;
        private Thread _listenThread;
        private bool _listening = false;
        private TcpClient? _client;
        /*RS232 Serial communication initial values*/
        private SerialPort _serialPort;
        private Thread _serialThread;
        /*global class as one place for all alghoritm reletad settings*/
        private VisionParams myParams = new VisionParams();
        /*Props ONLY to process input(asked) data to comput und output strings for both connections*/
        private string resultX;
        private string resultY;
        private string resultD;
        private string resultF;
        private string former_text;

        /// <summary>
        /// Designer-managed container; InitializeComponent, which the constructor runs first,
        /// creates the controls declared below.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private Panel panelTop;
        private ComboBox cmbPartType;
        private Button btnSnap;
        private Label lblStatus;
        private Button btnCalibrate;
        private Label lblPickYmm;
        private Label lblPickXmm;
        private Label lblAngle;
        private Label label1;
        private NumericUpDown numThreshold;
        private NumericUpDown numMinArea;
        private Label label2;
        private NumericUpDown numMaxArea;
        private Label label3;
        private NumericUpDown numMaxSize;
        private Label label4;
        private NumericUpDown numMinSize;
        private Label label5;
        private CheckBox chkCrosshair;
        private CheckBox chkGrayCompareEnable;
        private CheckBox chk_angle;
        private CheckBox chkSideBySideEnable;
        private RadioButton prt_method1;
        private RadioButton prt_method2;
        private GroupBox groupBox2;
        private CheckBox chkInvert;
        private Label label6;
        private NumericUpDown numMaxCandidates;
        private GroupBox groupBox3;
        private CheckBox chkFiducialInvert;
        private Label label8;
        private NumericUpDown numFiducialThreshold;
        private NumericUpDown numFiducialRoiX;
        private Label label9;
        private Label label10;
        private NumericUpDown numFiducialRoiY;
        private NumericUpDown numFiducialMaxSize;
        private Label label11;
        private NumericUpDown numFiducialMinSize;
        private Label label12;
        private GroupBox groupBox4;
        private Label lblCannyLow;
        private NumericUpDown numCannyLow;
        private NumericUpDown numCannyHigh;
        private Label lblCannyHigh;
        private Label lblHoughThresh;
        private NumericUpDown numHoughThresh;
        private NumericUpDown numHoughMaxGap;
        private Label lblHoughMinLen;
        private NumericUpDown numHoughMinLen;
        private Label lblHoughMaxGap;
        private Label roixc;
        private NumericUpDown roicornerX;
        private Label roiyc;
        private NumericUpDown roicornerY;
        private ToolTip toolTip1;
        private Button btnMeasureDistance;
        private RadioButton radioEdgeHorizontal;
        private RadioButton radioEdgeVertical;
        private CheckBox chkGrayRangeEnable;
        private Button btnMeasureBrightness;
        private NumericUpDown numericGrayscaleMax;
        private NumericUpDown numericGrayscaleMin;
        private Panel panel2;
        private RadioButton radioBOT;
        private RadioButton radioTOP;
        private Panel panel1;
        private Panel panel3;
        private Label label7;
        private Panel panel4;
        private Label label13;
        private NumericUpDown numFiducialGrayMin;
        private CheckBox chkFiducialGrayEnable;
        private NumericUpDown numFiducialGrayMax;
        private Label lblOkNok;
        private Button btnSaveParams;
        private Button btnLoadParams;
        private Button btnCommSettings;
        private GroupBox groupBox1;
        private TextBox txtParams;
        private Label label15;
        private TextBox txtReceived;
        private Label label14;
        private TextBox txtResult;
        private Label label16;
        private Label lblStatusCon;
        private Button btnDefaultParams;
        private NumericUpDown numericUpDownCameraIndex;
        private Label label17;
        private Button btnCameraProfiles;
        private Panel panel5;
        private CheckBox chkHideControls;
        private Panel panel6;
        private Button btnLicensing;
        private Label lblLicenceInfo;
        private Panel panel7;
        private Button btnSnapOnly;

        /// <summary>
        /// CreateSubKey opens the subkey under HKEY_CURRENT_USER\SOFTWARE, creating it on first
        /// use, and SetValue replaces any earlier LicenseInfo value; the using declaration closes
        /// the key handle when the method returns.
        /// </summary>
        private void SaveLicenseToRegistry(string encryptedJson)
        {
            using RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\PrivoZo");
            key.SetValue("LicenseInfo", encryptedJson);
        }

        /// <summary>
        /// Returns null when the subkey does not exist, when LicenseInfo is absent, or when the
        /// stored value is not a string, because of the null-conditional call and the "as string"
        /// cast.
        /// </summary>
        private string? LoadLicenseFromRegistry()
        {
            using RegistryKey? key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\PrivoZo");
            return key?.GetValue("LicenseInfo") as string;
        }

        /// <summary>
        /// Per-user path under the local application data folder; the expression is evaluated again
        /// on every access and does not create the folder or the file.
        /// </summary>
        internal static string HiddenLicenseFilePath =>
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "PrivoZo", "license.dat");
        /// <summary>
        /// Only checks that the text could be stored in the VisionParams property of that name; it
        /// never assigns anything. GetProperty matches the exact, case-sensitive public property
        /// name, so an unknown or differently cased name returns false.
        /// </summary>
        private bool IsValidParameter(string name, string value)
        {
            // Try to find matching property in myParams
            var prop = myParams.GetType().GetProperty(name);
            if (prop == null) return false;

            try
            {
                Type t = prop.PropertyType;
                if (t == typeof(int))
                {
                    // int parsing uses the current culture, unlike the double branch below.
                    if (!int.TryParse(value, out _))
                        return false;
                }
                else if (t == typeof(double))
                {
                    // Parsed with the invariant culture and NumberStyles.Any, so "1.5" passes
                    // regardless of the machine's regional settings.
                    if (!double.TryParse(value, System.Globalization.NumberStyles.Any,
                                         System.Globalization.CultureInfo.InvariantCulture, out _))
                        return false;
                }
                else if (t == typeof(bool))
                {
                    // Only the exact lowercase words pass; "True" or "1" are rejected.
                    if (!(value == "true" || value == "false"))
                        return false;
                }
                else if (t == typeof(string))
                {
                    // A string property needs at least one non-blank character.
                    if (string.IsNullOrWhiteSpace(value))
                        return false;
                }
                else
                {
                    // Unsupported type
                    return false;
                }
            }
            catch
            {
                // Any exception while checking counts as an invalid value, so callers only ever
                // see true or false.
                return false; // formatting issue or unexpected error
            }

            return true;
        }
        /// <summary>
        /// Camera profiles kept by the form; the list starts empty.
        /// </summary>
        List<CameraProfile> cameraProfiles = new List<CameraProfile>();
        /// <summary>
        /// Starting camera index comes from the saved application settings, before the constructor
        /// body runs.
        /// </summary>
        private int _cameraIndex = Settings1.Default.CameraIndex;
        /// <summary>
        /// Capture backend set to Microsoft Media Foundation.
        /// </summary>
        private VideoCapture.API _api = VideoCapture.API.Msmf;
        /// <summary>
        /// readonly fixes the list reference only; its items can still be added and removed.
        /// </summary>
        private readonly List<ComponentProfile> _profiles = new List<ComponentProfile>();
        bool handleCameraIndexChange = true;  // off while Form1_Load sets the camera index
        bool handleHideControlsChange = true; // off while Form1_Load sets the hide-controls box
        /// <summary>
        /// InitializeComponent has to run before the tooltip calls, because every control they
        /// reference is created there.
        /// </summary>
        public Form1()
        {
            InitializeComponent();

            // Each tuning value gets the same tooltip on its label and on its input box, so
            // hovering either shows the hint.
            toolTip1.SetToolTip(lblCannyLow, "Lower = more sensitive to weak edges. Typical: 30–100.");
            toolTip1.SetToolTip(numCannyLow, "Lower = more sensitive to weak edges. Typical: 30–100.");
            // The hint ties the Canny high threshold to about two to three times the low one.
            toolTip1.SetToolTip(lblCannyHigh, "Higher = only strong edges. Should be 2–3× cannyLow. Value 1 to 254");
            toolTip1.SetToolTip(numCannyHigh, "Higher = only strong edges. Should be 2–3× cannyLow. Value 1 to 254");
            toolTip1.SetToolTip(lblHoughThresh, "Minimum votes for line detection. Higher = only strong/obvious lines. Value 1 to 99");
            toolTip1.SetToolTip(numHoughThresh, "Minimum votes for line detection. Higher = only strong/obvious lines. Value 1 to 99");
            toolTip1.SetToolTip(lblHoughMinLen, "Minimum length of detected line (pixels). Higher = only long lines. Value 1 to 400");
            toolTip1.SetToolTip(numHoughMinLen, "Minimum length of detected line (pixels). Higher = only long lines. Value 1 to 400");
            toolTip1.SetToolTip(lblHoughMaxGap, "Max gap (pixels) between line segments to link. Higher = joins broken lines. Value 1 to 200");
            toolTip1.SetToolTip(numHoughMaxGap, "Max gap (pixels) between line segments to link. Higher = joins broken lines. Value 1 to 200");

            toolTip1.SetToolTip(roixc, "ROI (searching area) X szie in mm. Value 0.1 mm to 100 mm");
            toolTip1.SetToolTip(roicornerX, "ROI (searching area) X szie in mm. Value 0.1 mm to 100 mm\"");
            toolTip1.SetToolTip(roiyc, "ROI (searching area) Y szie in mm. Value 0.1 mm to 100 mm");
            toolTip1.SetToolTip(roicornerY, "ROI (searching area) Y szie in mm. Value 0.1 mm to 100 mm\"");

            toolTip1.SetToolTip(label8, "Minimum edge votes for line detection (higher = only strong lines). Value 1..254");
            toolTip1.SetToolTip(numFiducialThreshold, "Minimum edge votes for line detection (higher = only strong lines). Value 1..254");
            toolTip1.SetToolTip(label9, "ROI (searching area) X szie in mm. Value 0.1 mm to 100 mm");
            toolTip1.SetToolTip(numFiducialRoiX, "ROI (searching area) X szie in mm. Value 0.1 mm to 100 mm");
            toolTip1.SetToolTip(label10, "ROI (searching area) Y szie in mm. Value 0.1 mm to 100 mm");
            toolTip1.SetToolTip(numFiducialRoiY, "ROI (searching area) Y szie in mm. Value 0.1 mm to 100 mm");
            toolTip1.SetToolTip(label11, "Fiducial minimum detection X szie in mm. Value 0.01 mm to 100 mm");
            toolTip1.SetToolTip(numFiducialMinSize, "Fiducial minimum detection X szie in mm. Value 0.01 mm to 100 mm");
            toolTip1.SetToolTip(label12, "Fiducial minimum detection Y szie in mm. Value 0.01 mm to 100 mm");
            toolTip1.SetToolTip(numFiducialMaxSize, "Fiducial minimum detection Y szie in mm. Value 0.01 mm to 100 mm");

            toolTip1.SetToolTip(radioEdgeVertical, "Detect only vertical edge.");
            toolTip1.SetToolTip(radioEdgeHorizontal, "Detect only horizontal edge.");
            toolTip1.SetToolTip(chkInvert, "Un-checked => object brighter than background. Checked => object darker than background.");

            toolTip1.SetToolTip(label1, "Higher: find higher contrast objects only. Value 1-254.");
            toolTip1.SetToolTip(numThreshold, "Higher: find higher contrast objects only. Value 1-254.");
            toolTip1.SetToolTip(label2, "Object minimum area in mm2. Value 0.1 mm2 to 10000 mm2");
            toolTip1.SetToolTip(numMinArea, "Object minimum area in mm2. Value 0.1 mm2 to 10000 mm2");
            toolTip1.SetToolTip(label3, "Object maximum area in mm2. Value 0.1 mm2 to 10000 mm2");
            toolTip1.SetToolTip(numMaxArea, "Object maximum area in mm2. Value 0.1 mm2 to 10000 mm2");
            toolTip1.SetToolTip(label5, "Object minimum size in mm. Value 0.1 mm to 1000 mm");
            toolTip1.SetToolTip(numMinSize, "Object minimum size in mm. Value 0.1 mm to 1000 mm");
            toolTip1.SetToolTip(label4, "Object maximum size in mm2. Value 0.1 mm to 50000 mm");
            toolTip1.SetToolTip(numMaxSize, "Object maximum size in mm2. Value 0.1 mm to 50000 mm");
            toolTip1.SetToolTip(label6, "Maximum number of detected objects");
            toolTip1.SetToolTip(numMaxCandidates, "Maximum number of detected objects");
            toolTip1.SetToolTip(chkGrayCompareEnable, "Additional filter. Use it to reject objects where ROI upper and lower side brightness (STATIC) is different");
            toolTip1.SetToolTip(chkSideBySideEnable, "Additional filter. Use it for polarity inspection based on dinamic (follow rotation) side brightness compare.");
        }

        // Cross-shaped crosshair draw
        private void DrawCrosshair(Mat img, Point pt, int size = 10, int thickness = 2)
        {
            // horizontal
            CvInvoke.Line(img,
                new Point(pt.X - size, pt.Y),
                new Point(pt.X + size, pt.Y),
                new MCvScalar(0, 255, 0),   // green
                thickness, LineType.EightConnected, 0);
            // vertical
            CvInvoke.Line(img,
                new Point(pt.X, pt.Y - size),
                new Point(pt.X, pt.Y + size),
                new MCvScalar(0, 255, 0),
                thickness, LineType.EightConnected, 0);
        }

        // Measure between the two clicked points
        private void MeasureAndDisplay()
        {
            // Does nothing until both click points are set and a frame exists, so a single click
            // produces no output.
            if (!_measureP1.HasValue || !_measureP2.HasValue || _lastFrame == null)
                return;

            // Draws on a clone, so _lastFrame stays free of annotations and later measurements
            // start from the plain image.
            var overlay = _lastFrame.Clone();

            // Mark each click with a small circle + cross

            // P1
            CvInvoke.Circle(overlay, _measureP1.Value, 10, new MCvScalar(0, 255, 0), 2);
            CvInvoke.Circle(overlay, _measureP2.Value, 10, new MCvScalar(0, 255, 0), 2);

            DrawCross(
                overlay,
                _measureP1.Value,
                size: 30,
                color: new MCvScalar(0, 255, 0),
                thickness: 4);
            DrawCross(
                    overlay,
                    _measureP2.Value,
                    size: 30,
                    color: new MCvScalar(0, 255, 0),
                    thickness: 4);
            // Draw a straight line between the two clicks
            CvInvoke.Line(
                overlay,
                _measureP1.Value,
                _measureP2.Value,
                new MCvScalar(0, 255, 0),
                2);
            // Compute real-world deltas in mm
            double dx_px = _measureP2.Value.X - _measureP1.Value.X;
            double dy_px = _measureP2.Value.Y - _measureP1.Value.Y;
            // Example: P1 (100,200) and P2 (130,160) give dx 30, dy −40 and a length of 50 px; at
            // 0.02 mm/px this shows ΔX +0.600, ΔY +0.800, Len 1.000 and an angle of about 53.1°.
            double distPx = Math.Sqrt(dx_px * dx_px + dy_px * dy_px);

            double dx_mm = 0, dy_mm = 0, dist_mm = 0;
            // Without a calibration scale the mm values stay 0, while the angle, computed from
            // pixels, is still shown.
            if (_mmPerPixel > 0)
            {
                dx_mm = dx_px * _mmPerPixel;     // ΔX in mm
                dy_mm = -dy_px * _mmPerPixel;    // ΔY in mm (invert so that “up” is positive)
                dist_mm = distPx * _mmPerPixel;   // straight-line distance in mm
            }

            // Compute angle of this two-point line (in degrees)
            double angleDeg = Math.Atan2(-dy_px, dx_px) * 180.0 / Math.PI;

            // Update the status label
            lblStatus.Text =
                $"ΔX: {dx_mm:+0.000;-0.000;0.000} mm, ΔY: {dy_mm:+0.000;-0.000;0.000} mm, " +
                $"Len: {dist_mm:0.000} mm, Angle: {angleDeg:0.0}°";

            // Show the annotated image
            ShowMat(overlay);

            // Reset for next measurement
            _measureP1 = null;
            // Clearing both points means the next two clicks start a new measurement, and the
            // guard above skips redraws until then.
            _measureP2 = null;

        }
        /// <summary>
        /// Half-open test: Left and Top are inside, while Right and Bottom are outside, so a point
        /// at X == r.Right fails and an empty rectangle contains nothing.
        /// </summary>
        private static bool PointInRect(Point pt, Rectangle r)
        {
            return (pt.X >= r.Left && pt.X < r.Right) &&
                   (pt.Y >= r.Top && pt.Y < r.Bottom);
        }

        /// <summary>Infinite-line intersection. Returns null if lines are parallel.</summary>
        private static PointF? GetIntersection(
            Point a1, Point a2, Point b1, Point b2)
        {
            // Direction vectors of line a (a1→a2) and line b (b1→b2).
            float dx1 = a2.X - a1.X;
            float dy1 = a2.Y - a1.Y;
            float dx2 = b2.X - b1.X;
            float dy2 = b2.Y - b1.Y;

            // 2D cross product of the two directions; it is near zero when the lines are parallel
            // or either pair of points coincides.
            float denom = dx1 * dy2 - dy1 * dx2;
            if (Math.Abs(denom) < 1e-6) return null;   // parallel

            // t is the position along line a, which is treated as infinite, so the result may lie
            // outside both segments. Example: a (0,0)→(10,0) and b (5,−5)→(5,5) give denom 100, t
            // 0.5 and the point (5,0).
            float t = ((b1.X - a1.X) * dy2 - (b1.Y - a1.Y) * dx2) / denom;
            return new PointF(a1.X + t * dx1, a1.Y + t * dy1);
        }

        /// <summary>Centered ROI in pixels from mm size (wMm x hMm). Requires _lastFrame non-null.</summary>
        private Rectangle CenterRoiPx(double wMm, double hMm)
        {
            // Without a frame there is no size to centre on, so an empty rectangle comes back.
            if (_lastFrame == null) return Rectangle.Empty;

            int wPx, hPx;
            // When uncalibrated, the mm sizes are used directly as pixel counts.
            if (_mmPerPixel > 0)
            {
                // Example: 5 mm at 0.02 mm/px rounds to 250 px.
                wPx = (int)Math.Round(wMm / _mmPerPixel);
                hPx = (int)Math.Round(hMm / _mmPerPixel);
            }
            else
            {
                wPx = (int)Math.Round(wMm);
                hPx = (int)Math.Round(hMm);
            }

            // Each side is kept between 5 px and the frame size, so tiny or oversized requests
            // still give a usable rectangle.
            wPx = Math.Max(5, Math.Min(wPx, _lastFrame.Width));
            hPx = Math.Max(5, Math.Min(hPx, _lastFrame.Height));

            // Integer centring: a 640 px wide frame with wPx 250 gives x = 320 − 125 = 195.
            int x = _lastFrame.Width / 2 - wPx / 2;
            int y = _lastFrame.Height / 2 - hPx / 2;
            // The rectangle is passed through ClampRect with the frame size before it is returned.
            return ClampRect(new Rectangle(x, y, wPx, hPx), _lastFrame.Width, _lastFrame.Height);
        }

        /// <summary>
        /// Draws the reference edge chosen by GetMeasuredEdgeAB from A to B, with an open arrowhead
        /// at B that marks the edge direction.
        /// </summary>
        private static void DrawEdgeArrowOnMeasuredEdge(
            Mat img,
            RotatedRect rr,
            MCvScalar color,
            int thickness)
        {
            // measured A–B
            var (A, B, edgeAng, _) = GetMeasuredEdgeAB(rr);

            // draw the measured edge
            Point p1 = Point.Round(A);
            Point p2 = Point.Round(B);
            CvInvoke.Line(img, p1, p2, color, thickness);

            // arrowhead at the end point B, along the edge direction
            double a = edgeAng * Math.PI / 180.0;

            // Each barb is 30 px long and set 30° to either side of the edge.
            const int ARROW_LEN = 30;            // px
            const double ARROW_ANG = Math.PI / 6; // ±30°

            // Both barbs are found by subtracting a vector rotated ±30° from the edge direction,
            // so they point back toward A. Example: edge angle 0° and B (100,50) give barb ends
            // (74,65) and (74,35).
            Point arrowTip = new Point(
                p2.X - (int)Math.Round(Math.Cos(a - ARROW_ANG) * ARROW_LEN),
                p2.Y - (int)Math.Round(Math.Sin(a - ARROW_ANG) * ARROW_LEN)
            );
            Point arrowSide = new Point(
                p2.X - (int)Math.Round(Math.Cos(a + ARROW_ANG) * ARROW_LEN),
                p2.Y - (int)Math.Round(Math.Sin(a + ARROW_ANG) * ARROW_LEN)
            );

            // just two lines for the arrow
            CvInvoke.Line(img, p2, arrowTip, color, thickness);
            CvInvoke.Line(img, p2, arrowSide, color, thickness);
        }
        /// <summary>
        /// Return two half-size ROIs whose FIRST half (Rect1) is the half
        /// that contains the *starting arrow vertex*.
        /// </summary>
        private static (RotatedRect Half1, RotatedRect Half2) BuildHalfSizeRoisFromArrowStart(RotatedRect rr)
        {
            // measured edge start point and direction
            var (A, B, edgeAng, _) = GetMeasuredEdgeAB(rr);

            // Unit vector from A to B, the direction of the measured edge.
            double θ = edgeAng * Math.PI / 180.0;
            double dirX = Math.Cos(θ);
            double dirY = Math.Sin(θ);

            // The rectangle’s own long‑axis direction
            double orient = rr.Angle * Math.PI / 180.0;
            double cosO = Math.Cos(orient);
            double sinO = Math.Sin(orient);
            // Projects the edge direction onto the rectangle's Width axis; a magnitude of at least
            // 0.707 (cos 45°) means the edge runs along Width, so Width is the dimension to split.
            bool longAxisIsW = Math.Abs(dirX * cosO + dirY * sinO) >= 0.707;

            // Swap if necessary so width is always the *long* dimension we split on
            float longDim = longAxisIsW ? rr.Size.Width : rr.Size.Height;
            // The other dimension keeps its full size in both halves.
            float shortDim = longAxisIsW ? rr.Size.Height : rr.Size.Width;

            // Each half covers half of the split dimension.
            float halfW = longDim / 2f;

            // ----- ROI 1 (arrow half) ---------------------------------------
            var C = rr.Center;
            // The two half centres lie a quarter of the long dimension either side of the centre
            // along the edge direction, so the halves meet at the centre and together cover the
            // original rectangle.
            var centreA = new PointF(
                (float)(C.X - dirX * (longDim * 0.25)),   // shift by ¼ of *long* dim
                (float)(C.Y - dirY * (longDim * 0.25)));

            var centreB = new PointF(
                (float)(C.X + dirX * (longDim * 0.25)),
                (float)(C.Y + dirY * (longDim * 0.25)));

            // Signed distance of the start vertex A from the centre along the edge direction; its
            // sign picks the half centre on A's side.
            double d = (A.X - C.X) * dirX + (A.Y - C.Y) * dirY;
            var centreArrow = d < 0 ? centreA : centreB;
            var centreOther = d < 0 ? centreB : centreA;

            // Both halves take the edge angle rather than rr.Angle, so their width axis follows
            // the measured edge whatever angle convention rr uses.
            var rectArrow = new RotatedRect(centreArrow,
                                            new SizeF(halfW, shortDim),
                                            (float)edgeAng);
            var rectOther = new RotatedRect(centreOther,
                                            new SizeF(halfW, shortDim),
                                            (float)edgeAng);
            // Tuple order is fixed: the half holding the arrow's start comes first.
            return (rectArrow, rectOther);
        }

        /// <summary>
        /// Picks one longest side of the rectangle as the reference edge and orders its ends, so
        /// the same physical side and direction are reported on every call. Near-horizontal edges
        /// run left to right and near-vertical edges bottom to top.
        /// </summary>
        private static (PointF A, PointF B, double edgeAngleDeg, float edgeLen)
    GetMeasuredEdgeAB(RotatedRect rr)
        {
            // The four corners, taken in order so that consecutive ones share a side.
            var pts = rr.GetVertices();

            // find the longest squared-distance among the four edges
            double maxLen2 = -1;
            var edges = new (PointF P1, PointF P2, double Len2)[4];
            // Side i runs from corner i to corner i+1, and the last side wraps back to corner 0.
            for (int i = 0; i < 4; i++)
            {
                var P1 = pts[i];
                var P2 = pts[(i + 1) % 4];
                double dx = P2.X - P1.X, dy = P2.Y - P1.Y;
                double len2 = dx * dx + dy * dy;
                edges[i] = (P1, P2, len2);
                if (len2 > maxLen2) maxLen2 = len2;
            }

            // treat any nearly-equal as the longest
            double tol = maxLen2 * 0.98;
            var longEdges = edges.Where(e => e.Len2 >= tol).ToList();
            if (longEdges.Count == 0)
                longEdges.Add(edges[0]); // just in case

            // pick {top,bottom} if angle ≤ 45°, else {left,right}
            var any = longEdges[0];
            // Folds the side's angle into 0–90°; for example, 150° becomes 30° and counts as
            // horizontal.
            double angle = Math.Abs(Math.Atan2(any.P2.Y - any.P1.Y, any.P2.X - any.P1.X)
                                   * 180.0 / Math.PI);
            if (angle > 90) angle = 180 - angle;
            bool isHorizontal = (angle <= 45);

            var chosen = longEdges[0];
            // Tie-break between equally long sides: for horizontal ones the top side (smallest
            // mean Y, since image Y grows downward), for vertical ones the right side (largest
            // mean X).
            if (longEdges.Count >= 2)
            {
                // we have two equal‐length edges →
                if (isHorizontal)
                {
                    // pick the one with the smaller average Y (top)
                    chosen = longEdges
                        .OrderBy(e => (e.P1.Y + e.P2.Y) * 0.5)
                        .First();
                }
                else
                {
                    // pick the one with the larger average X (right)
                    chosen = longEdges
                        .OrderByDescending(e => (e.P1.X + e.P2.X) * 0.5)
                        .First();
                }
            }

            // arrow‐start A and end B
            var A = chosen.P1;
            var B = chosen.P2;
            if (isHorizontal)
            {
                // Horizontal edges are ordered left to right; vertical ones start at the larger Y,
                // which is the lower point in the image.
                if (A.X > B.X) (A, B) = (B, A);    // left→right
            }
            else
            {
                if (A.Y < B.Y) (A, B) = (B, A);    // bottom→top
            }

            float edgeLen = (float)Math.Sqrt(chosen.Len2);
            // Given that ordering, the angle in image coordinates falls roughly within −45°..45°
            // for horizontal edges and −135°..−45° for vertical ones.
            double edgeAngleDeg =
                Math.Atan2(B.Y - A.Y, B.X - A.X)
              * 180.0 / Math.PI;

            return (A, B, edgeAngleDeg, edgeLen);
        }


        /// <summary>
        /// Cuts the rectangle in two across its Width axis, using rr.Angle directly with no edge
        /// selection. "Left" is the half shifted toward negative Width direction, and both halves
        /// keep the full Height and the same angle.
        /// </summary>
        private static (RotatedRect Left, RotatedRect Right) SplitRotatedRectLeftRight(RotatedRect rr)
        {
            // Compute orientation basis
            double θ = rr.Angle * Math.PI / 180.0;            // long‑axis angle
            double cos = Math.Cos(θ);
            double sin = Math.Sin(θ);

            float w = rr.Size.Width;
            float h = rr.Size.Height;

            // Example: width 40 with centre (100,100) at angle 0 gives two 20-wide halves centred
            // at (90,100) and (110,100).
            float halfW = w / 2f;      // this becomes the new width
            float quarterW = w / 4f;      // centre shift along long axis

            var c = rr.Center;
            var centreL = new PointF(
                                     (float)(c.X - cos * quarterW),
                                     (float)(c.Y - sin * quarterW));
            var centreR = new PointF(
                                     (float)(c.X + cos * quarterW),
                                     (float)(c.Y + sin * quarterW));

            var left = new RotatedRect(centreL, new SizeF(halfW, h), rr.Angle);
            var right = new RotatedRect(centreR, new SizeF(halfW, h), rr.Angle);

            return (left, right);
        }

        /// <summary>
        /// Draws lines spanning the full image through its centre pixel, with integer division for
        /// odd sizes.
        /// </summary>
        private static void DrawFullCrosshair(Mat img, MCvScalar color, int thickness)
        {
            int cx = img.Width / 2;
            int cy = img.Height / 2;
            // horizontal
            CvInvoke.Line(img, new Point(0, cy), new Point(img.Width - 1, cy),
                          color, thickness, LineType.EightConnected, 0);
            // vertical
            CvInvoke.Line(img, new Point(cx, 0), new Point(cx, img.Height - 1),
                          color, thickness, LineType.EightConnected, 0);
        }

        /// <summary>
        /// Compares the short side with the long side. With diffFrac 0.15, sides 90×100 give 0.9
        /// and pass, while 80×100 give 0.8 and fail.
        /// </summary>
        private static bool IsNearSquare(RotatedRect rr, double diffFrac)
        {
            double w = rr.Size.Width;
            double h = rr.Size.Height;
            if (w <= 1 || h <= 1) return true;            // degenerate → off
            double min = Math.Min(w, h);
            double max = Math.Max(w, h);
            return (min / max) >= (1.0 - diffFrac);       // e.g. diffFrac=0.15 → ±15 %
        } // end IsNearSquare
    }
}
