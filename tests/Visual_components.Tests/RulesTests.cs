/*
 * Calls Form1's static geometry helpers through App.Invoke and checks them on hand-worked
 * rectangles. It then runs CenterRoiPx and DetectCandidates on a live form. Frames there are
 * 1600×1200 at 0.02 mm per pixel, so a 400×250 px box measures 8×5 mm.
 */
using Emgu.CV;
using Emgu.CV.Structure;

namespace Visual_components.Tests
{
    /// <summary>The geometry and filter rules the detection jobs rest on.</summary>
    public class RulesTests
    {
        private static object? Static(string method, params object?[] args) => App.Invoke(typeof(Form1), method, args);

        private static double Angle(float w, float h, float angle) =>
            (double)Static("MeasuredAngle_0to90", new RotatedRect(new PointF(200, 200), new SizeF(w, h), angle), 0.2)!;

        [Fact]
        public void Angles_fold_to_the_long_side_within_0_to_90_and_near_squares_use_the_edge_closest_to_x()
        {
            // The long side is the width: 30 stays 30, -30 folds to 30, and 150 folds to 180 - 150
            // = 30.
            Assert.Equal(30, Angle(100, 50, 30), 3);
            Assert.Equal(30, Angle(100, 50, -30), 3);
            Assert.Equal(30, Angle(100, 50, 150), 3);
            // The long side is the height, so the angle is taken from it: 90 - 30 = 60, and 90
            // gives 0.
            Assert.Equal(60, Angle(50, 100, 30), 3);
            Assert.Equal(0, Angle(50, 100, 90), 3);
            // A 100×90 box at 60 degrees reads near 30, the side closest to the x axis.
            Assert.InRange(Angle(100, 90, 60), 29, 31);
        }

        [Fact]
        public void Measured_edge_runs_left_to_right_on_top_or_bottom_to_top_on_the_right()
        {
            (PointF, PointF, double, float) Edge(RotatedRect r) => ((PointF, PointF, double, float))Static("GetMeasuredEdgeAB", r)!;
            var wide = new RotatedRect(new PointF(100, 100), new SizeF(80, 40), 0);
            // For an 80×40 box centred at (100, 100), the top edge runs from x 60 to 140 at y 80,
            // with angle 0 and length 80.
            Assert.Equal((new PointF(60, 80), new PointF(140, 80), 0.0, 80f), Edge(wide));
            var tall = new RotatedRect(new PointF(100, 100), new SizeF(40, 80), 0);
            // For a 40×80 box, the right edge at x 120 runs from the bottom at y 140 up to y 60,
            // with angle -90.
            Assert.Equal((new PointF(120, 140), new PointF(120, 60), -90.0, 80f), Edge(tall));
            var (a, b, angle, _) = Edge(new RotatedRect(new PointF(100, 100), new SizeF(80, 40), 170));
            Assert.True(a.X < b.X);
            // At 170 degrees the edge still runs left to right and reads as -10 degrees.
            Assert.Equal(-10, angle, 3);

            var (arrowHalf, otherHalf) = ((RotatedRect, RotatedRect))Static("BuildHalfSizeRoisFromArrowStart", wide)!;
            // The arrow half is the half where the edge starts: x 60 to 100, centre 80, width 40.
            // The other half is centred at 120.
            Assert.Equal((80f, 100f, 40f), (arrowHalf.Center.X, arrowHalf.Center.Y, arrowHalf.Size.Width));
            Assert.Equal(120f, otherHalf.Center.X);
        }

        [Fact]
        public void Rectangles_and_rois_are_clamped_to_the_frame()
        {
            // Parts outside the 100×100 frame are cut off: x -10..40 becomes 0..40, and y -20..30
            // becomes 0..30.
            Assert.Equal(new Rectangle(0, 0, 40, 30), Static("ClampRect", new Rectangle(-10, -20, 50, 50), 100, 100));
            Assert.Equal(new Rectangle(90, 95, 10, 5), Static("ClampRect", new Rectangle(90, 95, 50, 50), 100, 100));
            // A rectangle lying wholly outside the frame comes back empty.
            Assert.Equal(Rectangle.Empty, Static("ClampRect", new Rectangle(100, 0, 10, 10), 100, 100));
            Assert.True((bool)Static("PointInRect", new Point(9, 0), new Rectangle(0, 0, 10, 10))!);
            // The right edge is exclusive: x 10 is outside a rectangle 10 wide starting at 0.
            Assert.False((bool)Static("PointInRect", new Point(10, 0), new Rectangle(0, 0, 10, 10))!);
            // The lines are infinite, so the one through (0,0) and (1,0) meets the line x = 5 at
            // (5, 0). Parallel lines give null.
            Assert.Equal(new PointF(5, 0), Static("GetIntersection", new Point(0, 0), new Point(1, 0), new Point(5, 3), new Point(5, 4)));
            Assert.Null(Static("GetIntersection", new Point(0, 0), new Point(1, 0), new Point(0, 3), new Point(4, 3)));

            App.Run(app =>
            {
                Scene.Save(g => { });
                app.Start();
                app.Click("btnSnapOnly");
                // 10×10 mm is 500×500 px centred on (800, 600). 100 mm exceeds the frame and is
                // clamped to it.
                Assert.Equal(new Rectangle(550, 350, 500, 500), app.Call("CenterRoiPx", 10.0, 10.0));
                Assert.Equal(new Rectangle(0, 0, 1600, 1200), app.Call("CenterRoiPx", 100.0, 100.0));
                // With _mmPerPixel zeroed, the 2×3 mm request comes back as a 5×5 px square at the
                // centre.
                app.SetField("_mmPerPixel", 0.0);
                Assert.Equal(new Rectangle(798, 598, 5, 5), app.Call("CenterRoiPx", 2.0, 3.0));
            });
        }

        [Fact]
        public void Candidates_pass_the_area_and_size_limits_in_mm_or_the_pixel_limits_without_calibration()
        {
            App.Run(app =>
            {
                Scene.Save(g =>
                {
                    Scene.Box(g, 300, 200, 400, 250);    // 8 x 5 mm, 40 mm²: kept
                    Scene.Box(g, 900, 200, 200, 200);    // 4 x 4 mm, 16 mm²: area too small
                    Scene.Box(g, 1200, 600, 600, 300);   // 12 x 6 mm, 72 mm²: kept
                    Scene.Box(g, 700, 1000, 1100, 100);  // 22 x 2 mm, 44 mm²: box out of range
                    Scene.Box(g, 100, 450, 30, 30);      // 30 px: under 40 px without calibration
                    Scene.Box(g, 450, 450, 50, 50);     // 50 px: kept without calibration
                });
                app.Start();
                app.Click("btnSnapOnly");
                // Limits are in mm and mm²; a candidate must pass both the area range and the box
                // range.
                var profile = new ComponentProfile { Threshold = 140, CloseMm = 0.6, OpenMm = 0.2, MinAreaMm2 = 20, MaxAreaMm2 = 90, MinBoxMm = 5, MaxBoxMm = 20 };
                List<Point> Centres() => ((List<Candidate>)app.Call("DetectCandidates", app.Field<Mat>("_lastFrame"), profile)!)
                    .Select(c => c.CenterPx).OrderBy(p => p.X).ToList();
                Assert.Equal(new[] { new Point(300, 200), new Point(1200, 600) }, Centres());
                // Inverting the threshold drops every box.
                profile.Invert = true;
                Assert.Empty(Centres());
                profile.Invert = false;
                // Without calibration only the pixel limits apply. The 30 px box drops out, and
                // the two boxes rejected in mm come back.
                app.SetField("_mmPerPixel", 0.0);
                Assert.Equal(new[] { 300, 450, 700, 900, 1200 }, Centres().Select(p => p.X));
            });
        }
    }
}
