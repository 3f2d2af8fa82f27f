/*
 * Drives the click tools of the form on a 400x300 image that holds a 200x200 box of gray 200 at
 * its centre, clicking image pixels directly. Calibration, distance and brightness results are
 * read from the status label. The crosshair, part-type groups and enable boxes are checked through
 * the shown image and the state of the controls.
 */
using System.Text.Json;
using Visual_components.Properties;

namespace Visual_components.Tests
{
    /// <summary>Calibration, measuring, crosshair and the switches of the form, clicked as a user does.</summary>
    public class ToolTests
    {
        // A small scene, shown enlarged, so that every image pixel can be clicked exactly.
        private static void SmallScene() => Scene.Save(g => Scene.Box(g, 200, 150, 200, 200, 0, 200), 0, 400, 300);

        [Fact]
        public void Calibrate_from_two_clicks_and_the_typed_distance()
        {
            App.Run(app =>
            {
                SmallScene();
                app.Start();
                app.Click("btnCalibrate");
                app.ClickImage(100, 150);
                // Cancelling the distance prompt, like the negative -4 below, leaves the
                // calibration unchanged and reports it as invalid.
                app.Answer(App.Press("Cancel"));
                app.ClickImage(300, 150);
                Assert.Equal("Calibration cancelled/invalid", app.Text("lblStatus"));

                app.Click("btnCalibrate");
                app.ClickImage(100, 150);
                app.Answer(App.Type("-4"));
                app.ClickImage(300, 150);
                Assert.Equal("Calibration cancelled/invalid", app.Text("lblStatus"));

                app.Click("btnCalibrate");
                app.ClickImage(100, 150);
                app.Answer(App.Type("5"));
                app.ClickImage(300, 150);
                // The two clicks are 200 px apart, so 5 mm / 200 px gives 0.025 mm/px. This is
                // stored in settings and saved as the camera 0 profile at 400x300.
                Assert.Equal("Calibrated: 0.025000 mm/px", app.Text("lblStatus"));
                Assert.Equal(0.025, Settings.Default.MmPerPixel);
                var saved = JsonSerializer.Deserialize<List<CameraProfile>>(File.ReadAllText("camera_profiles.json"))!.Single();
                Assert.Equal((0, 400, 300, 0.025), (saved.CameraIndex, saved.ResolutionWidth, saved.ResolutionHeight, saved.CalibrationValue));
            });
        }

        [Fact]
        public void Measure_distance_and_brightness()
        {
            App.Run(app =>
            {
                SmallScene();
                app.Start();
                app.Click("btnMeasureDistance");
                app.ClickImage(100, 200);
                Assert.Equal("Select second point for measurement.", app.Text("lblStatus"));
                app.ClickImage(250, 100);
                // From (100, 200) to (250, 100) is 150 px right and 100 px up, which at 0.02 mm/px
                // is 3 and 2 mm. The length is √13 ≈ 3.606 and atan(2/3) ≈ 33.7°, so Y counts
                // upward.
                Assert.Equal("ΔX: +3.000 mm, ΔY: +2.000 mm, Len: 3.606 mm, Angle: 33.7°", app.Text("lblStatus"));

                app.Click("btnMeasureBrightness");
                app.ClickImage(200, 150);
                // The clicked point lies inside the box painted at gray 200.
                Assert.Equal("Grayscale at ROI: 200.0", app.Text("lblStatus"));
                app.Get<NumericUpDown>("numMinArea").Value = 10; // min area (mm²), the part is 4 × 4 mm
                app.Get<NumericUpDown>("numMinSize").Value = 3;  // min size (mm)
                // At 0.02 mm/px the box is 4 x 4 mm, or 16 mm², which is above both limits, so it
                // is the one part found.
                app.Click("btnSnap");
                Assert.Equal("Found: 1", app.Text("lblStatus"));
                Assert.Equal("OK", app.Text("lblOkNok"));
            });
        }

        [Fact]
        public void Crosshair_part_type_groups_and_enable_boxes()
        {
            App.Run(app =>
            {
                SmallScene();
                app.Start();
                app.Click("btnSnapOnly");
                Bitmap Shown() => (Bitmap)app.Get<PictureBox>("pictureBox1").Image;
                app.Get<CheckBox>("chkCrosshair").Checked = true;
                // (200, 10) lies on the vertical centre line but above the box, so it is blue with
                // the crosshair and background gray 40 without it.
                Assert.Equal(Color.FromArgb(0, 0, 255), Shown().GetPixel(200, 10));
                app.Get<CheckBox>("chkCrosshair").Checked = false;
                Assert.Equal(Color.FromArgb(40, 40, 40), Shown().GetPixel(200, 10));

                var combo = app.Get<ComboBox>("cmbPartType");
                string Visible() => string.Join(",", new[] { "groupBox2", "groupBox3", "groupBox4" }.Where(n => app.Get<GroupBox>(n).Visible));
                // Only the group for the selected part type is shown; Polygon object shows
                // groupBox2.
                Assert.Equal("groupBox2", Visible());
                combo.Text = "Fiducial";
                Assert.Equal("groupBox3", Visible());
                combo.Text = "Corner detection";
                Assert.Equal("groupBox4", Visible());
                // The edge direction radio is enabled only for Edge detection.
                Assert.False(app.Get<RadioButton>("radioEdgeVertical").Enabled);
                combo.Text = "Edge detection";
                Assert.True(app.Get<RadioButton>("radioEdgeVertical").Enabled);

                foreach (var (box, fields) in new[] { ("chkGrayCompareEnable", "radioTOP,radioBOT"), ("chkSideBySideEnable", "prt_method1,prt_method2"),
                    ("chkGrayRangeEnable", "numericGrayscaleMin,numericGrayscaleMax"), ("chkFiducialGrayEnable", "numFiducialGrayMin,numFiducialGrayMax") })
                {
                    // Each box is checked and then unchecked, and both of its fields must follow
                    // it each way.
                    foreach (bool on in new[] { true, false })
                    {
                        app.Get<CheckBox>(box).Checked = on;
                        Assert.All(fields.Split(','), f => Assert.Equal(on, app.Get<Control>(f).Enabled));
                    }
                }
            });
        }
    }
}
