using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Visual_components.Tests
{
    /// <summary>Paints scenes for the stand-in camera: light shapes on a dark background.</summary>
    internal static class Scene
    {
        public const int W = 1600, H = 1200;

        public static void Save(Action<Graphics> draw, int camera = 0, int w = W, int h = H)
        {
            using var bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.FromArgb(40, 40, 40));
                draw(g);
            }
            bmp.Save($"camera{camera}.png", ImageFormat.Png);
        }

        public static Brush Gray(int v) => new SolidBrush(Color.FromArgb(v, v, v));

        /// <summary>A filled w×h box centred on (cx, cy), turned by angle degrees (clockwise on screen).</summary>
        public static void Box(Graphics g, float cx, float cy, float w, float h, float angle = 0, int gray = 220)
        {
            var state = g.Save();
            g.TranslateTransform(cx, cy);
            g.RotateTransform(angle);
            g.FillRectangle(Gray(gray), -w / 2, -h / 2, w, h);
            g.Restore(state);
        }
    }
}
