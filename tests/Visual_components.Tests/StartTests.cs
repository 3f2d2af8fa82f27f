/*
 * Checks a first run: the form opens the 1600x1200 image, and a snap finds the bright box and
 * reports OK with its offset and angle.
 */
namespace Visual_components.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_opens_the_camera_and_snap_and_detect_finds_the_part()
        {
            App.Run(app =>
            {
                Scene.Save(g => Scene.Box(g, 900, 500, 400, 250));
                app.Start();
                Assert.Equal("Camera OK: 1600 x 1200", app.Text("lblStatus"));
                Assert.Equal("Polygon object", app.Text("cmbPartType"));
                app.Click("btnSnap");
                Assert.Equal(Color.FromArgb(0, 255, 0), ((Bitmap)app.Get<PictureBox>("pictureBox1").Image).GetPixel(900, 500));
                Assert.Equal("OK", app.Text("lblOkNok"));
                // The box centre (900, 500) is 100 px right of and above the image centre (800,
                // 600), which at 0.02 mm/px is +2.000 mm each way.
                Assert.Equal("X: +2.000 mm", app.Text("lblPickXmm"));
                Assert.Equal("Y: +2.000 mm", app.Text("lblPickYmm"));
                Assert.Equal("Angle: 0.0 °", app.Text("lblAngle"));
            });
        }
    }
}
