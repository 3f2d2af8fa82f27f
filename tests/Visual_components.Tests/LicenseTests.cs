/*
 * Checks the trial and licence records that the app keeps in two places: an encrypted file at
 * Form1.HiddenLicenseFilePath and a JSON string under a current-user registry value. They are
 * checked through the label and dialogs shown at start-up and through LicenseHelper directly. The
 * constructor wipes both records, so each test begins as a first run. Write plants records with
 * chosen first-run dates, and Start runs the app and returns the licence label text. The 30-day
 * trial counts from the earlier of the two first-run dates.
 */
using System.Text.Json;
using Microsoft.Win32;

namespace Visual_components.Tests
{
    /// <summary>Each test starts with no licence record in either place (run.sh gives the tests a HOME of their own).</summary>
    public class LicenseTests
    {
        const string Key = @"SOFTWARE\PrivoZo", Value = "LicenseInfo";
        static string FilePath => Form1.HiddenLicenseFilePath;

        /// <summary>
        /// xUnit builds a new instance for every test, so this wipe runs before each one.
        /// </summary>
        public LicenseTests() => Clear();

        static void Clear()
        {
            // Attributes are reset first because a read-only file cannot be deleted. A missing
            // registry key or value is ignored.
            if (File.Exists(FilePath)) { File.SetAttributes(FilePath, FileAttributes.Normal); File.Delete(FilePath); }
            using var k = Registry.CurrentUser.OpenSubKey(Key, true);
            k?.DeleteValue(Value, false);
        }

        /// <summary>
        /// Returns null when the key or the value is absent, or when the value is not a string.
        /// </summary>
        static string? Reg() { using var k = Registry.CurrentUser.OpenSubKey(Key); return k?.GetValue(Value) as string; }
        static void SetReg(string v) { using var k = Registry.CurrentUser.CreateSubKey(Key); k.SetValue(Value, v); }
        static string? Hidden() => LicenseHelper.DecryptFromFile(FilePath);
        /// <summary>
        /// Only for records known to exist, since a null json makes the deserializer throw.
        /// </summary>
        static LicenseFile Rec(string? json) => JsonSerializer.Deserialize<LicenseFile>(json!)!;

        /// <summary>Trial records as the program writes them, first run set back.</summary>
        static void Write(int fileDaysAgo, int regDaysAgo)
        {
            // Both records carry this machine's hardware id, so only the first-run date differs
            // between them.
            string J(int d) => JsonSerializer.Serialize(new LicenseFile { HardwareId = LicenseHelper.GetHardwareId(), FirstRun = DateTime.Now.AddDays(-d) });
            LicenseHelper.EncryptToFile(J(fileDaysAgo), FilePath);
            SetReg(J(regDaysAgo));
        }

        /// <summary>
        /// Also asserts that a running trial opens no dialog and shows the licensing button 10 px
        /// to the right of the label.
        /// </summary>
        static string Start()
        {
            string info = "";
            App.Run(app =>
            {
                Scene.Save(g => { });
                app.Start();
                var (lbl, btn) = (app.Get<Label>("lblLicenceInfo"), app.Get<Button>("btnLicensing"));
                info = lbl.Text;
                Assert.Empty(app.Dialogs);
                Assert.True(btn.Visible);
                Assert.Equal(lbl.Right + 10, btn.Left);
            });
            return info;
        }

        [Fact]
        public void First_run_writes_the_trial_to_both_places_and_later_runs_count_down_from_the_earliest()
        {
            var before = DateTime.Now;
            // Nothing exists yet, so this start writes both records with a first-run time between
            // before and now.
            Assert.Equal("Trial: 30 days left", Start());
            string? file = Hidden(), reg = Reg();
            foreach (var r in new[] { Rec(file), Rec(reg) })
            {
                Assert.Equal(LicenseHelper.GetHardwareId(), r.HardwareId);
                Assert.Equal("", r.LicenseKey);
                Assert.False(r.Licensed);
                Assert.InRange(r.FirstRun, before, DateTime.Now);
            }
            // The file holds the record only in encrypted form, so the field name never appears in
            // its raw text.
            Assert.DoesNotContain("HardwareId", File.ReadAllText(FilePath));

            // A second start finds both records and rewrites neither of them.
            Assert.Equal("Trial: 30 days left", Start());
            Assert.Equal(file, Hidden());
            Assert.Equal(reg, Reg());
            // File 10 days old and registry 3 days old: the earlier date wins, so 30 - 10 = 20
            // days. The swapped pair below gives the same count.
            Write(10, 3);
            Assert.Equal("Trial: 20 days left", Start());
            Write(3, 10);
            Assert.Equal("Trial: 20 days left", Start());
        }

        [Fact]
        public void An_expired_trial_shows_the_message_then_the_licence_dialog_and_exits()
        {
            // Both first runs are set 40 days back, past the 30-day trial. The finally block wipes
            // these expired records even when an assertion fails.
            try
            {
                Write(40, 40);
                string? id = null;
                App.Run(app =>
                {
                    Scene.Save(g => { });
                    // The first handler presses OK on the expiry message. The second reads the
                    // hardware id from the licence dialog and cancels it.
                    app.Answer(App.Press("OK"), dlg => { id = ((LicenseDialog)dlg).txtHardwareId.Text; dlg.DialogResult = DialogResult.Cancel; });
                    var form = app.Start();
                    Assert.Equal(new[] { "License Required", "Licensing" }, app.Dialogs);
                    // After the cancel the app does not keep running: the form ends disposed or
                    // hidden.
                    Assert.True(App.Pump(() => form.IsDisposed || !form.Visible));
                });
                Assert.Equal(LicenseHelper.GetHardwareId(), id);
            }
            finally { Clear(); }
        }

        [Fact]
        public void The_licensing_button_refuses_an_empty_and_a_wrong_key_and_writes_nothing()
        {
            // The fixed seed makes the wrong key the same 256 bytes on every run.
            var wrong = new byte[256];
            new Random(7).NextBytes(wrong);
            var log = new List<string>();
            string? id = null;
            App.Run(app =>
            {
                Scene.Save(g => { });
                app.Start();
                // These are the records written by this start; they are compared again after the
                // refused keys.
                string? file = Hidden(), reg = Reg();
                // Keys are tried once the dialog runs, so the timer answers the messages.
                app.Answer(dlg => dlg.BeginInvoke(new Action(() =>
                {
                    id = ((LicenseDialog)dlg).txtHardwareId.Text;
                    // Tries the empty key, then the random one. After each attempt the log records
                    // the dialog count, the dialog result and whether the dialog is visible.
                    foreach (var key in new[] { "", Convert.ToBase64String(wrong) })
                    {
                        dlg.Controls.Find("txtLicenseKey", false)[0].Text = key;
                        App.Button(dlg, "Activate").PerformClick();
                        log.Add($"{app.Dialogs.Count} {dlg.DialogResult} {dlg.Visible}");
                    }
                    dlg.DialogResult = DialogResult.Cancel;
                })), App.Press("OK"), App.Press("OK"));
                app.Click("btnLicensing");
                Assert.Equal(new[] { "Licensing", "Licensing", "Licensing" }, app.Dialogs);
                // Each refusal has shown one more dialog, and the licence dialog is still open
                // with no result.
                Assert.Equal(new[] { "2 None True", "3 None True" }, log);
                Assert.Equal(file, Hidden());
                Assert.Equal(reg, Reg());
                // The stored record still reads as unlicensed.
                Assert.False(Rec(file).Licensed);
            });
            Assert.Equal(LicenseHelper.GetHardwareId(), id);
        }

        [Fact]
        public void The_hardware_id_is_stable_and_a_missing_or_damaged_file_reads_as_null()
        {
            string id = LicenseHelper.GetHardwareId();
            // The id is 32 uppercase hex digits and is the same on every call.
            Assert.Matches("^[0-9A-F]{32}$", id);
            Assert.Equal(id, LicenseHelper.GetHardwareId());
            // The path is in a directory that does not exist yet, so the first read finds no file.
            // The round trip after it shows that EncryptToFile creates the directory.
            string path = Path.Combine(Path.GetTempPath(), "vc-" + Guid.NewGuid(), "x.dat");
            Assert.Null(LicenseHelper.DecryptFromFile(path));
            LicenseHelper.EncryptToFile("text", path);
            Assert.Equal("text", LicenseHelper.DecryptFromFile(path));
            var data = File.ReadAllBytes(path);
            // Flipping one byte mid-file, and replacing the file with 8 junk bytes, must each read
            // as null rather than throw.
            data[data.Length / 2] ^= 0xFF;
            File.SetAttributes(path, FileAttributes.Normal);
            foreach (var bad in new[] { data, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 } })
            {
                File.WriteAllBytes(path, bad);
                Assert.Null(LicenseHelper.DecryptFromFile(path));
            }
            Directory.Delete(Path.GetDirectoryName(path)!, true);
        }
    }
}
