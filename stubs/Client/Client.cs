// 替身: 游戏客户端. 这里没有真正的游戏, 这个小程序只把启动时得到的参数写到同目录的 Client.log 并打印出来.
using System;
using System.IO;

namespace Mir3.Stubs
{
    static class Client
    {
        static void Main(string[] args)
        {
            string line = string.Join(" ", args);
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Client.log"), line + Environment.NewLine);
            Console.WriteLine(line);
        }
    }
}
