using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Mir3;
using Mir3.Stubs;
using Mir3Launcher.Properties;
using Xunit;
using ZT.SDK;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mir3Launcher.Tests
{
    public class LauncherTests : IDisposable
    {
        /// <summary>
        /// Must agree with the 8765 passed to WebHost below, because ServerListCheckAddress and
        /// PatchPath are built from this text.
        /// </summary>
        private const string HostAddress = "http://127.0.0.1:8765/";
        /// <summary>
        /// Holds servers.txt, Patch/ and Client.exe; it stays fixed while the current directory
        /// moves to the temp folder.
        /// </summary>
        private static readonly string DataFolder = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string startFolder = Environment.CurrentDirectory;
        /// <summary>
        /// Collects the host's "GET path" lines so a test can tell which files were requested.
        /// </summary>
        private readonly StringWriter hostLog = new StringWriter();
        private readonly TextWriter console = Console.Out;
        /// <summary>
        /// Building the host reads servers.txt and gzips every file under Patch/ again for each
        /// test.
        /// </summary>
        private readonly WebHost host = new WebHost(DataFolder, 8765);

        public LauncherTests()
        {
            // Redirected before Start so the serving thread's log lines land in hostLog.
            Console.SetOut(hostLog);
            host.Start();
            LMain.ServerListCheckAddress = HostAddress;
            // A new GUID folder per test keeps Config.ini, patched files and Client.log from one
            // test out of the others.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        public void Dispose()
        {
            host.Stop();
            Console.SetOut(console);
            Environment.CurrentDirectory = startFolder;
        }

        [Fact]
        public void ConfigReader_SavedSettingLoadsBack_MissingFileOrLineKeepsDefault()
        {
            // The temp folder has no Config.ini yet, so Load returns early and the default stays.
            ConfigReader.Load();
            Assert.Equal("http://127.0.0.1:8080/", Config.SerListHost);
            File.WriteAllText("Config.ini", "Other=1\n");
            ConfigReader.Load();
            Assert.Equal("http://127.0.0.1:8080/", Config.SerListHost);

            Config.SerListHost = "http://127.0.0.1:9000/";
            ConfigReader.Save();
            // Cleared so the next assertion passes only if Load read the saved value back.
            Config.SerListHost = "";
            ConfigReader.Load();
            Assert.Equal("http://127.0.0.1:9000/", Config.SerListHost);
            // Config is static and shared across tests, so the default is put back.
            Config.SerListHost = "http://127.0.0.1:8080/";
        }

        [Fact]
        public void Shown_ListsNationalServersAndNamesNationalOnLabel()
        {
            WithMainWindow((list, label, form) =>
            {
                Assert.Equal(new[] { "全国一区", "全国二区" }, Names(list));
                Assert.Equal("全国", label.Text);
            });
        }

        [Fact]
        public void Shown_WithNothingListening_SaysListFailed()
        {
            // Nothing is expected to listen on port 1, so the list request fails.
            LMain.ServerListCheckAddress = "http://127.0.0.1:1/";
            OnUiThread(() =>
            {
                using (LMain form = new LMain())
                {
                    form.Show();
                    Label label = Field<Label>(form, "label1");
                    // WaitFor gives up silently after ten seconds, so this Assert is what fails
                    // the test.
                    WaitFor(() => label.Text == "服务器列表获取失败");
                    Assert.Equal("服务器列表获取失败", label.Text);
                }
            });
        }

        [Fact]
        public void CityClick_MarksPinChosen_RestoresPreviousPin_ListsCityServers()
        {
            WithMainWindow((list, label, form) =>
            {
                PictureBox shangHai = Field<PictureBox>(form, "pictureBoxShangHai");
                PictureBox guangZhou = Field<PictureBox>(form, "pictureBoxGuangZhou");
                // Raises the click without real mouse input; the handlers still run on the UI
                // thread.
                Click(shangHai);
                WaitFor(() => Names(list).SequenceEqual(new[] { "上海一区" }));
                Assert.Equal(new[] { "上海一区" }, Names(list));
                // The center pixel tells the chosen pin image (_000013) from the normal one
                // (_000012).
                Assert.Equal(Center(Resources._000013), Center(shangHai.Image));

                Click(guangZhou);
                WaitFor(() => Names(list).SequenceEqual(new[] { "广州一区", "广州二区" }));
                Assert.Equal(new[] { "广州一区", "广州二区" }, Names(list));
                Assert.Equal("广州", label.Text);
                Assert.Equal(Center(Resources._000012), Center(shangHai.Image));
                Assert.Equal(Center(Resources._000013), Center(guangZhou.Image));
                foreach (PictureBox pin in new[] { shangHai, guangZhou })
                {
                    // Each pin is expected to keep a Region covering its center but not its corner
                    // (0,0).
                    Assert.True(pin.Region.IsVisible(pin.Width / 2, pin.Height / 2));
                    Assert.False(pin.Region.IsVisible(0, 0));
                }
            });
        }

        [Fact]
        public void CityClick_EarlierCityListArrivingLast_KeepsLaterCityList()
        {
            // Port 0 lets the system pick a free port; this raw listener answers the Shanghai
            // request only when the test decides, so the replies arrive in the reverse order of
            // the clicks.
            TcpListener slowHost = new TcpListener(IPAddress.Loopback, 0);
            slowHost.Start();
            WithMainWindow((list, label, form) =>
            {
                LMain.ServerListCheckAddress = "http://127.0.0.1:" + ((IPEndPoint)slowHost.LocalEndpoint).Port + "/";
                Click(Field<PictureBox>(form, "pictureBoxShangHai"));
                // Blocks until LMain's Shanghai request connects, so that request is in flight
                // before Guangzhou is clicked.
                using (TcpClient shangHaiRequest = slowHost.AcceptTcpClient())
                {
                    LMain.ServerListCheckAddress = HostAddress;
                    Click(Field<PictureBox>(form, "pictureBoxGuangZhou"));
                    WaitFor(() => Names(list).SequenceEqual(new[] { "广州一区", "广州二区" }));
                    // Remembers the Guangzhou result so the wait below can see when the late reply
                    // replaces it.
                    var guangZhouServers = Program.ServerInfos;
                    byte[] servers = new WebClient().DownloadData(HostAddress + LMain.PServerFileName);
                    StreamReader request = new StreamReader(shangHaiRequest.GetStream());
                    // Reads and discards the request headers up to the blank line before
                    // answering.
                    while (request.ReadLine().Length > 0) { }
                    // Content-Length tells the client where the body ends.
                    byte[] header = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + servers.Length + "\r\n\r\n");
                    shangHaiRequest.GetStream().Write(header, 0, header.Length);
                    shangHaiRequest.GetStream().Write(servers, 0, servers.Length);
                    shangHaiRequest.Close();
                    // After the late reply is stored, the asserts below check that the window
                    // still shows Guangzhou.
                    WaitFor(() => Program.ServerInfos != guangZhouServers);
                }
                Assert.Equal(new[] { "广州一区", "广州二区" }, Names(list));
                Assert.Equal("广州", label.Text);
            });
            slowHost.Stop();
        }

        [Fact]
        public void Update_WritesMissingAndOutdatedFiles_SkipsRightOne_StartsClient()
        {
            string patchFolder = Path.Combine(DataFolder, "Patch");
            // Copied into the temp folder, so the started client writes Client.log next to itself,
            // where the test reads it.
            File.Copy(Path.Combine(DataFolder, "Client.exe"), "Client.exe");
            // Matches the patch copy by MD5, so it must not be downloaded.
            File.Copy(Path.Combine(patchFolder, "Mir3.ini"), "Mir3.ini");
            // Differs from the patch copy, so it must be replaced.
            File.WriteAllText("Readme.txt", "旧版本");
            Program.SelectedServerInfo = new ServerInformation { ServerIp = "127.0.0.1", Port = "7000", PatchPath = HostAddress + "Patch/" };

            DialogResult result = DialogResult.None;
            OnUiThread(() =>
            {
                using (UpdateForm form = new UpdateForm())
                    result = form.ShowDialog();
            });

            Assert.Equal(DialogResult.OK, result);
            // Data/Map.txt has no local copy, so this also checks that the Data folder was
            // created.
            foreach (string fileName in new[] { "Mir3.ini", "Readme.txt", "Data/Map.txt" })
                Assert.Equal(File.ReadAllBytes(Path.Combine(patchFolder, fileName)), File.ReadAllBytes(fileName));
            Assert.Contains("GET /Patch/Readme.txt.gz", hostLog.ToString());
            Assert.DoesNotContain("GET /Patch/Mir3.ini.gz", hostLog.ToString());
            // The client runs as a separate process, so its log may appear only after the dialog
            // returns.
            WaitFor(() => File.Exists("Client.log") && File.ReadAllText("Client.log").Length > 0);
            Assert.Equal("127.0.0.1 7000", File.ReadAllText("Client.log").Trim());
        }

        /// <summary>
        /// Opens LMain on the UI thread, waits for the first server list to fill, then runs the
        /// check with the list, label1 and the form; the form is disposed afterwards.
        /// </summary>
        private static void WithMainWindow(Action<ListBox, Label, LMain> check)
        {
            OnUiThread(() =>
            {
                using (LMain form = new LMain())
                {
                    form.Show();
                    form.Refresh();
                    ListBox list = Field<ListBox>(form, "listBox1");
                    WaitFor(() => list.Items.Count > 0);
                    check(list, Field<Label>(form, "label1"), form);
                }
            });
        }

        // 窗体代码都在同一个 STA 线程上运行, 与 Application.Run 一样带有 WindowsFormsSynchronizationContext;
        // 窗体消息处理中的异常 (Application.ThreadException) 也使测试失败
        private static readonly SynchronizationContext UiContext = StartUiThread();
        /// <summary>
        /// The first exception of the current OnUiThread call, from the action or from
        /// Application.ThreadException; it is reset at each call.
        /// </summary>
        private static ExceptionDispatchInfo windowError;

        /// <summary>
        /// Starts a background STA thread running a message loop and returns its context; the event
        /// holds the caller until that context exists.
        /// </summary>
        private static SynchronizationContext StartUiThread()
        {
            SynchronizationContext context = null;
            using (ManualResetEvent started = new ManualResetEvent(false))
            {
                Thread thread = new Thread(() =>
                {
                    // Attached on the window thread itself, since WinForms keeps ThreadException
                    // handlers per thread.
                    Application.ThreadException += (sender, e) => windowError = ExceptionDispatchInfo.Capture(e.Exception);
                    context = new WindowsFormsSynchronizationContext();
                    SynchronizationContext.SetSynchronizationContext(context);
                    started.Set();
                    Application.Run();
                }) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                // Without this wait, context could still be null when it is returned.
                started.WaitOne();
            }
            return context;
        }

        private static void OnUiThread(Action action)
        {
            windowError = null;
            // Send blocks the test thread until the action has finished on the UI thread.
            UiContext.Send(_ =>
            {
                try { action(); }
                catch (Exception e) { windowError = windowError ?? ExceptionDispatchInfo.Capture(e); }
            }, null);
            // Rethrows on the test thread with the original stack trace, so xUnit reports it.
            windowError?.Throw();
        }

        private static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                // Called inside UI-thread actions, this pumps the messages that carry awaited
                // continuations, so async window code keeps running while the action waits.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static T Field<T>(object form, string name)
        {
            // An unknown name makes GetField return null, and the call then throws.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Click(Control control)
        {
            // Calls the protected OnMouseClick with a left click at (10,10), which raises the
            // control's MouseClick handlers.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
        }

        private static string[] Names(ListBox list)
        {
            // GetItemText gives the text the ListBox shows for each item.
            return list.Items.Cast<object>().Select(list.GetItemText).ToArray();
        }

        private static Color Center(Image image)
        {
            return ((Bitmap)image).GetPixel(image.Width / 2, image.Height / 2);
        }
    }
}
