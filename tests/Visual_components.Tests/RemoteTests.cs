/*
 * Exercises the form's remote command channel over TCP or a serial line; it answers PING, PARAM:
 * and DETECT lines with one reply line each. Tests either set Settings1 before Start, so listening
 * begins on load, or change it through the comm settings dialog. They talk from a worker task
 * while the UI thread pumps. Run wraps App.Run so the listener threads are stopped and waited for
 * before the form goes away. FreePort, Tcp, Refused and Talk are the client-side helpers.
 */
using System.Diagnostics;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;

namespace Visual_components.Tests
{
    public class RemoteTests
    {
        [Fact]
        public void Tcp_listening_from_load_answers_ping_param_and_detect()
        {
            Run(app =>
            {
                Scene.Save(g => Scene.Box(g, 900, 500, 400, 250));
                int port = FreePort();
                // These settings are read at load, so they must be set before Start.
                Settings1.Default.EnableCon = true;
                Settings1.Default.TCP = true;
                Settings1.Default.TCPport = port;
                app.Start();
                Assert.Equal($"Listening on TCP port {port}...", app.Text("lblStatusCon"));

                // A PARAM command holds ';'-separated pairs. A non-integer threshold is refused
                // with a reply naming the failing parameter.
                var sent = new[] { "PING", "PARAM:Polygon_Threshold=150;Edge_Vertical=false", "PARAM:Polygon_Threshold=abc", "DETECT" };
                // The box at (900, 500) lies 100 px right of and above the centre, which at 0.02
                // mm per pixel gives +2.000 for both X and Y.
                var answers = new[] { "PONG", "PARAM_OK", "PARAM_ERR|Invalid or unknown parameter: Polygon_Threshold", "RESULT|OK;X:+2.000;Y:+2.000;Angle:0.0;" };
                Assert.Equal(answers, Tcp(port, sent));
                // The status changes once the Tcp helper disposes its client.
                Assert.True(App.Pump(() => app.Text("lblStatusCon") == "Client disconnected."));
                Assert.Equal(150, app.Get<NumericUpDown>("numThreshold").Value);
                // Edge_Vertical=false selects horizontal edge mode in the UI.
                Assert.True(app.Get<RadioButton>("radioEdgeHorizontal").Checked);
                string json = File.ReadAllText("vision_params.json");
                // Accepted parameters are written to vision_params.json straight away.
                Assert.Contains("\"Polygon_Threshold\": 150,", json);
                Assert.Contains("\"Edge_Vertical\": false", json);
                // Every received line is echoed to txtReceived, and every reply is added to
                // txtResult, each ending in a newline.
                Assert.Equal(string.Join("\n", sent) + "\n", app.Text("txtReceived"));
                Assert.Equal(answers, app.Text("txtResult").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                Assert.Equal("PONG", Tcp(port, "PING").Single()); // the next client is served too
            });
        }

        [Fact]
        public void Rs232_listening_from_load_answers_over_a_socat_pty_pair()
        {
            Run(app =>
            {
                Scene.Save(g => { }); // nothing to find
                string a = Path.Combine(app.Dir, "A"), b = Path.Combine(app.Dir, "B");
                // socat makes two linked pseudo-terminals with links A and B in the app directory.
                // The app listens on A while the test writes to B.
                using var socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={a} pty,raw,echo=0,link={b}") { UseShellExecute = false });
                // socat is killed in the finally block even when an assertion fails.
                try
                {
                    // The links may appear after socat starts, so the test waits up to 5 s for
                    // both.
                    Assert.True(App.Pump(() => File.Exists(a) && File.Exists(b), 5000));
                    Settings1.Default.EnableCon = true;
                    Settings1.Default.TCP = false;
                    Settings1.Default.COMport = a;
                    app.Start();
                    Assert.Equal($"Listening on {a}...", app.Text("lblStatusCon"));

                    // The 15 s read timeout keeps a missing reply from hanging the test.
                    using var line = new SerialPort(b) { NewLine = "\n", ReadTimeout = 15000 };
                    line.Open();
                    // The empty scene gives a bare RESULT|NOK with no coordinates.
                    Assert.Equal(new[] { "PONG", "PARAM_OK", "RESULT|NOK" },
                                 Talk(l => { line.WriteLine(l); return line.ReadLine(); }, "PING", "PARAM:Polygon_MinArea=1.5", "DETECT"));
                    Assert.Equal(1.5m, app.Get<NumericUpDown>("numMinArea").Value);
                    Assert.Contains("\"Polygon_MinArea\": 1.5,", File.ReadAllText("vision_params.json"));

                    // Closing the form closes the port; the thread blocked in ReadLine then ends
                    // when the line wakes it, not answering through the closed form.
                    var listener = app.Field<Thread>("_serialThread");
                    app.Form.Close();
                    Assert.False(app.Field<SerialPort>("_serialPort").IsOpen);
                    line.WriteLine("PING");
                    Assert.True(App.Pump(() => !listener.IsAlive, 5000));
                }
                finally { socat.Kill(); }
            });
        }

        [Fact]
        public void Settings_dialog_ok_switches_listening_and_cancel_keeps_the_settings()
        {
            Run(app =>
            {
                app.Start();
                // Two distinct free ports, so a switch between them can be told apart.
                int p1 = FreePort(), p2 = FreePort();
                while (p2 == p1) p2 = FreePort();
                // Queues one answer for the next comm settings dialog. It sets the enable box,
                // transport, TCP port and COM name, then presses the given button.
                void Set(bool on, bool tcp, int port, string com = "COM1", string button = "OK") => app.Answer(dlg =>
                {
                    Control C(string name) => dlg.Controls.Find(name, true).Single();
                    ((CheckBox)C("chkEnable")).Checked = on;
                    ((RadioButton)C(tcp ? "radioTcp" : "radioRs232")).Checked = true;
                    ((NumericUpDown)C("numTcpPort")).Value = port;
                    C("txtComPort").Text = com;
                    App.Press(button)(dlg);
                });

                Set(true, true, p1);
                app.Click("btnCommSettings");
                Assert.Equal($"Listening on TCP port {p1}...", app.Text("lblStatusCon"));
                Assert.True(Settings1.Default.EnableCon && Settings1.Default.TCP && Settings1.Default.TCPport == p1);
                // Applying the same TCP settings again while already listening must leave the port
                // serving.
                Set(true, true, p1); // again while listening
                app.Click("btnCommSettings");
                Assert.Equal("PONG", Tcp(p1, "PING").Single());

                Set(true, true, p2);
                app.Click("btnCommSettings");
                Assert.Equal("PONG", Tcp(p2, "PING").Single());
                // Switching to p2 closes the p1 listener.
                Refused(p1);

                // Disabling stops listening and saves EnableCon as false.
                Set(false, true, p2);
                app.Click("btnCommSettings");
                Assert.Equal("Stopped.", app.Text("lblStatusCon"));
                Assert.False(Settings1.Default.EnableCon);
                Refused(p2);

                // Cancel discards everything set in the dialog: EnableCon stays off, TCPport stays
                // p2, and COMport stays the COM1 saved by the earlier OKs.
                Set(true, true, p1, "COM9", "Cancel");
                app.Click("btnCommSettings");
                Assert.True(!Settings1.Default.EnableCon && Settings1.Default.TCPport == p2 && Settings1.Default.COMport == "COM1");
                Refused(p1);

                // A serial path that cannot be opened is still saved and is reported in a "Serial
                // port error" dialog. No TCP listener is left running.
                Set(true, false, p2, "/nonexistent/tty");
                app.Click("btnCommSettings");
                Assert.True(Settings1.Default.EnableCon && !Settings1.Default.TCP && Settings1.Default.COMport == "/nonexistent/tty");
                Assert.Equal("Serial port error", app.Dialogs.Last());
                Refused(p2);

                // A port another program listens on is reported, not thrown.
                var taken = new TcpListener(IPAddress.Loopback, p1);
                // Holding p1 here makes the app's bind fail, and the app shows an error dialog
                // instead of throwing.
                taken.Start();
                try
                {
                    Set(true, true, p1);
                    app.Click("btnCommSettings");
                    Assert.Equal("TCP connection error.", app.Dialogs.Last());
                }
                finally { taken.Stop(); }
            });
        }

        [Fact]
        public void Parameter_rules_check_the_type_the_name_and_each_pair()
        {
            Run(app =>
            {
                app.Start();
                bool Valid(string name, string value) => (bool)app.Call("IsValidParameter", name, value)!;
                Assert.True(Valid("Polygon_Threshold", "150") && Valid("Polygon_MinArea", "1.5") && Valid("Edge_Vertical", "false")
                            && Valid("Polygon_Invert", "true") && Valid("OBJECT_TYPE", "Fiducial"));
                // Values are checked against each parameter's type. Integers reject "1.5",
                // booleans accept only lowercase true or false, OBJECT_TYPE rejects blank text,
                // and unknown names fail.
                Assert.False(Valid("Polygon_Threshold", "1.5") || Valid("Polygon_MinArea", "x") || Valid("Edge_Vertical", "True")
                             || Valid("OBJECT_TYPE", " ") || Valid("Nope", "1"));

                // Pairs without exactly one '=' and unknown names are skipped.
                var p = (VisionParams)app.Call("ParseParams", "Polygon_Threshold=150; Polygon_MinArea = 1.5;Edge_Vertical=false;"
                                               + "OBJECT_TYPE=Fiducial;Polygon_MaxArea;Polygon_MaxSize=1=2;Nope=3", new VisionParams())!;
                // Spaces around names and values are trimmed. Polygon_MaxArea, which has no '=',
                // and Polygon_MaxSize=1=2 keep their defaults of 90 and 20, and Nope is ignored.
                Assert.Equal((150, 1.5, false, "Fiducial", 90.0, 20.0),
                             (p.Polygon_Threshold, p.Polygon_MinArea, p.Edge_Vertical, p.OBJECT_TYPE, p.Polygon_MaxArea, p.Polygon_MaxSize));

                // A command with a bad pair applies none of its pairs.
                var replies = new List<string>();
                // Edge_Vertical has no value, so the Polygon_Threshold=150 before it is not
                // applied either.
                app.Call("HandleCommand", "PARAM:Polygon_Threshold=150;Edge_Vertical", (Action<string>)replies.Add);
                app.Call("HandleCommand", "PARAM:Nope=1", (Action<string>)replies.Add);
                Assert.Equal(new[] { "PARAM_ERR|Malformed parameter: Edge_Vertical", "PARAM_ERR|Invalid or unknown parameter: Nope" }, replies);
                // The threshold keeps its starting 140, and no parameter file is written.
                Assert.Equal(140, app.Field<VisionParams>("myParams").Polygon_Threshold);
                Assert.False(File.Exists("vision_params.json"));
            });
        }

        /// <summary>App.Run, ending the listener threads before the form closes (one calling a closed form ends the run).</summary>
        private static void Run(Action<App> body) => App.Run(app =>
        {
            try { body(app); }
            finally
            {
                bool Alive(string thread) => app.Field<Thread?>(thread)?.IsAlive == true;
                // stop_listening is called only while the form still exists. The wait ends early
                // once the form is gone or both threads have ended, and its result is not
                // asserted.
                if (app.Form != null) app.Call("stop_listening");
                App.Pump(() => app.Form == null || !Alive("_listenThread") && !Alive("_serialThread"), 5000);
            }
        });

        private static int FreePort()
        {
            // Port 0 lets the OS choose a free port, which is read back and then released.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            try { return ((IPEndPoint)l.LocalEndpoint).Port; } finally { l.Stop(); }
        }

        /// <summary>
        /// Connecting to a port with no listener must throw.
        /// </summary>
        private static void Refused(int port) => Assert.ThrowsAny<SocketException>(() => new TcpClient("127.0.0.1", port).Dispose());

        private static List<string?> Tcp(int port, params string[] lines)
        {
            // The 15 s read timeout bounds each wait for a reply. The "\n" line ending and
            // AutoFlush send each line at once.
            using var c = new TcpClient("127.0.0.1", port) { ReceiveTimeout = 15000 };
            var r = new StreamReader(c.GetStream());
            var w = new StreamWriter(c.GetStream()) { NewLine = "\n", AutoFlush = true };
            return Talk(l => { w.WriteLine(l); return r.ReadLine(); }, lines);
        }

        /// <summary>Asks on a worker while the form pumps the Invoke calls of its listener.</summary>
        private static List<string?> Talk(Func<string, string?> ask, params string[] lines)
        {
            // Each line is sent and its reply read before the next line. 30 s caps the whole
            // exchange.
            var io = Task.Run(() => lines.Select(ask).ToList());
            Assert.True(App.Pump(() => io.IsCompleted, 30000), "no answer in time");
            return io.Result;
        }
    }
}
