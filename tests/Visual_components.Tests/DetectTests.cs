/*
 * Drives the running form through snaps on drawn scenes and checks the status text, the OK/NOK
 * label and the pick labels for the polygon, fiducial, corner and edge part types. Each test saves
 * a scene with Scene.Save, starts the app, then changes controls and snaps again through Detect.
 * Later assertions therefore depend on the settings left by earlier steps in the same test. Pick
 * positions are millimetres from the frame centre (800, 600), with Y growing upward, so a part
 * below the centre reads a negative Y.
 */
namespace Visual_components.Tests
{
    /// <summary>Snap &amp; detect with each part type, on scenes given to the stand-in camera.</summary>
    public class DetectTests
    {
        /// <summary>
        /// Presses btnSnap and checks both the status text and the OK/NOK label. Every call snaps a
        /// fresh frame, so a scene saved after Start is picked up without restarting the app.
        /// </summary>
        private static void Detect(App app, string expectStatus, string ok)
        {
            app.Click("btnSnap");
            Assert.Equal(expectStatus, app.Text("lblStatus"));
            Assert.Equal(ok, app.Text("lblOkNok"));
        }

        [Fact]
        public void Polygon_without_calibration_uses_pixel_limits()
        {
            App.Run(app =>
            {
                // A calibration value of 0 leaves no mm scale, so pixel limits apply. The 30×30
                // box is dropped, only the 400×250 box counts, and X shows "(no calib)".
                File.WriteAllText("camera_profiles.json", "[{\"CameraIndex\":0,\"ResolutionWidth\":1600,\"ResolutionHeight\":1200,\"CalibrationValue\":0}]");
                Scene.Save(g => { Scene.Box(g, 900, 500, 400, 250); Scene.Box(g, 300, 300, 30, 30); });
                app.Start();
                Detect(app, "Found: 1", "OK");
                Assert.Equal("X: (no calib)", app.Text("lblPickXmm"));
                Assert.Equal("Angle: 0.0 °", app.Text("lblAngle"));
            });
        }

        [Fact]
        public void Polygon_reports_the_candidate_nearest_the_centre_and_its_angle()
        {
            App.Run(app =>
            {
                // The rotated box at (1100, 800) is 360 px from the centre and the one at (300,
                // 200) is 640 px away, so the first is the pick. It sits about 300 px right of and
                // 200 px below (800, 600), which at about 0.02 mm per pixel gives the +5.980 and
                // -4.000 mm read below.
                Scene.Save(g => { Scene.Box(g, 1100, 800, 400, 250, 30); Scene.Box(g, 300, 200, 400, 250); });
                app.Start();
                Detect(app, "Found: 2", "OK");
                Assert.Equal("X: +5.980 mm", app.Text("lblPickXmm"));
                Assert.Equal("Y: -4.000 mm", app.Text("lblPickYmm"));
                Assert.Equal("Angle: 30.0 °", app.Text("lblAngle"));
                // With a candidate limit of 0 nothing is kept, and the status shows the same text
                // as a gray-test rejection.
                app.Get<NumericUpDown>("numMaxCandidates").Value = 0;
                Detect(app, "All candidates NOK by upper/lower gray test", "NOK");
            });
        }

        [Fact]
        public void Polygon_top_bottom_gray_compare_and_gray_range()
        {
            App.Run(app =>
            {
                // The second box repaints roughly y 375 to 500 of the first box, its upper half,
                // at gray 170, leaving the lower half at 230.
                Scene.Save(g => { Scene.Box(g, 900, 500, 400, 250, 0, 230); Scene.Box(g, 900, 437, 400, 125, 0, 170); });
                app.Start();
                app.Get<CheckBox>("chkGrayCompareEnable").Checked = true;
                Detect(app, "Found: 1", "OK");
                // With radioBOT selected, the same darker-top part is rejected.
                app.Get<RadioButton>("radioBOT").Checked = true;
                Detect(app, "All candidates NOK by upper/lower gray test", "NOK");
                app.Get<CheckBox>("chkGrayCompareEnable").Checked = false;
                app.Get<CheckBox>("chkGrayRangeEnable").Checked = true;
                app.Get<NumericUpDown>("numericGrayscaleMax").Value = 255;
                Detect(app, "Found: 1", "OK");
                // With the halves reading 170 and 230, a gray-range minimum of 210 makes the range
                // check reject the part.
                app.Get<NumericUpDown>("numericGrayscaleMin").Value = 210;
                Detect(app, "All candidates NOK by upper/lower gray test", "NOK");
            });
        }

        [Fact]
        public void Polygon_polarity_method_1_rejects_and_method_2_turns_the_part()
        {
            App.Run(app =>
            {
                // Left half (where the measured edge starts) darker than the right half.
                Scene.Save(g => { Scene.Box(g, 900, 500, 400, 250, 0, 230); Scene.Box(g, 800, 500, 200, 250, 0, 170); });
                app.Start();
                // With side-by-side polarity on and its default method, a darker left half turns
                // the part by 180 degrees rather than rejecting it.
                app.Get<CheckBox>("chkSideBySideEnable").Checked = true;
                Detect(app, "Found: 1", "OK");
                Assert.Equal("Angle: 180.0 °", app.Text("lblAngle"));
                // prt_method1 rejects the same darker-left part instead of turning it.
                app.Get<RadioButton>("prt_method1").Checked = true;
                Detect(app, "All candidates NOK by upper/lower gray test", "NOK");
                // Swapping the grays makes the left half the brighter one, which passes method 1
                // and keeps the angle at 0.
                Scene.Save(g => { Scene.Box(g, 900, 500, 400, 250, 0, 170); Scene.Box(g, 800, 500, 200, 250, 0, 230); });
                Detect(app, "Found: 1", "OK");
                Assert.Equal("Angle: 0.0 °", app.Text("lblAngle"));
            });
        }

        [Fact]
        public void Fiducial_nearest_the_roi_centre_with_and_without_gray_filter()
        {
            App.Run(app =>
            {
                Scene.Save(g =>
                {
                    // The circle at (850, 600) has gray 150, and those at (600, 900) and (1450,
                    // 600) have gray 230. The first is nearest the centre and is picked; 50 px to
                    // the right gives +0.980 mm.
                    g.FillEllipse(Scene.Gray(150), 850 - 75, 600 - 75, 150, 150);
                    g.FillEllipse(Scene.Gray(230), 600 - 75, 900 - 75, 150, 150);
                    g.FillEllipse(Scene.Gray(230), 1450 - 75, 600 - 75, 150, 150);
                });
                app.Start();
                app.Get<ComboBox>("cmbPartType").Text = "Fiducial";
                Detect(app, "Fiducial find", "OK");
                Assert.Equal("X: +0.980 mm", app.Text("lblPickXmm"));
                Assert.Equal("Y: 0.000 mm", app.Text("lblPickYmm"));
                // A gray minimum of 160 drops the gray-150 circle. Of the two left, (600, 900) is
                // 360 px from the centre against 650 px for (1450, 600), hence the -4.020 and
                // -6.000 mm read below.
                app.Get<CheckBox>("chkFiducialGrayEnable").Checked = true;
                app.Get<NumericUpDown>("numFiducialGrayMin").Value = 160;
                Detect(app, "Fiducial find", "OK");
                Assert.Equal("X: -4.020 mm", app.Text("lblPickXmm"));
                Assert.Equal("Y: -6.000 mm", app.Text("lblPickYmm"));
                // Setting numFiducialRoiX to 5 leaves no accepted circle. The pick labels fall
                // back to "X: -" and "Y: -", and resultF becomes NOK.
                app.Get<NumericUpDown>("numFiducialRoiX").Value = 5;
                Detect(app, "Fiducial not found", "NOK");
                Assert.Equal(("X: -", "Y: -", "NOK"), (app.Text("lblPickXmm"), app.Text("lblPickYmm"), app.Field<string>("resultF")));
            });
        }

        [Fact]
        public void Corner_is_the_intersection_of_the_two_edges()
        {
            App.Run(app =>
            {
                // The box spans x 700 to 1400 and y 200 to 700. The reported point, about 100 px
                // left of and below the centre, is the box corner at (700, 700).
                Scene.Save(g => Scene.Box(g, 1050, 450, 700, 500));
                app.Start();
                app.Get<ComboBox>("cmbPartType").Text = "Corner detection";
                Detect(app, "Corner found", "OK");
                Assert.Equal("X: -2.020 mm", app.Text("lblPickXmm"));
                Assert.Equal("Y: -1.980 mm", app.Text("lblPickYmm"));
                // A box the full frame height has no horizontal edge in view, so no corner can be
                // formed.
                Scene.Save(g => Scene.Box(g, 1050, 600, 700, 1200));
                Detect(app, "Edge(s) not found", "NOK");
                Assert.Equal(("X: -", "Y: -", "NOK"), (app.Text("lblPickXmm"), app.Text("lblPickYmm"), app.Field<string>("resultF")));
            });
        }

        [Fact]
        public void Edge_gives_the_longest_vertical_or_horizontal_line()
        {
            App.Run(app =>
            {
                // The box spans x 900 to 1500 over the full height, so its left side at x 900 is
                // the vertical edge in view. That is 100 px right of the centre, read at -90
                // degrees.
                Scene.Save(g => Scene.Box(g, 1200, 600, 600, 1200));
                app.Start();
                app.Get<ComboBox>("cmbPartType").Text = "Edge detection";
                Detect(app, "Edge found", "OK");
                Assert.Equal("X: +1.980 mm", app.Text("lblPickXmm"));
                Assert.Equal("Angle: -90.0°", app.Text("lblAngle"));
                // Horizontal mode finds nothing in this scene, since the box has no top or bottom
                // edge inside the frame.
                app.Get<RadioButton>("radioEdgeHorizontal").Checked = true;
                Detect(app, "No edge found", "NOK");
                // This box fills x 0 to 1600 and y 0 to 500. Its bottom edge at y 500, 100 px
                // above the centre, is the horizontal edge, read at 0 degrees.
                Scene.Save(g => Scene.Box(g, 800, 250, 1600, 500));
                Detect(app, "Edge found", "OK");
                Assert.Equal("Y: +2.020 mm", app.Text("lblPickYmm"));
                Assert.Equal("Angle: 0.0°", app.Text("lblAngle"));
            });
        }
    }
}
