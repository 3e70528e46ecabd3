/*
 * Brings local files up to date from the selected server's PatchPath, then starts the game client.
 * On Shown, a worker thread fetches the patch list and keeps the entries whose local file is
 * missing or has a different MD5. Each kept entry is then downloaded as a .gz copy and
 * decompressed over the local file, one file at a time. After each await, the label and progress
 * bar are updated on the UI thread. A failed list fetch or download shows a message and closes the
 * form; success starts the client with "ip port" and sets DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Mir3
{
    public partial class UpdateForm : Form
    {
        public const string PatchFileName = "PList.Bin";
        public UpdateForm()
        {
            InitializeComponent();
            this.Shown += new System.EventHandler(this.UpdateForm_Shown);
        }

        private async void UpdateForm_Shown(object sender, EventArgs e)
        {
            ServerInformation server = Program.SelectedServerInfo;
            List<PatchInformation> patchInfos;
            try
            {
                patchInfos = await Task.Run(() => GetOutdatedPatchInfos(server.PatchPath));
            }
            catch (Exception)
            {
                MessageBox.Show("补丁列表获取失败!");
                Close();
                return;
            }
            // Maximum is the total compressed size and each finished file adds its own size, so
            // the bar ends exactly full: files of 100 and 250 bytes give Maximum 350, then values
            // 100 and 350. An empty list skips the loop and starts the client at once.
            progressBar1.Maximum = (int)patchInfos.Sum(p => p.CompressedLength);
            foreach (PatchInformation patchInfo in patchInfos)
            {
                label1.Text = patchInfo.FileName;
                try
                {
                    await Task.Run(() => DownloadPatch(server.PatchPath, patchInfo));
                }
                catch (Exception)
                {
                    MessageBox.Show("文件下载失败: " + patchInfo.FileName);
                    Close();
                    return;
                }
                progressBar1.Value += (int)patchInfo.CompressedLength;
            }
            label1.Text = "更新完成";
            Process.Start(Program.ClientFileName, server.ServerIp + " " + server.Port);
            // On a form shown with ShowDialog, this closes the form and makes ShowDialog return
            // OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 读取补丁列表, 返回本地缺少或散列值不同的文件
        /// </summary>
        private static List<PatchInformation> GetOutdatedPatchInfos(string patchPath)
        {
            using (WebClient wc = new WebClient())
            using (MemoryStream stream = new MemoryStream(wc.DownloadData(patchPath + PatchFileName)))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                List<PatchInformation> list = new List<PatchInformation>();
                // Entries are read back to back until the stream ends; the loop relies on each
                // PatchInformation constructor advancing the reader past exactly one entry.
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    PatchInformation patchInfo = new PatchInformation(reader);
                    // Existence is checked first so GetCheckSum never opens a missing file; names
                    // resolve against the current directory.
                    if (!File.Exists(patchInfo.FileName) || !GetCheckSum(patchInfo.FileName).SequenceEqual(patchInfo.CheckSum))
                        list.Add(patchInfo);
                }
                return list;
            }
        }

        private static byte[] GetCheckSum(string fileName)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(fileName))
                return md5.ComputeHash(stream);
        }

        /// <summary>
        /// 下载补丁文件的压缩副本, 解压后写到原位置
        /// </summary>
        private static void DownloadPatch(string patchPath, PatchInformation patchInfo)
        {
            using (WebClient wc = new WebClient())
            using (MemoryStream stream = new MemoryStream(wc.DownloadData(patchPath + patchInfo.FileName + ".gz")))
            using (GZipStream gzip = new GZipStream(stream, CompressionMode.Decompress))
            {
                string directory = Path.GetDirectoryName(patchInfo.FileName);
                // Creates parent folders for names like Data/Map.txt; a bare file name gives an
                // empty directory and needs none.
                if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
                using (FileStream file = File.Create(patchInfo.FileName))
                    gzip.CopyTo(file);
            }
        }
    }
}
