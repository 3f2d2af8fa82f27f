/*
 * Runs the form end to end against image and JSON files written to the working directory, and
 * checks that parameters, camera profiles, the camera index and window settings survive saving,
 * loading and a restart. Each test writes its scene and any JSON before app.Start, because the
 * form reads them as it starts. A dialog's answer is set with app.Answer before the click that
 * raises that dialog.
 */
using System.Text.Json;

namespace Visual_components.Tests
{
    /// <summary>Parameters, cameras and the window, kept in files and settings across runs.</summary>
    public class SettingsTests
    {
        [Fact]
        public void Save_load_and_default_parameters()
        {
            App.Run(app =>
            {
                Scene.Save(g => { });
                // The seeded values differ from the defaults (140 and Polygon object), so a
                // successful load can be told apart from them.
                File.WriteAllText("vision_params.json", "{\"Polygon_Threshold\":170,\"OBJECT_TYPE\":\"Fiducial\"}");
                app.Start();
                var threshold = app.Get<NumericUpDown>("numThreshold");
                app.Answer(App.Press("Yes"));
                app.Click("btnLoadParams");
                Assert.Equal(170, threshold.Value);
                Assert.Equal("Fiducial", app.Text("cmbPartType"));

                threshold.Value = 150;
                app.Answer(App.Press("Yes"));
                app.Click("btnSaveParams");
                Assert.Equal(150, JsonSerializer.Deserialize<VisionParams>(File.ReadAllText("vision_params.json"))!.Polygon_Threshold);
                // Setting 160 after the save and then loading shows that the value comes back from
                // the file (150), not from the control.
                threshold.Value = 160;
                app.Answer(App.Press("Yes"));
                app.Click("btnLoadParams");
                Assert.Equal(150, threshold.Value);

                // Answering No leaves 150 in place; only the Yes run resets both the threshold and
                // the part type.
                app.Answer(App.Press("No"));
                app.Click("btnDefaultParams");
                Assert.Equal(150, threshold.Value);
                app.Answer(App.Press("Yes"));
                app.Click("btnDefaultParams");
                Assert.Equal(140, threshold.Value);
                Assert.Equal("Polygon object", app.Text("cmbPartType"));
            });
        }

        [Fact]
        public void Camera_index_switches_camera_resolution_and_calibration()
        {
            App.Run(app =>
            {
                Scene.Save(g => { });
                // Camera 1 gets its own 800x600 image with a box at (500, 300), which is 100 px
                // right of the image centre (400, 300).
                Scene.Save(g => Scene.Box(g, 500, 300, 160, 160), 1, 800, 600);
                File.WriteAllText("camera_profiles.json", "[{\"CameraIndex\":1,\"ResolutionWidth\":800,\"ResolutionHeight\":600,\"CalibrationValue\":0.05}]");
                app.Start();
                var index = app.Get<NumericUpDown>("numericUpDownCameraIndex");
                index.Value = 1;
                Assert.Equal("Camera index set to 1 (800x600), Calib: 0.050000 mm/px", app.Text("lblStatus"));
                Assert.Equal(1, Settings1.Default.CameraIndex);
                app.Click("btnSnap");
                // 100 px at the profile's 0.05 mm/px gives +5.000 mm, so the calibration switched
                // along with the index.
                Assert.Equal("X: +5.000 mm", app.Text("lblPickXmm"));

                // Index 2 has neither a profile nor an image, so an error dialog is expected;
                // Dialogs records its title.
                app.Answer(App.Press("OK"));
                index.Value = 2;
                Assert.Equal("Camera index 2 not available!", app.Text("lblStatus"));
                Assert.Equal(new[] { "Camera Error" }, app.Dialogs);
            });
        }

        [Fact]
        public void Camera_profiles_dialog_keeps_changes_on_ok_and_discards_them_on_cancel()
        {
            App.Run(app =>
            {
                Scene.Save(g => { });
                File.WriteAllText("camera_profiles.json", "[{\"CameraIndex\":0,\"ResolutionWidth\":1600,\"ResolutionHeight\":1200,\"CalibrationValue\":0.02}]");
                app.Start();
                // This snapshot lets the cancelled run be shown to leave the file byte for byte
                // unchanged.
                var before = File.ReadAllText("camera_profiles.json");
                app.Answer(dlg =>
                {
                    App.Button(dlg, "Add").PerformClick();
                    App.Button(dlg, "Add").PerformClick();
                    var grid = (DataGridView)dlg.Controls.Find("gridProfiles", true).Single();
                    grid.Rows[0].Cells["CalibrationValue"].Value = 0.5;
                    App.Button(dlg, "Cancel").PerformClick();
                });
                app.Click("btnCameraProfiles");
                Assert.Equal(0.02, app.Field<List<CameraProfile>>("cameraProfiles").Single().CalibrationValue);
                Assert.Equal(before, File.ReadAllText("camera_profiles.json"));

                app.Answer(dlg =>
                {
                    App.Button(dlg, "Add").PerformClick();
                    App.Button(dlg, "Add").PerformClick();
                    var grid = (DataGridView)dlg.Controls.Find("gridProfiles", true).Single();
                    grid.Rows[0].Cells["CalibrationValue"].Value = 0.04;
                    // With row 1 selected, Remove drops the first added row. The expected indexes
                    // 0 and 2 show that the added rows were numbered 1 and 2 and took 0.02.
                    grid.CurrentCell = grid.Rows[1].Cells[0];
                    App.Button(dlg, "Remove").PerformClick();
                    App.Button(dlg, "OK").PerformClick();
                });
                app.Click("btnCameraProfiles");
                var kept = app.Field<List<CameraProfile>>("cameraProfiles");
                Assert.Equal(new[] { (0, 0.04), (2, 0.02) }, kept.Select(p => (p.CameraIndex, p.CalibrationValue)));
                Assert.Equal(new[] { 0, 2 }, JsonSerializer.Deserialize<List<CameraProfile>>(File.ReadAllText("camera_profiles.json"))!.Select(p => p.CameraIndex));
            });
        }

        [Fact]
        public void Hide_controls_and_window_place_are_kept_across_a_restart()
        {
            App.Run(app =>
            {
                Scene.Save(g => { });
                app.Start();
                app.Get<CheckBox>("chkHideControls").Checked = true;
                Assert.False(app.Get<Panel>("panel5").Visible);
                app.Form.Bounds = new Rectangle(30, 40, 1200, 800);
                app.Form.Close();
                // Reload rereads the persisted settings and drops in-memory values, so the second
                // start sees only what was stored on Close.
                Settings1.Default.Reload();

                app.Start();
                Assert.True(app.Get<CheckBox>("chkHideControls").Checked);
                Assert.False(app.Get<Panel>("panel5").Visible);
                Assert.False(app.Get<Panel>("panel6").Visible);
                Assert.Equal(new Rectangle(30, 40, 1200, 800), app.Form.Bounds);
                // Unchecking must bring the panel back, so its hiding follows the box.
                app.Get<CheckBox>("chkHideControls").Checked = false;
                Assert.True(app.Get<Panel>("panel5").Visible);
            });
        }
    }
}
