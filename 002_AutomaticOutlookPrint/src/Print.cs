/*
 * Prints a list of files a set number of times and can then delete them. PrintFiles stores its
 * arguments in fields and calls DoPrinting once per file and copy. DoPrinting tries to open each
 * file as an image; if that works it prints through a PrintDocument whose page handler PrintImage
 * draws the image, otherwise PrintText hands the file to the shell's Print verb. PrintImage and
 * PrintText both read the file from m_sCurrentFileToPrint, so DoPrinting must set it before
 * printing starts. Errors are ignored or shown in a message box, and PrintFiles lets none reach
 * its caller.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;
using System.Media;

namespace AutomaticOutlookPrint
{
    class Print
    {
        #region Variables

        private List<string> m_sFilesName = new List<string>();
        private int m_iNumberOfCopies = 1;
        private bool m_bIsCollate = false;
        private bool m_bImageFitToPage = false;
        private bool m_bImageCentered = false;
        private string m_sCurrentFileToPrint;
        private bool m_bDeleteFiles;

        #endregion Variables

        public void PrintFiles(List<string> filesName, int numberOfCopies, 
            bool isCollate, bool imageFitToPage, bool imageCentered, bool isDelete)
        {
            try
            {
                m_sFilesName = filesName;
                m_iNumberOfCopies = numberOfCopies;
                m_bIsCollate = isCollate;
                m_bImageFitToPage = imageFitToPage;
                m_bImageCentered = imageCentered;
                m_bDeleteFiles = isDelete;

                // Collate prints all copies of one file before the next file; otherwise each pass
                // prints every file once. For files A and B with two copies, collated gives A, A,
                // B, B and uncollated gives A, B, A, B. A copy count of zero or less prints
                // nothing.
                if (m_bIsCollate)
                {
                    foreach (string s in m_sFilesName)
                    {
                        string file = s;

                        for (int i = 0; i < m_iNumberOfCopies; i++)
                            DoPrinting(file);
                    }
                }
                else
                {
                    for (int i = 0; i < m_iNumberOfCopies; i++)
                    {
                        foreach (string s in m_sFilesName)
                        {
                            string file = s;

                            DoPrinting(file);
                        }
                    }
                }

                // Deletion runs only after every print call has returned, and a file that cannot
                // be deleted is skipped without error.
                if (m_bDeleteFiles)
                    DeleteTempFiles(m_sFilesName);
            }
            catch { }
        }

        private void DeleteTempFiles(List<string> filesName)
        {
            foreach (string file in filesName)
            {
                try
                {
                    File.Delete(file);
                }
                catch
                { }
            }
        }

        private void DoPrinting(string file)
        {
            m_sCurrentFileToPrint = file;

            try
            {
                // Loading the image is only a type test. Success picks the image path, and any
                // exception, including one from creating or printing the document, falls through
                // to the shell print in PrintText.
                Image m = Image.FromFile(file);
                m.Dispose();

                PrintDocument p = new PrintDocument();
                // HasMorePages stays false, so each image prints as a one-page document.
                p.PrintPage += new PrintPageEventHandler(PrintImage);
                p.Print();
            }
            catch
            {
                PrintText();        
            }
        }

        private void PrintImage(object sender, PrintPageEventArgs e)
        {
            try
            {
                // The image is loaded again here because DoPrinting disposed its test copy.
                Image img = Image.FromFile(m_sCurrentFileToPrint);

                // PaperSize always reports portrait width and height, so the two values are
                // swapped unless the page is printed in landscape.
                bool bIschanged = e.PageSettings.Landscape;

                float fPrinterHeight;
                float fPrinterWidth;
                if (bIschanged)
                {
                    fPrinterHeight = e.PageSettings.PaperSize.Height;
                    fPrinterWidth = e.PageSettings.PaperSize.Width;
                }
                else
                {
                    fPrinterHeight = e.PageSettings.PaperSize.Width;
                    fPrinterWidth = e.PageSettings.PaperSize.Height;
                }

                // MarginBounds and PaperSize are both in hundredths of an inch, so they can be
                // mixed in the ratios below.
                float fMarginLeft = e.MarginBounds.Left;
                float fMarginTop = e.MarginBounds.Top;
                float fMarginRight = e.MarginBounds.Right;
                float fMarginBottom = e.MarginBounds.Bottom;

                // The image width goes into fImageHeghit and the height into fImageWidth. The code
                // below keeps that pairing, setting fImageHeghit against fPrinterHeight and
                // against the left-to-right margin span.
                float fImageHeghit = img.Width;
                float fImageWidth = img.Height;
                float fNewImgHeghit;
                float fNewImgWidth;

                if (m_bImageFitToPage)
                {
                    float fHeighPrintPageRatio = fPrinterHeight / fImageHeghit;
                    float fWidthPrintPageRatio = fPrinterWidth / fImageWidth;
                    // One scale factor is used for both sides, so the aspect ratio is kept: the
                    // smaller of the two margin spans divided by the image side along it, so the
                    // whole image fits. For example, a 200-unit span and an image dimension of
                    // 1000 give a factor of 0.2.
                    float fMarginRatio = System.Math.Min((fMarginRight - fMarginLeft) / fImageHeghit,
                        (fMarginBottom - fMarginTop) / fImageWidth);

                    // When this ratio test holds on a portrait page, the image is turned 90
                    // degrees and the factor is recomputed with the two margin spans exchanged,
                    // because the image's sides are now exchanged too.
                    if (fWidthPrintPageRatio >= fHeighPrintPageRatio)
                    {
                        if (!bIschanged)
                        {
                            img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            fMarginRatio = System.Math.Min((fMarginBottom - fMarginTop) / fImageHeghit,
                                (fMarginRight - fMarginLeft) / fImageWidth);
                        }
                    }

                    fImageHeghit = img.Width * fMarginRatio;
                    fImageWidth = img.Height * fMarginRatio;

                    // Fitting sets the centering field, so a fitted image is always centered. The
                    // setting then stays on for the later files of the same PrintFiles call.
                    m_bImageCentered = true;
                }

                // Centering uses the whole paper, not the margins: the offset is half the space
                // left over on each axis. A paper dimension of 850 and a drawn dimension of 600
                // give an offset of 125.
                float fX = (fPrinterHeight - fImageHeghit) / 2;
                float fY = (fPrinterWidth - fImageWidth) / 2;

                if (!m_bImageCentered)
                {
                    fX = fMarginLeft;
                    fY = fMarginTop;
                }

                e.Graphics.DrawImage(img, fX, fY, fImageHeghit, fImageWidth);
                img.Dispose();
            }
            catch { 
                // An error while loading or drawing shows this message from inside the page
                // handler.
                MessageBox.Show("Some problems with printer", "Automatic Outlook Print",
                    MessageBoxButtons.OK, MessageBoxIcon.Error); 
            }
        }

        private void PrintText()
        {
            try
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();

                // With UseShellExecute and the Print verb, the program registered for the file's
                // type does the printing. A type with no such verb throws and ends in the message
                // box below.
                p.StartInfo.FileName = m_sCurrentFileToPrint;
                p.StartInfo.UseShellExecute = true;
                p.EnableRaisingEvents = false;
                p.StartInfo.Verb = "Print";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                // Start returns false when the shell hands the file to a program that is already
                // running; there is no process to wait for then.
                if (!p.Start())
                    return;

                try
                {
                    // This call blocks until the print process exits, so the next file or copy is
                    // not started until the shell print has finished; a viewer that stays open
                    // after printing is waited for a minute at most.
                    p.WaitForExit(60000);
                }
                catch
                {
                    // If waiting fails, the process is ended so the loop can go on to the next
                    // file.
                    p.Kill();
                }
            }
            catch 
            {
                MessageBox.Show("Some problems with printer", "Automatic Outlook Print",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);           
            }
        }
    }
}
