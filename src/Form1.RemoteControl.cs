/*
 * Lets an outside controller drive the vision form over TCP or a serial port, and also switches
 * cameras, checks the license or trial, and lays out the window. start_listening opens the chosen
 * transport and starts a background thread. The thread reads one line at a time and hands each
 * line to HandleCommand, along with a callback that writes the reply back on the same connection.
 * PARAM: commands are checked pair by pair with IsValidParameter before ParseParams changes
 * myParams; DETECT runs SnapAndDetect on the UI thread and then reads the resultF/X/Y/D fields.
 * The shared _listening flag keeps the reader loops running, and UpdateStatus reads it to stay
 * quiet after a stop.
 */
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using Microsoft.VisualBasic;
using System.Net;
using System.Net.Sockets;
using System.IO.Ports;
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;

namespace Visual_components
{
    public partial class Form1 : Form
    {
        // Parameter parsing
        private VisionParams ParseParams(string paramStr, VisionParams current)
        {
            // Splits on ';' and then on '=', writes each recognised value into current, and
            // returns current. For example, "Polygon_Threshold=120;Edge_Vertical=true" sets two
            // fields and leaves every other field as it was. A value that fails to parse throws,
            // so HandleCommand runs IsValidParameter on every pair before calling this.
            var pairs = paramStr.Split(';');
            foreach (var pair in pairs)
            {
                var kv = pair.Split('=');
                // An empty segment from a trailing ';' and a pair such as "a=b=c" (three parts)
                // are both skipped without an error.
                if (kv.Length != 2) continue;
                string k = kv[0].Trim();
                string v = kv[1].Trim();
                // Keys match case-sensitively, and a key that is not listed below is ignored.
                switch (k)
                {
                    case "CAMERA_INDEX":
                        // int.Parse and double.Parse with no culture argument read the number in
                        // the current culture, so the decimal separator follows the machine's
                        // settings.
                        current.CAMERA_INDEX = int.Parse(v);
                        break;
                    case "OBJECT_TYPE":
                        current.OBJECT_TYPE = v;
                        break;
                    // Polygon
                    case "Polygon_Invert":
                        // bool.Parse accepts "true" or "false" in any letter case, with
                        // surrounding spaces, but not "1" or "0".
                        current.Polygon_Invert = bool.Parse(v);
                        break;
                    case "Polygon_Threshold":
                        current.Polygon_Threshold = int.Parse(v);
                        break;
                    case "Polygon_MinArea":
                        current.Polygon_MinArea = double.Parse(v);
                        break;
                    case "Polygon_MaxArea":
                        current.Polygon_MaxArea = double.Parse(v);
                        break;
                    case "Polygon_MinSize":
                        current.Polygon_MinSize = double.Parse(v);
                        break;
                    case "Polygon_MaxSize":
                        current.Polygon_MaxSize = double.Parse(v);
                        break;
                    case "Polygon_MaxObjectNr":
                        // Unlike the other count-like fields, this one is read as a double.
                        current.Polygon_MaxObjectNr = double.Parse(v);
                        break;
                    case "Polygon_CompareUpDown":
                        current.Polygon_CompareUpDown = bool.Parse(v);
                        break;
                    case "Polygon_TopBrighter":
                        current.Polygon_TopBrighter = bool.Parse(v);
                        break;
                    case "Polygon_PolarityCheck":
                        current.Polygon_PolarityCheck = bool.Parse(v);
                        break;
                    case "Polygon_PolarityRotate":
                        current.Polygon_PolarityRotate = bool.Parse(v);
                        break;
                    case "Polygon_GrayScaleMin":
                        current.Polygon_GrayScaleMin = int.Parse(v);
                        break;
                    case "Polygon_GrayScaleMax":
                        current.Polygon_GrayScaleMax = int.Parse(v);
                        break;
                    case "Polygon_ShowAngles":
                        current.Polygon_ShowAngles = bool.Parse(v);
                        break;
                    // Fiducial
                    case "Fiducial_Invert":
                        current.Fiducial_Invert = bool.Parse(v);
                        break;
                    case "Fiducial_Threshold":
                        current.Fiducial_Threshold = int.Parse(v);
                        break;
                    case "Fiducial_ROIX":
                        current.Fiducial_ROIX = double.Parse(v);
                        break;
                    case "Fiducial_ROIY":
                        current.Fiducial_ROIY = double.Parse(v);
                        break;
                    case "Fiducial_MinSize":
                        current.Fiducial_MinSize = double.Parse(v);
                        break;
                    case "Fiducial_MaxSize":
                        current.Fiducial_MaxSize = double.Parse(v);
                        break;
                    case "Fiducial_GrayScale":
                        current.Fiducial_GrayScale = bool.Parse(v);
                        break;
                    case "Fiducial_GrayScaleMin":
                        current.Fiducial_GrayScaleMin = int.Parse(v);
                        break;
                    case "Fiducial_GrayScaleMax":
                        current.Fiducial_GrayScaleMax = int.Parse(v);
                        break;
                    // Edge
                    case "Edge_ROIX":
                        current.Edge_ROIX = double.Parse(v);
                        break;
                    case "Edge_ROIY":
                        current.Edge_ROIY = double.Parse(v);
                        break;
                    case "Edge_ThresholdLowest":
                        current.Edge_ThresholdLowest = int.Parse(v);
                        break;
                    case "Edge_ThresholdHighest":
                        current.Edge_ThresholdHighest = int.Parse(v);
                        break;
                    case "Edge_HoughThreshold":
                        current.Edge_HoughThreshold = int.Parse(v);
                        break;
                    case "Edge_MinLineLength":
                        current.Edge_MinLineLength = int.Parse(v);
                        break;
                    case "Edge_MaxGap":
                        current.Edge_MaxGap = int.Parse(v);
                        break;
                    case "Edge_Vertical":
                        current.Edge_Vertical = bool.Parse(v);
                        break;
                }
            }
            return current;
        }

        // "Setting" button TCP/IP Ethernet ON ,COM Port set
        private void btnCommSettings_Click(object sender, EventArgs e)
        {
            // The dialog is modal, and its result is not checked.
            using (CommSettingsForm dlg = new CommSettingsForm())
            {
                dlg.ShowDialog();
            }
            // Listening always stops after the dialog closes and restarts only if EnableCon is
            // set, so new port settings take effect on both OK and Cancel. Stopping first releases
            // the TCP port or COM port before it is opened again.
            stop_listening();
            if (Settings1.Default.EnableCon)
            {
                start_listening();
            }
        }
        //TCP methods
        private void start_listening()
        {
            // The TCP setting picks the transport: TCP when true, otherwise the serial port named
            // in the settings.
            if (Settings1.Default.TCP)
            {
                int tcpPort = Settings1.Default.TCPport;
                try
                {
                    // IPAddress.Any accepts connections on every network interface of the machine.
                    _tcpListener = new TcpListener(IPAddress.Any, tcpPort);
                    _tcpListener.Start();
                    // The flag must be set before the thread starts, because ListenForClient's
                    // loop and UpdateStatus both check it.
                    _listening = true;
                    lblStatusCon.Text = $"Listening on TCP port {tcpPort}...";
                    // A background thread does not keep the process alive after the form closes.
                    _listenThread = new Thread(ListenForClient);
                    _listenThread.IsBackground = true;
                    _listenThread.Start();
                }
                catch (SocketException ex)
                {
                    // On failure no thread is started and _listening stays false, as
                    // stop_listening left it.
                    MessageBox.Show($"The {tcpPort} has connection issue.\n{ex.Message}",
                                    "TCP connection error.",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
            }
            else if (Settings1.Default.TCP == false)
            {
                string portName = Settings1.Default.COMport;
                try
                {
                    // The line settings are fixed at 9600 baud, no parity, 8 data bits, 1 stop
                    // bit; the peer must use the same ones.
                    _serialPort = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
                    _serialPort.Open();
                    _listening = true;
                    lblStatusCon.Text = $"Listening on {portName}...";
                    _serialThread = new Thread(ListenSerial);
                    _serialThread.IsBackground = true;
                    _serialThread.Start();
                }
                catch (UnauthorizedAccessException ex)
                {
                    // Opening a COM port that another program holds throws
                    // UnauthorizedAccessException, which is reported here.
                    MessageBox.Show($"The {portName} port busy or it has permission issue.\n{ex.Message}",
                                                    "Serial port error",
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Error);
                }
                catch (System.IO.IOException ex)
                {
                    MessageBox.Show($"The {portName} port not available or disconnected.\n{ex.Message}",
                                                    "Serial port error",
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Unknown error the {portName} port opening:\n{ex.Message}",
                                                    "Serial port error",
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Clears the flag first, so the reader loops and UpdateStatus see the stop. Then it closes
        /// each resource, which wakes the blocked threads: Stop makes AcceptTcpClient throw, and
        /// closing the client or serial port ends a pending ReadLine. Every close is wrapped so
        /// that a failure cannot stop the others. The fields are not set to null and the threads
        /// are not joined.
        /// </summary>
        private void stop_listening()
        {
            _listening = false;
            try { _tcpListener?.Stop(); } catch { }
            try { _client?.Close(); } catch { }
            try { _serialPort?.Close(); } catch { }
            lblStatusCon.Text = "Stopped.";
        }

        private void ListenSerial()
        {
            try
            {
                // ReadLine blocks until the port's NewLine text arrives; with the default infinite
                // ReadTimeout it waits as long as it takes.
                while (_listening && _serialPort.IsOpen)
                {
                    string? line = _serialPort.ReadLine();
                    // HandleCommand runs on this serial thread, and each reply goes out through
                    // WriteLine, which adds the port's NewLine.
                    HandleCommand(line, str =>
                    {
                        _serialPort.WriteLine(str);
                    });
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the thread for good; serial listening resumes only when
                // start_listening runs again.
                UpdateStatus("Serial error: " + ex.Message);
            }
        }

        private void ListenForClient()
        {
            try
            {
                // One client at a time; when it disconnects the next one is accepted.
                while (_listening)
                {
                    // AcceptTcpClient blocks until a client connects. The client is stored in
                    // _client so stop_listening can close it and end the read loop below.
                    _client = _tcpListener.AcceptTcpClient();
                    UpdateStatus("Client connected.");
                    using (NetworkStream stream = _client.GetStream())
                    using (StreamReader reader = new StreamReader(stream))
                    using (StreamWriter writer = new StreamWriter(stream) { AutoFlush = true })
                    {
                        string? line;
                        // ReadLine returns null when the client closes the connection, which ends
                        // the inner loop; lines may end in "\n" or "\r\n".
                        while (_listening && (line = reader.ReadLine()) != null)
                        {
                            // Each reply is written with StreamWriter's NewLine,
                            // Environment.NewLine, so "\r\n" on Windows.
                            HandleCommand(line, writer.WriteLine);
                        }
                    }
                    UpdateStatus("Client disconnected.");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the one caused by stop_listening, ends the thread and
                // stops accepting clients.
                UpdateStatus("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on a listener thread, so every control update goes through Invoke. The line is
        /// matched by prefix: PING, PARAM:, and DETECT each send exactly one reply, and any other
        /// line is only logged and gets no reply.
        /// </summary>
        private void HandleCommand(string? line, Action<string> sendReply)
        {
            // Log received
            Invoke(() => { txtReceived.AppendText(line + Environment.NewLine); });

            // StartsWith means "PING anything" is also answered with PONG.
            if (line.StartsWith("PING"))
            {
                sendReply("PONG");
                Invoke(() => { txtResult.AppendText("PONG\n" + Environment.NewLine); });
            }
            else if (line.StartsWith("PARAM:"))
            {
                // Substring(6) drops the six-character "PARAM:" prefix. For example,
                // "PARAM:Polygon_Threshold=120;Polygon_Invert=true;" becomes
                // "Polygon_Threshold=120;Polygon_Invert=true;".
                string paramStr = line.Substring(6).Trim();
                string[] pairs = paramStr.Split(';');
                bool ok = true;
                string errorMsg = "";
                // This validation pass runs before anything is assigned, so one bad pair rejects
                // the whole command and myParams stays untouched. The first failing pair stops the
                // loop, and the error message names only that pair.
                foreach (var pair in pairs)
                {
                    // Empty segments, such as the one after a trailing ';', are skipped here, just
                    // as ParseParams skips them.
                    if (string.IsNullOrWhiteSpace(pair)) continue;
                    var parts = pair.Split('=');
                    if (parts.Length != 2)
                    {
                        ok = false;
                        errorMsg = "Malformed parameter: " + pair;
                        break;
                    }
                    string key = parts[0].Trim();
                    string value = parts[1].Trim();

                    if (!IsValidParameter(key, value))
                    {
                        ok = false;
                        errorMsg = "Invalid or unknown parameter: " + key;
                        break;
                    }
                }
                if (ok)
                {
                    // The same string that passed validation is parsed. The parameters are then
                    // written to a relative file path, which resolves against the process's
                    // current directory.
                    myParams = ParseParams(paramStr, myParams);
                    SaveParams(myParams, "vision_params.json");
                    // The reply goes out before the controls are refreshed, so the sender does not
                    // wait on the UI.
                    sendReply("PARAM_OK");
                    // On the listener thread InvokeRequired is true, so update_UI is marshalled to
                    // the UI thread and this thread waits for it to finish.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new Action(update_UI));
                    }
                    else
                    {
                        update_UI();
                    }
                    Invoke(() => { txtResult.AppendText("PARAM_OK\n" + Environment.NewLine); });
                }
                else
                {
                    // The reply keeps the prefix and the reason together, for example
                    // "PARAM_ERR|Invalid or unknown parameter: Edge_Foo".
                    sendReply("PARAM_ERR|" + errorMsg);
                    Invoke(() => { txtResult.AppendText("PARAM_ERR|" + errorMsg + "\n" + Environment.NewLine); });
                }
            }
            else if (line.StartsWith("DETECT"))
            {
                string result;
                // resultF is reset first, so a detection that does not set it is reported as NOK
                // instead of repeating the previous result.
                resultF = "NOK";
                if (this.InvokeRequired)
                {
                    // Invoke is synchronous, so the result fields below are read only after
                    // SnapAndDetect has finished on the UI thread.
                    this.Invoke(new Action(() =>
                            {
                                // perform image processing
                                SnapAndDetect();
                            }));
                }
                else
                {
                    // perform image processing
                    SnapAndDetect();
                }

                // A success reply has the form "RESULT|" + resultF;resultX;resultY;resultD, with a
                // trailing ';'. A failure is just "RESULT|NOK".
                if (resultF == "NOK")
                {
                    result = "RESULT|NOK";
                }
                else
                {
                    // Use the variables used in SnapAndDetect()
                    result = "RESULT|" + resultF + ";" + resultX + ";" + resultY + ";" + resultD + ";";
                }

                sendReply(result); 
                Invoke(() => { txtResult.AppendText(result + Environment.NewLine); });
            }
        }

        private void UpdateStatus(string msg)
        {
            // After stop_listening (Settings, or the form closing) the thread ends quietly: its
            // error is the stop itself, and the form may have no handle left to invoke on.
            if (!_listening) return;
            // This is called from the listener threads, so the label is updated through the
            // label's own Invoke when needed.
            if (lblStatusCon.InvokeRequired)
                lblStatusCon.Invoke(new Action(() => lblStatusCon.Text = msg));
            else
                lblStatusCon.Text = msg;
        }

        // Camera Index Selection
        private void ChangeCameraIndex(int newIndex)
        {
            // Releases the old capture, the last frame, and the shown image before opening the new
            // camera. If the open fails, _cap stays null and _cameraIndex keeps its old value.
            try
            {
                _cap?.Dispose();
                _cap = null;
                _lastFrame?.Dispose();
                _lastFrame = null;
                // The old bitmap is disposed before the reference is cleared so its memory is
                // freed now rather than at finalization.
                pictureBox1.Image?.Dispose();
                pictureBox1.Image = null;

                lblStatus.Text = "Switching camera...";
                // This pauses the UI thread for 100 ms between releasing the old device and
                // opening the new one.
                System.Threading.Thread.Sleep(100);

                // The first profile whose CameraIndex matches supplies the resolution and
                // mm-per-pixel value. Without a match the camera is asked for 3840x2160 with
                // calibration 0.
                var profile = cameraProfiles.FirstOrDefault(p => p.CameraIndex == newIndex);

                int ResolutionWidth = 3840;
                int ResolutionHeight = 2160;
                double tmp_mmPixel = 0;
                if (profile != null)
                {
                    ResolutionWidth = profile.ResolutionWidth;
                    ResolutionHeight = profile.ResolutionHeight;
                    tmp_mmPixel = profile.CalibrationValue;
                }

                var tmp_VideoCapture = new VideoCapture(newIndex, _api);

                if (!tmp_VideoCapture.IsOpened)
                {
                    lblStatus.Text = $"Camera index {newIndex} not available!";
                    MessageBox.Show($"Camera index {newIndex} not available!", "Camera Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    tmp_VideoCapture.Dispose();
                    return;
                }
                // These calls only request a frame size; the device may deliver a different one.
                tmp_VideoCapture.Set(CapProp.FrameWidth, ResolutionWidth);
                tmp_VideoCapture.Set(CapProp.FrameHeight, ResolutionHeight);
                _cap = tmp_VideoCapture;
                _cameraIndex = newIndex;
                _mmPerPixel = tmp_mmPixel;
                lblStatus.Text = $"Camera index set to {_cameraIndex} ({ResolutionWidth}x{ResolutionHeight}), Calib: {_mmPerPixel:F6} mm/px";
                // former_text is kept so that re-selecting the current index restores this status
                // line.
                former_text = lblStatus.Text;

            }
            catch (Exception ex)
            {
                // Any exception here lands after the old capture was already disposed, so no
                // camera is open afterwards.
                lblStatus.Text = "Camera switch error: " + ex.Message;
                MessageBox.Show("Camera switch error: " + ex.Message, "Camera Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Set back to default parameters.
        private void btnDefaultParams_Click(object sender, EventArgs e)
        {
            var result = MessageBox.Show(
            "Are you sure you want to set back the default parameters?",
            "Confirm set back default parameters",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question);

            // Only a Yes answer resets the parameters; No leaves everything as it is.
            if (result == DialogResult.Yes)
            {
                default_UI();
            }

        }

        // User can select the camera desired
        private void numericUpDownCameraIndex_ValueChanged(object sender, EventArgs e)
        {
            // The handler does nothing while handleCameraIndexChange is false.
            if (handleCameraIndexChange)
            {
                int newIndex = (int)numericUpDownCameraIndex.Value;
                // Only a different index is saved and switched; choosing the current index just
                // restores the remembered status text.
                if (_cameraIndex != newIndex)
                {
                    // Update and save
                    Settings1.Default.CameraIndex = newIndex;
                    // The setting is saved before the switch, so it is kept even if the new camera
                    // fails to open.
                    Settings1.Default.Save();

                    // When the index changes, change the camera
                    ChangeCameraIndex(newIndex);
                }
                else
                {
                    lblStatus.Text = former_text;
                }
            }
        }

        //Profile Setting Button.
        private void btnCameraProfiles_Click(object sender, EventArgs e)
        {
            using (var dlg = new CameraSettings())
            {
                // The dialog receives the current list. cameraProfiles is replaced with
                // dlg.Profiles only when the dialog returns OK.
                dlg.Profiles = cameraProfiles;  // send profiles
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    cameraProfiles = dlg.Profiles;  // get updated profiles after OK
                }
                // else, Cancel (changes discarded)
            }
        }
        private void chkHideControls_CheckedChanged(object sender, EventArgs e)
        {
            // The handler does nothing while handleHideControlsChange is false.
            if (handleHideControlsChange)
            {
                if (chkHideControls.Checked)
                {
                    panel5.Hide();
                    panel6.Hide();
                    Settings1.Default.HideControls = true;
                    Settings1.Default.Save();
                }
                else
                {
                    panel5.Show();
                    panel6.Show();
                    Settings1.Default.HideControls = false;
                    Settings1.Default.Save();
                }
                // resize_windows reads Settings1.Default.HideControls, so the setting must be
                // saved before this call.
                resize_windows(); // Call if you want to immediately reposition the picturebox
            }
        }
        private void hide_controls()
        {
            // Setting Checked raises CheckedChanged when the value changes, and that handler runs
            // its body only if handleHideControlsChange is true.
            chkHideControls.Checked = Settings1.Default.HideControls;
            if (Settings1.Default.HideControls)
            {
                panel5.Hide();
                panel6.Hide();
            }
            else
            {
                panel5.Show();
                panel6.Show();
            }
        }

        private void panel6_Paint(object sender, PaintEventArgs e)
        {

        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stopping here clears _listening, so the listener threads end without updating a
            // closed form.
            stop_listening();
        }

        // Check License
        private void CheckLicenseAndTrial()
        {
            // The trial and license record is read from two places, an encrypted hidden file and
            // the registry. Each copy is deserialized on its own, and an unreadable copy counts as
            // missing. The check passes if either copy is marked licensed, carries this machine's
            // hardware id, and has a key that validates. Otherwise the trial runs from the earlier
            // FirstRun of the two copies.
            var hardwareId = LicenseHelper.GetHardwareId();
            string? json = LicenseHelper.DecryptFromFile(HiddenLicenseFilePath);
            string? regValue = LoadLicenseFromRegistry();

            LicenseFile? hiddenFile = null;
            LicenseFile? regFile = null;

            // Deserialization errors are swallowed, which leaves that copy null.
            if (json != null) { try { hiddenFile = System.Text.Json.JsonSerializer.Deserialize<LicenseFile>(json); } catch { } }
            if (regValue != null) { try { regFile = System.Text.Json.JsonSerializer.Deserialize<LicenseFile>(regValue); } catch { } }

            // Use the earliest FirstRun
            DateTime? firstRun = hiddenFile?.FirstRun;
            DateTime? regFirstRun = regFile?.FirstRun;
            DateTime? earliest = null;
            // When both copies exist the earlier date wins, so if the hidden file says day 10 and
            // the registry says day 5, the trial counts from day 5.
            if (firstRun != null && regFirstRun != null)
                earliest = firstRun < regFirstRun ? firstRun : regFirstRun;
            else
                earliest = firstRun ?? regFirstRun;

            // Check license validity
            bool licensed =
                (hiddenFile?.Licensed == true &&
                 hiddenFile.HardwareId == hardwareId &&
                 LicenseValidator.ValidateLicenseStatic(hiddenFile.HardwareId, hiddenFile.LicenseKey)) ||
                (regFile?.Licensed == true &&
                 regFile.HardwareId == hardwareId &&
                 LicenseValidator.ValidateLicenseStatic(regFile.HardwareId, regFile.LicenseKey));

            // A licensed machine skips the trial logic and hides the licensing button.
            if (licensed)
            {
                lblLicenceInfo.Text = "Activated.";
                lblLicenceInfo.ForeColor = System.Drawing.Color.Green;
                btnLicensing.Visible = false;
                return;
            }

            // With no FirstRun in either place, a new unlicensed record dated now is written to
            // both places.
            if (earliest == null)
            {
                // First run - set the trial period and save it to both locations
                earliest = DateTime.Now;
                var newData = new LicenseFile
                {
                    HardwareId = hardwareId,
                    LicenseKey = "",
                    FirstRun = earliest.Value,
                    Licensed = false
                };
                string newJson = System.Text.Json.JsonSerializer.Serialize(newData);
                LicenseHelper.EncryptToFile(newJson, HiddenLicenseFilePath);
                SaveLicenseToRegistry(newJson);
            }

            // Calculate days left
            int daysUsed = (int)(DateTime.Now - earliest.Value).TotalDays;
            // The cast truncates, so 29.9 days used gives 29 and leaves 1 day. At 30 full days,
            // daysLeft is 0 and the trial has expired.
            int daysLeft = 30 - daysUsed;

            if (daysLeft > 0)
            {
                lblLicenceInfo.Text = $"Trial: {daysLeft} days left";
                lblLicenceInfo.ForeColor = System.Drawing.Color.Orange;
                btnLicensing.Visible = true;
                // The button is moved 10 px to the right of the label, because the label's width
                // changes with its text.
                btnLicensing.Location = new System.Drawing.Point(lblLicenceInfo.Location.X + lblLicenceInfo.Size.Width + 10, btnLicensing.Location.Y);
            }
            else
            {
                MessageBox.Show("Trial period expired. Please activate your license.", "License Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                using (LicenseDialog dlg = new LicenseDialog())
                {

                    dlg.txtHardwareId.Text = hardwareId;
                    dlg.ShowDialog(this);
                }
                // After the dialog closes the application exits; the license is checked again on
                // the next start.
                Application.Exit();
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {

            // The window bounds are saved while closing so the next start can restore them.
            Settings1.Default.MainFormLeft = this.Left;
            Settings1.Default.MainFormTop = this.Top;
            Settings1.Default.MainFormWidth = this.Width;
            Settings1.Default.MainFormHeight = this.Height;
            Settings1.Default.Save();
        }

        private void btnLicensing_Click(object sender, EventArgs e)
        {
            using (LicenseDialog dlg = new LicenseDialog())
            {
                // The hardware id is shown in the dialog so it can be matched against a license
                // key.
                dlg.txtHardwareId.Text = LicenseHelper.GetHardwareId();
                dlg.ShowDialog(this);
            }
        }

        private void Form1_SizeChanged(object sender, EventArgs e)
        {

        }

        private void panel6_SizeChanged(object sender, EventArgs e)
        {

        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            //reposition PictureBox (e.g. always above panel6, in the upper half)
            resize_windows();
        }

        /// <summary>
        /// Has two layouts. With the controls hidden, panel7 fills the client area below panelTop,
        /// leaving a 10 px margin at the right and bottom. Otherwise panel6 sits at the bottom and
        /// ends where panel5 begins, and pictureBox1 and panel7 fill the space above it. For
        /// example, with a client height of 800 and a panel6 height of 200, panel6.Top is 600, and
        /// a pictureBox1 at Top 80 gets height 520.
        /// </summary>
        private void resize_windows()
        {
            // If controls are hidden, picturebox fills the area below panelTop (except a margin)
            if (Settings1.Default.HideControls)
            {
                panel7.Width = this.ClientSize.Width - 10;
                panel7.Top = panelTop.Bottom;
                panel7.Height = this.ClientSize.Height - panelTop.Bottom - 10;
            }
            else
            {
                panel6.Left = 0;
                // panel6 spans from the left edge to the left side of panel5, so its width equals
                // panel5.Left.
                panel6.Width = panel5.Left;

                panel6.Top = this.ClientSize.Height - panel6.Height;

                // pictureBox1 fills the rest, upper, left side
                pictureBox1.Width = panel5.Left - pictureBox1.Left;
                pictureBox1.Height = panel6.Top - pictureBox1.Top;

                // panel7 fills the space between panelTop.Bottom and panel6.Top (same width as picturebox)
                panel7.Width = panel5.Left;
                panel7.Top = panelTop.Bottom;
                panel7.Height = panel6.Top - panelTop.Bottom;
            }
        }

        // Snap only, without detection.
        private void btnSnapOnly_Click(object sender, EventArgs e)
        {
            // Captures a frame without running detection, so no result fields are set.
            snap();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the designer's non-control components; base.Dispose disposes the
            // child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
