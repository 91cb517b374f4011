/*
 * Tests the preview that PDFITextSharp.printSelectedPreviewBates builds from PDFs generated by
 * MakePdf, checking the output pages and that the source is deleted. The demo and licensed cases
 * switch on the shared static Common.IsDemoVersion.
 */
using System.IO;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using PDFRecoveryTool;
using Xunit;

public class PDFITextSharpTests
{
    private static string MakePdf(int pages)
    {
        string path = Path.GetTempFileName();
        Document document = new Document();
        PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
        document.Open();
        for (int page = 1; page <= pages; page++)
        {
            document.NewPage();
            document.Add(new Paragraph("Page " + page));
        }
        document.Close();
        return path;
    }

    [Fact]
    public void DemoPreviewWatermarksOddPagesAndDeletesSource()
    {
        string source = MakePdf(3);
        string preview = new PDFITextSharp().printSelectedPreviewBates(source, "chosen.pdf");

        PdfReader reader = new PdfReader(preview);
        Assert.Equal(3, reader.NumberOfPages);
        for (int page = 1; page <= 3; page++)
        {
            string content = Encoding.ASCII.GetString(reader.GetPageContent(page));
            // Demo mode marks odd pages only, so pages 1 and 3 expect the watermark text and page
            // 2 expects none.
            Assert.Equal(page != 2, content.Contains("PrinoVex Demo"));
        }
        reader.Close();
        Assert.False(File.Exists(source));
    }

    [Fact]
    public void LicensedPreviewCopiesSourceUnchanged()
    {
        string source = MakePdf(2);
        byte[] original = File.ReadAllBytes(source);
        Common.IsDemoVersion = false;
        try
        {
            string preview = new PDFITextSharp().printSelectedPreviewBates(source, "chosen.pdf");
            Assert.Equal(original, File.ReadAllBytes(preview));
            Assert.False(File.Exists(source));
        }
        finally
        {
            // Common.IsDemoVersion is static and shared by every test, so it is set back to true
            // even when an assertion fails.
            Common.IsDemoVersion = true;
        }
    }

    [Fact]
    public void SourceThatIsNotAPdfIsLoggedAndGivesNoFile()
    {
        MemoryAppender appender = new MemoryAppender();
        // Attaching a MemoryAppender to the root logger lets the test read the logged events back
        // and look for an error.
        BasicConfigurator.Configure(appender);
        string source = Path.GetTempFileName();
        File.WriteAllText(source, "not a pdf");

        string preview = new PDFITextSharp().printSelectedPreviewBates(source, "chosen.pdf");

        Assert.Contains(appender.GetEvents(), e => e.Level == Level.Error);
        // File.Exists is also false for null, so either a null result or a path with no file
        // passes.
        Assert.False(File.Exists(preview));
    }

    [Fact]
    public void AsposeLicenceStaysRefused()
    {
        Assert.False(new AsposeLicence().IsValidAsposeLicense());
    }
}
