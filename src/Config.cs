using System;

namespace ZT.SDK
{
    /// <summary>
    /// 登录器设置, 由 ConfigReader 从 Config.ini 读写
    /// </summary>
    public static class Config
    {
        public static String SerListHost { get; set; } = "http://127.0.0.1:8080/";
    }
}
