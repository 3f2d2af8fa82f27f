using System.Reflection;
using System.Runtime.ExceptionServices;
using Visual_components.Properties;

namespace Visual_components.Tests
{
    /// <summary>
    /// Runs Form1 as Program does, on a UI thread of its own, in a working folder of its own that
    /// holds the stand-in camera's scenes, and answers its dialogs in turn.
    /// </summary>
    internal sealed class App : IDisposable
    {
        /// <summary>
        /// Each App gets a fresh temp folder, so scenes and profiles written by one test never
        /// reach another.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "vc-" + Guid.NewGuid().ToString("N"));
        public Form1 Form = null!;
        public readonly List<string> Dialogs = new List<string>();
        private readonly Queue<Action<Form>> _answers = new Queue<Action<Form>>();
        private readonly HashSet<Form> _seen = new HashSet<Form>();
        /// <summary>
        /// A WinForms timer ticks through the message loop, which a modal ShowDialog keeps running.
        /// That lets dialogs be answered while the code that opened them is still blocked.
        /// </summary>
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };

        public App()
        {
            Directory.CreateDirectory(Dir);
            Environment.CurrentDirectory = Dir;
            // Saved user settings are reset so that values left by an earlier test don't change
            // what the form loads.
            Settings1.Default.Reset();
            Settings.Default.Reset();
            _timer.Tick += (s, e) => AnswerDialogs();
            _timer.Start();
        }

        /// <summary>Runs body on a new STA thread, as Program runs the form, rethrowing its failure.</summary>
        public static void Run(Action<App> body)
        {
            Exception? error = null;
            var t = new Thread(() =>
            {
                try { using var app = new App(); body(app); }
                catch (Exception ex) { error = ex; }
            });
            // WinForms forms and dialogs need a single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            // Rethrows on the test thread with the original stack trace, so the test fails with
            // the body's own exception.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public Form1 Start()
        {
            Form = new Form1();
            Form.Show();
            // Lets the handlers queued by Show run before the test reads the form.
            Application.DoEvents();
            return Form;
        }

        /// <summary>Queues what to do with the next dialogs, in the order they open.</summary>
        public void Answer(params Action<Form>[] steps)
        {
            foreach (var s in steps) _answers.Enqueue(s);
        }

        public static Action<Form> Press(string button) => dlg => Button(dlg, button).PerformClick();

        public static Action<Form> Type(string text, string button = "OK") => dlg =>
        {
            dlg.Controls.OfType<TextBox>().First().Text = text;
            Button(dlg, button).PerformClick();
        };

        private void AnswerDialogs()
        {
            foreach (var f in Application.OpenForms.Cast<Form>().ToList())
            {
                // _seen.Add returns false for a dialog already handled, so each dialog is answered
                // once even though it stays open across ticks.
                if (!f.Modal || !_seen.Add(f)) continue;
                Dialogs.Add(f.Text);
                // A dialog with no queued answer is cancelled, so an unexpected one cannot hang
                // the test.
                if (_answers.Count > 0) _answers.Dequeue()(f);
                else f.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Mnemonic markers are dropped, so a button labelled "&amp;OK" matches "OK".
        /// </summary>
        public static Button Button(Form f, string text) =>
            All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == text);

        private static IEnumerable<Control> All(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Single throws when no control, or more than one, has the name.
        /// </summary>
        public T Get<T>(string name) where T : Control => (T)Form.Controls.Find(name, true).Single();

        public string Text(string name) => Get<Control>(name).Text;

        public void Click(string name) => Get<Button>(name).PerformClick();

        /// <summary>Clicks the picture where image pixel (x, y) is shown (SizeMode Zoom).</summary>
        public void ClickImage(int x, int y)
        {
            var pb = Get<PictureBox>("pictureBox1");
            var img = pb.Image.Size;
            // For example, a 1600x1200 image in an 800x700 box gives scale 0.5, offX 0 and offY
            // 50, so pixel (900, 500) is clicked at (450, 300).
            float scale = Math.Min((float)pb.ClientSize.Width / img.Width, (float)pb.ClientSize.Height / img.Height);
            int offX = (pb.ClientSize.Width - (int)(img.Width * scale)) / 2;
            int offY = (pb.ClientSize.Height - (int)(img.Height * scale)) / 2;
            var args = new MouseEventArgs(MouseButtons.Left, 1, offX + (int)Math.Ceiling(x * scale), offY + (int)Math.Ceiling(y * scale), 0);
            // OnMouseClick is protected, so it is called through reflection to raise MouseClick
            // without a real mouse.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(pb, new object[] { args });
        }

        /// <summary>Calls a private member of the form, as its own code does.</summary>
        public object? Call(string method, params object?[] args) => Invoke(Form, method, args);

        public static object? Invoke(object target, string method, params object?[] args)
        {
            var type = target as Type ?? target.GetType();
            var m = type.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            try { return m.Invoke(target is Type ? null : target, args); }
            catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException!).Throw(); throw; }
        }

        public T Field<T>(string name) =>
            (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(Form)!;

        public void SetField(string name, object? value) =>
            typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(Form, value);

        /// <summary>Lets the form handle its messages until done() or the time runs out.</summary>
        public static bool Pump(Func<bool> done, int ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
            return done();
        }

        public void Dispose()
        {
            _timer.Dispose();
            if (Form != null && !Form.IsDisposed) { Form.Close(); Form.Dispose(); }
            Application.DoEvents();
            // A folder still in use is left behind rather than failing the test.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
