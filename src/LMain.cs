/*
 * Runs the borderless launcher window. City picture boxes on a map image are clipped to their
 * non-transparent pixels. Clicking one swaps it to a highlighted image and starts a background
 * download of the server list, which is filtered by that box's Tag and bound to the list box.
 * Double-clicking a server stores it in Program.SelectedServerInfo and opens UpdateForm, and this
 * form closes when that dialog returns OK. NowClick tracks the current city, so a late download
 * for an earlier city is discarded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZT.SDK;
using System.Security.Cryptography;
using Mir3Launcher.Properties;
namespace Mir3
{
    public partial class LMain : Form
    {
        public const string PServerFileName = "SList.Bin";
        /// <summary>
        /// Joined to PServerFileName by plain string concatenation, so the base address must
        /// already end with a path separator.
        /// </summary>
        public static string ServerListCheckAddress { get; set; } = Config.SerListHost;
        /// <summary>
        /// NowClick is the city box clicked most recently, and LastClick is the one before it, kept
        /// so its image can be reset. Both stay null until the first click.
        /// </summary>
        private PictureBox NowClick;
        private PictureBox LastClick;
        /// <summary>
        /// Location of each city box, keyed by its Tag text; only the first location recorded for a
        /// tag is kept.
        /// </summary>
        private Dictionary<String, Point> CityPoints = new Dictionary<String, Point>();
        [DllImport("user32", EntryPoint = "SetWindowPos")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndlnsertAfter, int X, int Y, int cx, int cy, int flags);
        public LMain()
        {
            // Enables TLS 1.0, 1.1 and 1.2 for the WebClient download in GetServerListInfos; the
            // setting is process-wide and is made before any request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            InitializeComponent();
            // Load shapes the buttons and wires the city clicks, and Shown then starts the first
            // list download.
            this.Load += new System.EventHandler(this.LMain_Load);
            this.Shown += new System.EventHandler(this.LMain_Shown);
            this.listBox1.MouseDoubleClick += new MouseEventHandler(ListBox1_MouseDoubleClick);
            this.MouseDown += ParentFormMouseDown;
            this.MouseMove += ParentFormMouseMove;
            this.MouseUp += ParentFormMouseUp;
            this.pictureBoxClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBoxClose_MouseDown);
            this.pictureBoxClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBoxClose_MouseUp);
            this.pictureBoxClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PictureBoxClose_MouseClick);
        }

        private void LMain_Shown(object sender, EventArgs e)
        {
            // NowClick is still null here, so the stale-result check in LoadServerInfoList lets
            // this first load through. The label is set straight away because LoadServerInfoList
            // returns to the caller at its first await.
            LoadServerInfoList(pictureBoxBeiJing);
            label1.Text = pictureBoxBeiJing.Tag.ToString();
        }

        private void LMain_Load(object sender, EventArgs e)
        {
            CloseButtonCycle();
            // Each call clips a box to its current image and records its location before any click
            // can change its image or size.
            CityButtonCycle(pictureBoxShangHai);
            CityButtonCycle(pictureBoxBeiJing);
            CityButtonCycle(pictureBoxChongQing);
            CityButtonCycle(pictureBoxGuangZhou);
            CityButtonCycle(pictureBoxLiaoNing);
            CityButtonCycle(pictureBoxSiChuan);
            CityButtonCycle(pictureBoxXinJiang);
            CityButtonCycle(pictureBoxYunNan);
            pictureBoxShangHai.MouseClick += new MouseEventHandler(CityPictureBox_MouseClick);
            pictureBoxBeiJing.MouseClick += new MouseEventHandler(CityPictureBox_MouseClick);
            pictureBoxChongQing.MouseClick += new MouseEventHandler(CityPictureBox_MouseClick);
            pictureBoxGuangZhou.MouseClick += new MouseEventHandler(CityPictureBox_MouseClick);
            pictureBoxLiaoNing.MouseClick += new MouseEventHandler(CityPictureBox_MouseClick);
            pictureBoxSiChuan.MouseClick += new MouseEventHandler(CityPictureBox_MouseClick);
            pictureBoxXinJiang.MouseClick += new MouseEventHandler(CityPictureBox_MouseClick);
            pictureBoxYunNan.MouseClick += new MouseEventHandler(CityPictureBox_MouseClick);
        }

        private Point movePoint = new Point();  //移动窗体所在的位置
        private bool beginMove = false; //初始化鼠标不能移动窗体
        private void ParentFormMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                beginMove = true;
                // Screen coordinates are used rather than e.Location, which is relative to the
                // form and would shift as the form itself moves.
                movePoint.X = Control.MousePosition.X; //记录移动之前鼠标指针的X轴坐标
                movePoint.Y = Control.MousePosition.Y;//记录移动之前鼠标指针的Y轴坐标
            }
        }
        /// <summary>
        /// Moves the window by the change in screen pointer position since the last event, then
        /// makes the new position the reference. For example, a reference of (100,100) and a
        /// pointer at (110,95) move the form 10 right and 5 up.
        /// </summary>
        private void ParentFormMouseMove(object sender, MouseEventArgs e)
        {
            if (beginMove)
            {
                //将窗体移动到指定的位置
                this.Left = this.Left + (Control.MousePosition.X - movePoint.X); //根据鼠标指针计算窗体的新位置
                this.Top = this.Top + (Control.MousePosition.Y - movePoint.Y);
                movePoint.X = Control.MousePosition.X;
                movePoint.Y = Control.MousePosition.Y;
            }
        }
        private void ParentFormMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                movePoint.X = 0;
                movePoint.Y = 0;
                beginMove = false;  //设置鼠标不能移动窗体
            }
        }
        private void CloseButtonCycle()
        {
            //设置圆角按钮
            System.Drawing.Drawing2D.GraphicsPath grap = new System.Drawing.Drawing2D.GraphicsPath();
            // Clips the close button to the ellipse inscribed in its client rectangle, so it is
            // drawn and hit only inside that circle.
            grap.AddEllipse(this.pictureBoxClose.ClientRectangle);
            System.Drawing.Region region = new System.Drawing.Region(grap);
            this.pictureBoxClose.Region = region;
            grap.Dispose();
        }

        private void CityButtonCycle(PictureBox pictureBox)
        {
            // The cast assumes the image is a Bitmap. The region follows that image's pixels, so
            // it has to be rebuilt whenever the image or size changes.
            Bitmap btnImg = (Bitmap)pictureBox.Image;
            System.Drawing.Drawing2D.GraphicsPath gp = CalculateControlGraphicsPath(btnImg);
            pictureBox.Region = new Region(gp);
            gp.Dispose();
            if (!CityPoints.ContainsKey(pictureBox.Tag.ToString()))
            {
                CityPoints.Add(pictureBox.Tag.ToString(),pictureBox.Location);
            }
        }

        /// <summary>
        /// 计算Image绘制异形图形区域，此算法会计算图形中非透明的部分
        /// </summary>
        /// <param name="bitmap">任意图形对象</param>
        /// <returns>返回可用来构造异形窗体的GraphicsPath对象</returns>
        private static System.Drawing.Drawing2D.GraphicsPath CalculateControlGraphicsPath(Bitmap bitmap)
        {
            System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
            Color transparent;  //底色/透明色
            // The top-left pixel sets the background colour, and every pixel of exactly that
            // colour is left out of the path.
            transparent = bitmap.GetPixel(0, 0);
            int xStart = 0;   //保存透明区块开始横座标
            for (int yPosition = 0; yPosition < bitmap.Height; yPosition++)
            {
                xStart = 0;
                for (int xPosition = 0; xPosition < bitmap.Width; xPosition++)
                {
                    // Each run of non-background pixels in a row becomes a rectangle one pixel
                    // high. For a row of background, A, A, background, A, the result is a
                    // rectangle at x=1 with width 2 and another at x=4 with width 1.
                    if (bitmap.GetPixel(xPosition, yPosition) != transparent)
                    {
                        xStart = xPosition;

                        int offset = xPosition;
                        for (offset = xStart; offset < bitmap.Width; offset++)
                            if (bitmap.GetPixel(offset, yPosition) == transparent) break;
                        graphicsPath.AddRectangle(new Rectangle(xStart, yPosition, offset - xStart, 1));
                        // Jumps past the run. The loop increment then lands on the background
                        // pixel that ended the run, or ends the row.
                        xPosition = offset - 1;
                    }
                }
            }
            return graphicsPath;
        }

        private void PictureBoxClose_MouseDown(object sender, EventArgs e)
        {
            // Shows the alternate image while the button is held; MouseUp restores the normal one.
            pictureBoxClose.Image = Resources._000004;
        }
        private void PictureBoxClose_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxClose.Image = Resources._000003;
        }

        private void PictureBoxClose_MouseClick(object sender, MouseEventArgs e)
        {
            // Ends the process at once, so ConfigReader.Save after Application.Run in Program.Main
            // is not reached on this path.
            Environment.Exit(0);
        }
        private void CityPictureBox_MouseClick(object sender, EventArgs e)
        {
            PictureBox PictureBoxCity = sender as PictureBox;
            LastClick = NowClick;
            NowClick= PictureBoxCity;
            // Puts the previous city back to the normal image and size and rebuilds its region.
            // Clicking the same city twice resets it and then highlights it again.
            if(LastClick != null)
            {
                LastClick.Image = Resources._000012;
                LastClick.Size = Resources._000012.Size;
                CityButtonCycle(LastClick);
            }
            PictureBoxCity.Image = Resources._000013;
            // The size follows the highlighted image, so the region computed from it covers the
            // whole picture.
            PictureBoxCity.Size = Resources._000013.Size;
            CityButtonCycle(PictureBoxCity);
            LoadServerInfoList(PictureBoxCity);
            label1.Text = PictureBoxCity.Tag==null? "待选择":PictureBoxCity.Tag.ToString();
        }

        private void ListBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when the double-click lands on empty space below the
            // items; the item itself is taken from SelectedItem.
            var selectedIndex = listBox1.IndexFromPoint(e.Location);
            if (selectedIndex != -1)
            {
                 Program.SelectedServerInfo = listBox1.SelectedItem as ServerInformation;
                if (Program.SelectedServerInfo != null)
                {
                    UpdateForm updateForm = new UpdateForm();
                    // OK from the update dialog closes this form, which ends Application.Run in
                    // Program.Main.
                    if (updateForm.ShowDialog() == DialogResult.OK) Close();
                    
                }
                else
                {
                    MessageBox.Show("服务器加载失败!");
                }
            }
            else
            {
                listBox1.SelectedIndex = -1;
                MessageBox.Show("没有选中!");
            }
        }
        private async void LoadServerInfoList(PictureBox pictureBox)
        {//列表的 ServerName 为服务器名称， ServerIp 为服务器 ip

            var city = pictureBox.Tag?.ToString();
            if (string.IsNullOrEmpty(city)) return;
            // The download runs on a pool thread, and the code after the await resumes on the UI
            // thread, where the list box is touched. Program.ServerInfos is replaced even when the
            // result is then discarded.
            Program.ServerInfos = await Task.Run(() => GetServerListInfos(city));
            if (NowClick != null && NowClick != pictureBox) return; //下载期间已选择了其他城市
            // An empty list means the download or parsing failed, or the file had no records. In
            // that case the list box keeps its previous contents.
            if (Program.ServerInfos.Count == 0)
            {
                label1.Text = "服务器列表获取失败";
                return;
            }
            // The whole file is downloaded on every click and filtered here by an exact match of
            // CityName against the Tag text.
            listBox1.DataSource = Program.ServerInfos.Where(w=>w.CityName == city).ToList();
            listBox1.DisplayMember = "ServerName";
            listBox1.ValueMember = "ServerName";
        }

        private List<ServerInformation> GetServerListInfos(string city)
        {
            try
            {
                using (WebClient wc = new WebClient())
                using (MemoryStream stream =
                    new MemoryStream(wc.DownloadData(ServerListCheckAddress + PServerFileName)))
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    List<ServerInformation> list = new List<ServerInformation>();
                    // Records are read back to back until the stream ends. A truncated last record
                    // throws, and the catch below turns that into an empty list, discarding
                    // records already read.
                    while (reader.BaseStream.Position < reader.BaseStream.Length)
                        list.Add(new ServerInformation(reader));
                    return list;
                }
            }
            catch (Exception)
            {
                return new List<ServerInformation>();
            }
        }

    }
}
