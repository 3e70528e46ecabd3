/*
 * Copies settings between Config.ini in the current directory and the public static properties of
 * Config by reflection; Save writes one Name=value line per property, and Load reads such lines
 * back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ZT.SDK
{
    /// <summary>
    /// 读写 Config.ini: 每行一个 名称=值, 缺少的设置保留默认值
    /// </summary>
    public static class ConfigReader
    {
        private const string ConfigFileName = "Config.ini";

        public static void Load()
        {
            if (!File.Exists(ConfigFileName)) return;
            foreach (String line in File.ReadAllLines(ConfigFileName))
            {
                int index = line.IndexOf('=');
                // Skips lines with no '=' or with '=' first; a name that matches no property is
                // ignored.
                if (index <= 0) continue;
                PropertyInfo property = typeof(Config).GetProperty(line.Substring(0, index).Trim());
                if (property != null) property.SetValue(null, line.Substring(index + 1).Trim());
            }
        }

        public static void Save()
        {
            File.WriteAllLines(ConfigFileName, typeof(Config).GetProperties().Select(p => p.Name + "=" + p.GetValue(null)));
        }
    }
}
