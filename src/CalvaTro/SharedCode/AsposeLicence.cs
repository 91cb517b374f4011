/*
 * Reports whether the licence file Aspose.Pdf.lic can be set, turning any exception into false.
 */
using System;

namespace PDFRecoveryTool
{
    class AsposeLicence
    {
        public bool IsValidAsposeLicense()
        {
            try
            {
                new Aspose.Pdf.License().SetLicense("Aspose.Pdf.lic");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
