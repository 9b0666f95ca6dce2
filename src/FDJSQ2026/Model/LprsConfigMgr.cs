/*
 * Reads and writes the LPR rate table, kept as a UTF-8 text file beside the executable. Get turns
 * each line into an LprInfo and skips blank lines and lines without exactly three fields. Save
 * overwrites the whole file with the given lines.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace FDJSQ2026.Model
{
    /// <summary>
    /// LPR配置信息管理
    /// </summary>
    public class LprsConfigMgr
    {
        /// <summary>
        /// Public and mutable, so changing it redirects both Get and Save.
        /// </summary>
        public static string FileName = "LPR.csv";

        /// <summary>
        /// 获取LPR列表
        /// </summary>
        /// <returns></returns>
        public static List<LprInfo> Get()
        {
            var result = new List<LprInfo>();
            var fileName = Path.Combine(
            Application.StartupPath, FileName);
            // A missing file yields an empty list rather than an error.
            if (File.Exists(fileName))
            {
                var lines = File.ReadAllLines(fileName, Encoding.UTF8);
                foreach (var line in lines)
                {
                    if (string.IsNullOrEmpty(line))
                        continue;
                    if (line.Trim() == "")
                        continue;

                    // Fields are split on spaces or tabs, not commas, so "2021年12月15日\t3.80 4.65"
                    // gives three fields.
                    var tmp = line.Trim().Replace("\t", " ");
                    var ps = tmp.Split(
                    new char[] { ' ', '\t' },
                    StringSplitOptions.RemoveEmptyEntries);
                    if (ps.Length != 3)
                        continue;

                    // An unparseable date or rate throws from the LprInfo constructor and aborts
                    // the whole read.
                    var lprInfo = new LprInfo(ps[0], ps[1], ps[2]);
                    result.Add(lprInfo);
                }
            }
            return result;
        }

        public static void Save(string[] contents)
        {
            var fileName = Path.Combine(Application.StartupPath, FileName);
            var path = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            File.WriteAllLines(fileName, contents, Encoding.UTF8);
        }
    }
}
