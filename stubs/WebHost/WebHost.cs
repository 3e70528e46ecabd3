// 替身: 游戏的网站主机. 在 127.0.0.1 上提供服务器列表 SList.Bin 和补丁目录 Patch/;
// 每次启动都用登录器自己的 ServerInformation.Save 和 PatchInformation.Save 从 servers.txt 与样例客户端目录 Patch/ 重新生成.
// 用法: mono WebHost.exe [端口, 默认 8080] [数据目录, 默认程序所在目录]
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Threading;

namespace Mir3.Stubs
{
    public sealed class WebHost
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<String, byte[]> files = new Dictionary<String, byte[]>();

        public WebHost(string dataFolder, int port)
        {
            string address = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(address);
            files["/" + LMain.PServerFileName] = Write(writer =>
            {
                foreach (String line in File.ReadAllLines(Path.Combine(dataFolder, "servers.txt")))
                {
                    string[] fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length < 4 || fields[0].StartsWith("#")) continue;
                    new ServerInformation { CityName = fields[0], ServerName = fields[1], ServerIp = fields[2], Port = fields[3], PatchPath = address + "Patch/" }.Save(writer);
                }
            });
            string patchFolder = Path.GetFullPath(Path.Combine(dataFolder, "Patch"));
            files["/Patch/" + UpdateForm.PatchFileName] = Write(writer =>
            {
                foreach (String path in Directory.GetFiles(patchFolder, "*", SearchOption.AllDirectories))
                {
                    string fileName = path.Substring(patchFolder.Length + 1).Replace('\\', '/');
                    byte[] data = File.ReadAllBytes(path);
                    byte[] compressed;
                    using (MemoryStream stream = new MemoryStream())
                    {
                        using (GZipStream gzip = new GZipStream(stream, CompressionMode.Compress))
                            gzip.Write(data, 0, data.Length);
                        compressed = stream.ToArray();
                    }
                    files["/Patch/" + fileName + ".gz"] = compressed;
                    using (MD5 md5 = MD5.Create())
                        new PatchInformation { FileName = fileName, CompressedLength = compressed.Length, CheckSum = md5.ComputeHash(data) }.Save(writer);
                }
            });
        }

        private static byte[] Write(Action<BinaryWriter> write)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                    write(writer);
                return stream.ToArray();
            }
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                Console.WriteLine("GET " + path);
                byte[] data;
                if (files.TryGetValue(path, out data))
                    context.Response.OutputStream.Write(data, 0, data.Length);
                else
                    context.Response.StatusCode = 404;
                context.Response.Close();
            }
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string dataFolder = args.Length > 1 ? args[1] : AppDomain.CurrentDomain.BaseDirectory;
            new WebHost(dataFolder, port).Start();
            Console.WriteLine("WebHost: http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
