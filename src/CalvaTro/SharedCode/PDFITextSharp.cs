/*
 * Produces a demo-marked or plain copy of a PDF at a fixed temp path, using Aspose.Pdf for the
 * live path and iTextSharp for two helpers. printSelectedPreviewBates clears the temp target and
 * calls writeBatesNumberWithAspose to write it. In demo mode that method places a faint diagonal
 * text artifact on odd pages only; otherwise it copies the file unchanged. Once the write call
 * returns, the source file is deleted. Of the two iTextSharp helpers, one interleaves a template
 * page into every even position and the other stamps text on odd pages into an in-memory buffer.
 */
using System;
using System.Linq;
using System.IO;
using iTextSharp.text.pdf;
using iTextSharp.text;

using Aspose.Pdf;
using System.Drawing;
using Aspose.Pdf.Facades;
using Image = iTextSharp.text.Image;
using Rectangle = iTextSharp.text.Rectangle;

namespace PDFRecoveryTool
{
    class PDFITextSharp
    {
        /// <summary>
        /// Returns the temp output path, or null after logging if anything throws, including the
        /// deletion of PDFSource.
        /// </summary>
        public string printSelectedPreviewBates(string PDFSource, string file)
        {
            string sSecondPdf = null;

            try
            {

                    // The output name is fixed, so each call replaces the previous call's output.
                    // Deleting it first means no file from an earlier call is left at that path if
                    // this write produces nothing.
                    string strFilePath = Common.TempFolderPath + "\\temp";

                    strFilePath += "\\TempDemo.pdf";
                    if (File.Exists(strFilePath))
                    {
                        File.Delete(strFilePath);
                    }

                    writeBatesNumberWithAspose(PDFSource, strFilePath);
                    File.Delete(PDFSource);
                    sSecondPdf = strFilePath;

            }
            catch (Exception ex)
            {
                Common.m_objLogFile.Error(ex.Message);
                sSecondPdf = null;
            }

            return sSecondPdf;
        }

        /// <summary>
        /// Builds a new PDF beside the source with a timestamped name. Odd positions copy source
        /// page i, and even positions take page 1 of DemoDoc.pdf from the executable folder
        /// instead. For example, a 4-page source yields src1, demo, src3, demo. Returns the new
        /// path, or "" on any exception.
        /// </summary>
        private string WriteAlternateTemplates(string PDFSource)
        {
            iTextSharp.text.Document document = null;
            PdfWriter writer = null;
            PdfReader stampingReader = null;
            PdfReader reader = null;
            try
            {
                reader = new PdfReader(PDFSource);
                string strPath = System.IO.Path.GetDirectoryName(PDFSource);
                stampingReader = new PdfReader(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\DemoDoc.pdf");
                string strDatePriview = System.DateTime.Now.ToString();
                // The current-culture date text has its separators and spaces replaced with
                // underscores so it can sit in a file name.
                strDatePriview = strDatePriview.Replace("\\", "_").Replace(":", "_").Replace("/", "_").Replace(" ", "_");
                strPath = strPath + "\\PreveiwDemo_" + strDatePriview + ".pdf";
                if (File.Exists(strPath))
                {
                    File.Delete(strPath);
                }

                // Page 1 only seeds the document size. Each loop pass calls SetPageSize before
                // NewPage because a size change applies to the next page started.
                Rectangle New_size = reader.GetPageSize(1);
                document = new iTextSharp.text.Document(New_size);
                writer = PdfWriter.GetInstance(document, new FileStream(strPath, FileMode.Create));
                document.Open();

                PdfContentByte cb = writer.DirectContent;
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                    if (i % 2 == 0)
                    {
                        document.SetPageSize(stampingReader.GetPageSizeWithRotation(1));
                        document.NewPage();
                        PdfImportedPage importedPage1 = writer.GetImportedPage(stampingReader, 1);
                        int iRotation1 = stampingReader.GetPageRotation(1);
                        // For 90 or 270 rotation, the matrix (0,-1,1,0) turns the imported page a
                        // quarter turn, and the Height offset shifts it back onto the page. Other
                        // rotations are drawn untransformed.
                        if (iRotation1 == 90 || iRotation1 == 270) cb.AddTemplate(importedPage1, 0, -1f, 1f, 0, 0,
                                            stampingReader.GetPageSizeWithRotation(1).Height);
                        else
                        {
                            cb.AddTemplate(importedPage1, 1f, 0, 0, 1f, 0, 0);
                        }
                    }
                    else
                    {
                        // Same placement as the template branch, but reading source page i.
                        document.SetPageSize(reader.GetPageSizeWithRotation(i));
                        document.NewPage();

                        PdfImportedPage importedPage = writer.GetImportedPage(reader, i);
                        int iRotation = reader.GetPageRotation(i);
                        if (iRotation == 90 || iRotation == 270) cb.AddTemplate(importedPage, 0, -1f, 1f, 0, 0,
                                            reader.GetPageSizeWithRotation(i).Height);
                        else
                        {
                            cb.AddTemplate(importedPage, 1f, 0, 0, 1f, 0, 0);
                        }
                    }
                }
                // Document and writer are closed first so the output file is complete. The source
                // is then deleted only on this success path.
                document.Close();
                writer.Close();
                reader.Close();
                File.Delete(PDFSource);
                return strPath;
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// Stamps text onto the odd pages through the over-content layer, flattens form fields, and
        /// returns the resulting PDF bytes without touching the input file.
        /// </summary>
        private byte[] writeBatesNumber(string pdfFile)
        {
            PdfReader reader = new PdfReader(pdfFile);
            using (MemoryStream stampStream = new MemoryStream())
            {
                PdfStamper stamp = new PdfStamper(reader, stampStream);

                for (int page = 1; page <= reader.NumberOfPages; page++)
                {
                    iTextSharp.text.Rectangle pageSize = reader.GetPageSizeWithRotation(page);
                    PdfContentByte over = stamp.GetOverContent(page);
                    over.BeginText();
                    if (page % 2 == 0)
                    {
                    }
                    else
                    {
                        setWatermarkForDemo(over, pageSize);
                        over.EndText();

                    }

                }

                // Close must run before ToArray so the stamper has written the whole PDF into
                // stampStream.
                stamp.FormFlattening = true;
                stamp.Close();
                return stampStream.ToArray();
            }



        }

        /// <summary>
        /// Uses non-embedded Helvetica Bold at 100pt, drawn from point (20,20) at 45 degrees so the
        /// text runs diagonally up from the lower-left corner.
        /// </summary>
        private void setWatermarkForDemo(PdfContentByte pdfPageContents,Rectangle pageSize)
        {

            BaseFont bf = BaseFont.CreateFont(BaseFont.HELVETICA_BOLD, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
            pdfPageContents.SetFontAndSize(bf, 100);
            pdfPageContents.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, "PRINOVEX DEMO",20,20,45);
        }
        /// <summary>
        /// Returns false only when the outer try catches an exception, which is logged.
        /// </summary>
        private bool writeBatesNumberWithAspose(string pdfFile,string targetPDFFile)
        {
            try
            {
                if (Common.IsDemoVersion)
                {
                    AsposeLicence aspLic = new AsposeLicence();
                    aspLic.IsValidAsposeLicense();

                    using (Aspose.Pdf.Document sourceDocument = new Aspose.Pdf.Document(pdfFile))
                    {

                        for (int pageNumber = 1; pageNumber <= sourceDocument.Pages.Count; pageNumber++)
                        {
                            Aspose.Pdf.Page objPage = sourceDocument.Pages[pageNumber];
                            // Pages are 1-based, so the watermark lands on pages 1, 3, 5 and so
                            // on, and even pages stay untouched.
                            if (pageNumber % 2 == 0)
                            {
                            }
                            else
                            {
                                double width = objPage.PageInfo.Width;
                                double height = objPage.PageInfo.Height;
                                Aspose.Pdf.WatermarkArtifact art = new Aspose.Pdf.WatermarkArtifact();
                                // 70pt black Helvetica Bold in WinAnsi encoding. The 0.25 opacity
                                // keeps the underlying page readable.
                                Aspose.Pdf.Facades.FormattedText faText = new Aspose.Pdf.Facades.FormattedText("PrinoVex Demo", System.Drawing.Color.Black, Aspose.Pdf.Facades.FontStyle.HelveticaBold, Aspose.Pdf.Facades.EncodingType.Winansi, false, 70);
                                art.SetText(faText);
                                art.ArtifactHorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center;
                                art.ArtifactVerticalAlignment = Aspose.Pdf.VerticalAlignment.Center;
                                art.Rotation = 45;
                                art.Opacity = 0.25;
                                // Margins are a quarter of the page size. A 612x792 page, for
                                // example, gets a left margin of 153 and a top margin of 198.
                                art.TopMargin = height / 4;
                                art.LeftMargin = width / 4;
                                sourceDocument.Pages[pageNumber].Artifacts.Add(art);
                            }
                        }

                        sourceDocument.Save(targetPDFFile, Aspose.Pdf.SaveFormat.Pdf);
                        return true;
                    }
                }
                else
                {
                    try
                    {
                        AsposeLicence asLic = new AsposeLicence();
                        asLic.IsValidAsposeLicense();
                        Aspose.Pdf.Document pdf = new Aspose.Pdf.Document(pdfFile);
                        // Overwrites any existing target. Loading the document first means an
                        // unreadable PDF throws before the copy. Exceptions here are caught
                        // without logging, and the method still returns true.
                        File.Copy(pdfFile, targetPDFFile, true);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                Common.m_objLogFile.Error(ex);
                return false;
            }
            return true;
        }
        
    }
}
