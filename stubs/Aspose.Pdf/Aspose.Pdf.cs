// Stand-in for Aspose.PDF, which no registry here serves and which needs a paid key.
// Only the members that PDFRecoveryTool calls; the work is done with iTextSharp.
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Aspose.Pdf
{
    public enum HorizontalAlignment { Center }
    public enum VerticalAlignment { Center }
    public enum SaveFormat { Pdf }

    public class License
    {
        public void SetLicense(string licenseName)
        {
            // Setting any licence always throws here, whatever the name. Aspose.PDF's
            // License.SetLicense returns normally when it is given a valid licence file.
            throw new InvalidOperationException("No Aspose.PDF licence can be set: " + licenseName);
        }
    }

    public class Document : IDisposable
    {
        private readonly PdfReader reader;
        public PageCollection Pages { get; }

        public Document(string fileName)
        {
            reader = new PdfReader(fileName);
            Pages = new PageCollection(reader);
        }

        public void Save(string fileName, SaveFormat format)
        {
            using (FileStream output = new FileStream(fileName, FileMode.Create))
            {
                PdfStamper stamper = new PdfStamper(reader, output);
                for (int pageNumber = 1; pageNumber <= Pages.Count; pageNumber++)
                {
                    Page page = Pages[pageNumber];
                    foreach (WatermarkArtifact art in page.Artifacts)
                    {
                        art.Draw(stamper.GetOverContent(pageNumber), reader.GetPageSize(pageNumber));
                    }
                }
                stamper.Close();
            }
        }

        public void Dispose()
        {
            reader.Close();
        }
    }

    public class PageCollection
    {
        private readonly List<Page> pages = new List<Page>();

        public PageCollection(PdfReader reader)
        {
            for (int pageNumber = 1; pageNumber <= reader.NumberOfPages; pageNumber++)
            {
                Rectangle size = reader.GetPageSize(pageNumber);
                pages.Add(new Page { PageInfo = new PageInfo { Width = size.Width, Height = size.Height } });
            }
        }

        public int Count => pages.Count;
        public Page this[int pageNumber] => pages[pageNumber - 1];
    }

    public class Page
    {
        public PageInfo PageInfo { get; set; }
        public List<WatermarkArtifact> Artifacts { get; } = new List<WatermarkArtifact>();
    }

    public class PageInfo
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class WatermarkArtifact
    {
        private Facades.FormattedText text;
        public HorizontalAlignment ArtifactHorizontalAlignment { get; set; }
        public VerticalAlignment ArtifactVerticalAlignment { get; set; }
        public double Rotation { get; set; }
        public double Opacity { get; set; }
        public double TopMargin { get; set; }
        public double LeftMargin { get; set; }

        public void SetText(Facades.FormattedText formattedText)
        {
            text = formattedText;
        }

        /// <summary>
        /// Draw always centres the text on the page in Helvetica Bold and ignores the alignment and
        /// margin properties, which Aspose.PDF applies when it places an artifact.
        /// </summary>
        internal void Draw(PdfContentByte over, Rectangle pageSize)
        {
            over.SaveState();
            over.SetGState(new PdfGState { FillOpacity = (float)Opacity });
            over.BeginText();
            over.SetFontAndSize(BaseFont.CreateFont(BaseFont.HELVETICA_BOLD, BaseFont.WINANSI, BaseFont.NOT_EMBEDDED), text.FontSize);
            over.SetColorFill(new BaseColor(text.Color.R, text.Color.G, text.Color.B));
            over.ShowTextAligned(Element.ALIGN_CENTER, text.Text, (pageSize.Left + pageSize.Right) / 2,
                (pageSize.Bottom + pageSize.Top) / 2, (float)Rotation);
            over.EndText();
            over.RestoreState();
        }
    }
}

namespace Aspose.Pdf.Facades
{
    public enum FontStyle { HelveticaBold }
    public enum EncodingType { Winansi }

    public class FormattedText
    {
        /// <summary>
        /// The font style, encoding and embedding arguments are ignored in this stub, while
        /// Aspose.PDF's FormattedText uses them to choose the font.
        /// </summary>
        public FormattedText(string text, System.Drawing.Color color, FontStyle fontStyle, EncodingType encodingType, bool embedded, float fontSize)
        {
            Text = text;
            Color = color;
            FontSize = fontSize;
        }

        internal string Text { get; }
        internal System.Drawing.Color Color { get; }
        internal float FontSize { get; }
    }
}
