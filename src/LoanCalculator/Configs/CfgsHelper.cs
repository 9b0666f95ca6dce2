/*
 * Saves settings objects as JSON files and reads them back, by default in a configs folder beside
 * the application executable. Save serializes with Json.NET and writes UTF-8; Get builds the same
 * default path from typeof(T) and returns the supplied default when the file is missing or reading
 * fails.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;

namespace LoanCalculator.Configs
{
    /// <summary>
    /// 配置帮助类
    /// </summary>
    public class CfgsHelper
    {
        /// <summary>
        /// All members are static, and the private constructor blocks instances.
        /// </summary>
        private CfgsHelper() { }


        public static void Save(object obj, string fn = null)
        {
            try
            {
                string json = JsonConvert.SerializeObject(obj);
                // The default file name comes from obj.ToString(), so it matches Get's typeof(T)
                // name only while ToString is not overridden.
                string type = obj.ToString();
                string folder = Path.Combine(System.Windows.Forms.Application.StartupPath, "configs");

                DirectoryInfo dirInfo = new DirectoryInfo(folder);
                if (!dirInfo.Exists)
                    Directory.CreateDirectory(folder);

                if (string.IsNullOrEmpty(fn))
                    fn = Path.Combine(folder, type + ".json");

                // Any existing file at this path is overwritten.
                File.WriteAllText(fn, json, Encoding.UTF8);
            }
            catch
            {
                // Every failure, including a null obj reaching ToString, surfaces as this one
                // exception type and message.
                throw new Exception("保存配置出错！");
            }
        }

        public static T Get<T>(T defaultObj, string fn = null)
        {
            try
            {
                string folder = Path.Combine(System.Windows.Forms.Application.StartupPath, "configs");
                string type = typeof(T).ToString();

                if (string.IsNullOrEmpty(fn))
                    fn = Path.Combine(folder, type + ".json");

                if (File.Exists(fn))
                {
                    //读取
                    string json = File.ReadAllText(fn, Encoding.UTF8);
                    // A file holding JSON null yields default(T), not defaultObj.
                    return JsonConvert.DeserializeObject<T>(json);
                }
                else
                    return defaultObj;
            }
            catch
            {
                // Unreadable or malformed files also fall back to defaultObj, so callers cannot
                // tell a bad file from a missing one.
                return defaultObj;
            }
        }
    }
}
