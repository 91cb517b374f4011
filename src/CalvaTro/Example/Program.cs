using System;
using System.IO;
using log4net.Config;

namespace PDFRecoveryTool
{
    class Program
    {
        static void Main(string[] args)
        {
            BasicConfigurator.Configure();
            // The job deletes its source, so it gets a copy of the chosen PDF.
            string copy = Path.GetTempFileName();
            // Overwrite must be allowed because GetTempFileName has already created the empty file
            // at that path.
            File.Copy(args[0], copy, true);
            Console.WriteLine(new PDFITextSharp().printSelectedPreviewBates(copy, args[0]));
        }
    }
}
