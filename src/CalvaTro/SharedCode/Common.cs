using System.IO;
using log4net;

namespace PDFRecoveryTool
{
    static class Common
    {
        // No licence key exists, so the program is the demo version.
        public static bool IsDemoVersion = true;
        public static string TempFolderPath = Path.GetTempPath();
        /// <summary>
        /// Shared logger; it writes nothing until log4net is configured, which Main does first.
        /// </summary>
        public static ILog m_objLogFile = LogManager.GetLogger(typeof(Common));
    }
}
