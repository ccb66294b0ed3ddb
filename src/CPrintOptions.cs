/*
 * Prints or previews plain text, a configuration listing, an image, or a bar code image with
 * caption lines, all through one PrintDocument. Each public entry point stores what to print in
 * fields and sets m_PrintOpt. Those fields are the text with a StringReader over it, the font, the
 * brush and the image. The PrintPage handler chosen by the constructor then reads them page by
 * page. The text handlers wrap lines to a character count taken from the margin width and font
 * size, carry a part line to the next row or page, and rewind the reader after the last page so a
 * preview can be followed by a print. Every print or preview first checks that a printer is
 * installed.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO; 
using System.Windows.Forms;
using System.Collections.Specialized;


public partial class CPrintOptions
{
    /// <summary>
    /// Numbering starts at 1, so an m_PrintOpt never assigned (zero) matches no branch of either
    /// PrintPage handler and the page comes out blank.
    /// </summary>
    private enum PrintOptions{PRINT_TEXT=1,PRINT_IMAGE,PRINT_RS232_BAR_CODE,PRINT_CLONING_BAR_CODE};
    //Print option to select - text or image

    #region Private member data
    private PrintOptions m_PrintOpt;
    //Define objects of Printing & other classes
    PrintDialog m_pDlgPrint ;
    PageSetupDialog m_pPageSetupDlg ;
    /// <summary>
    /// Replaced with a fresh PageSettings each time DisplayPageSettings runs, before the page setup
    /// dialog opens.
    /// </summary>
    PageSettings m_pPgSetting;
    PrintDocument m_pPrintDoc;
    private PrintPreviewDialog m_pPrintPreview ;
    /// <summary>
    /// Font and brush come from each caller and are not disposed here; both page handlers take the
    /// brush as a SolidBrush.
    /// </summary>
    private Font m_pFont ;//* Set print font and stringformat *
    private Brush m_pBrush; 
    private string m_pStrText ;//* Text to be printed *
    private Object m_pObjToPrint;
    private Image m_pImage ;
    /// <summary>
    /// Its read position is what carries a text job from one page to the next, so every entry point
    /// recreates it, and the text handlers recreate it after the last page.
    /// </summary>
    private StringReader m_pStringReader ;//* Helper class to read lines of text *
    //Holds configured TestMode settings
    StringCollection m_strarrSetting;
    //Holds all current modes including "Mono/Color" etc
    StringCollection m_strarrCurrent;
    //Holds all non-configurable misc data from CCP4
    StringCollection m_strarrRange;
    //Line still being printed across several rows
    private string m_pStrLine;
  
    #endregion

    #region Public member data
    /// <summary>
    /// Stored from the constructor argument; which PrintPage handler runs depends on which
    /// constructor was called, not on this value.
    /// </summary>
    public bool m_bFromConfigure;
    
    #endregion

    #region private Functions
    //Get the literals
    private string GetStringLiteral(string f_pStrLiteralId)
    {
        return CApplicationSettings.GetStringLiteral(f_pStrLiteralId);
    }
    //True when a printer is installed; otherwise tells the user so
    private bool IsPrinterInstalled()
    {
        // A failure while enumerating printers counts as no printer: the user sees the message
        // below and the caller gets false.
        try
        {
            if(PrinterSettings.InstalledPrinters.Count > 0)
                return true;
        }
        catch(Exception)
        {
        }
        MessageBox.Show(GetStringLiteral("IDS_NO_PRINTER_INSTALLED"), GetStringLiteral("IDS_APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        return false;
    }
    #endregion 

    #region Constructor
    /// <summary>
    /// Subscribes printConf_PrintPage whatever the flag's value, so callers that print the
    /// configuration listing or the cloning bar code use this overload.
    /// </summary>
    public CPrintOptions(bool f_bFromConfigure)
    {          
        m_pDlgPrint= new PrintDialog(); 
        m_pPrintDoc = new PrintDocument();  
        m_pPageSetupDlg = new PageSetupDialog();  
        m_pPrintDoc.PrintPage+= new PrintPageEventHandler(printConf_PrintPage);
        m_pPrintPreview = new PrintPreviewDialog() ;
        // The document is given the dialog's PrinterSettings object, so a printer chosen in the
        // dialog is the one the document prints to.
        m_pDlgPrint.PrinterSettings=new PrinterSettings();
        m_pPrintDoc.PrinterSettings=m_pDlgPrint.PrinterSettings;
        m_bFromConfigure=f_bFromConfigure;
        m_pStrLine=null;
    }
    /// <summary>
    /// Subscribes printDoc_PrintPage, which keeps its wrapping offset in the shared
    /// Module.g_nLineOffset and draws no cloning bar code.
    /// </summary>
    public CPrintOptions()
    {         
        m_pDlgPrint= new PrintDialog(); 
        m_pPrintDoc = new PrintDocument();  
        m_pPageSetupDlg = new PageSetupDialog();  
        m_pPrintDoc.PrintPage+= new PrintPageEventHandler(printDoc_PrintPage);
        m_pPrintPreview = new PrintPreviewDialog() ;
        m_pDlgPrint.PrinterSettings=new PrinterSettings();
        m_pPrintDoc.PrinterSettings=m_pDlgPrint.PrinterSettings;
        m_bFromConfigure=false;
        m_pStrLine=null;        
    }
    #endregion

    #region Printing
    /// <summary>
    /// Draws one page for the parameterless constructor. Text pages wrap long lines into rows of
    /// nCountPerLine - 1 characters. Between rows and pages the current line is kept in m_pStrLine
    /// and the position inside it in Module.g_nLineOffset. Bar code pages draw the image and every
    /// caption line on a single page.
    /// </summary>
    public void printDoc_PrintPage(System.Object sender, PrintPageEventArgs e)
    {   
        string text=null ;
        float linesPerPage = 0 ;
        int count = 0 ;
        float x ;
        float y;
        int nCountPerLine;
        SizeF sizef = new SizeF();
        x=e.MarginBounds.Left;
        y=e.MarginBounds.Top;
        Rectangle pRect;
        pRect=e.PageBounds;        
        int PageWidth=e.PageBounds.Right; 
        int PageHeight=e.PageBounds.Bottom;
        
        sizef.Width= e.PageSettings.PrinterResolution.X;              
        sizef.Height= e.PageSettings.PrinterResolution.Y;              
        if(m_PrintOpt==PrintOptions.PRINT_TEXT)
        {                            
            //*** Determine how many lines can fit on one page  
            Font newFont=m_pFont;                
            SolidBrush sbrush=m_pBrush as SolidBrush;           
            // Kept as a float: with a margin height of 52.4 rows the loop below runs while count <
            // 52.4, so it draws 53 rows.
            linesPerPage =(e.MarginBounds.Height/(newFont.GetHeight(e.Graphics)));
            // Characters per row: for example, a margin width of 900 divided by a 10-point font size
            // gives 90.
            nCountPerLine=(int)(e.MarginBounds.Width/(newFont.Size));
            
            if(linesPerPage>0)
            {
                do
                {
                    // A new line is read only when no split line is pending and the shared offset
                    // is zero; otherwise this row continues m_pStrLine.
                    if(m_pStrLine==null && Module.g_nLineOffset == 0)
                    {
                        text = m_pStringReader.ReadLine();
                        if(text==null)
                            break;
                    }

                    y=newFont.GetHeight(e.Graphics) * count + e.MarginBounds.Top;

                    if(m_pStrLine==null)
                        m_pStrLine = text;
                    if(m_pStrLine.Length>nCountPerLine)
                    {
                        // With nCountPerLine 90 and a 200-character line, rows of 89 characters
                        // start at offsets 0 and 89. At offset 178, 178 + 90 is not below 200, so
                        // the last 22 characters go through the else branch, which clears
                        // m_pStrLine and resets the offset to 0.
                        if(Module.g_nLineOffset + nCountPerLine < m_pStrLine.Length)
                        {
                            e.Graphics.DrawString(m_pStrLine.Substring(Module.g_nLineOffset,nCountPerLine - 1),newFont,sbrush,x,y, new StringFormat()); 
                            Module.g_nLineOffset = nCountPerLine - 1 + Module.g_nLineOffset;
                        }
                        else
                        {
                            String pStrtest = m_pStrLine.Substring(Module.g_nLineOffset,m_pStrLine.Length - Module.g_nLineOffset);
                            e.Graphics.DrawString(pStrtest,newFont,sbrush,x,y, new StringFormat());
                            m_pStrLine=null;
                            Module.g_nLineOffset=0;
                        }
                    }
                    else
                    {
                        // A line that fits in one row is drawn whole, and nothing is carried over.
                        e.Graphics.DrawString(text,newFont,sbrush,x,y, new StringFormat()); 
                        m_pStrLine=null;
                    }

                    count++;
                }while(count < linesPerPage) ;

                // More pages are requested while the last read returned a line; a null read ends
                // the job below.
                if(text!=null)
                    e.HasMorePages = true;
            }

            //* Reset the string reader when the text is done *
            if(text==null)
            {
                e.HasMorePages = false;
                // Rewinding lets the same object print or preview the text again from its first
                // line.
                m_pStringReader = new StringReader(m_pStrText);
            }
        }        

        // Image mode draws the image once, at the top-left margin and at its own size.
        if(m_PrintOpt==PrintOptions.PRINT_IMAGE && m_pImage!=null)
        {
             //* Print the image at the defined margins *
            e.Graphics.DrawImage(m_pImage,x,y);     //* Modify for image scaling *
        }

        if(m_PrintOpt==PrintOptions.PRINT_RS232_BAR_CODE)
        {             
            Font newFont=m_pFont;   
            SolidBrush sbrush=m_pBrush as SolidBrush;
            if(m_pImage!=null)
            {
                e.Graphics.DrawImage(m_pImage,x,y);     //* Modify for image scaling *
                // Caption rows start 10 units below the image: y becomes the image height plus the
                // top margin plus 10, and each further line sits one font height lower.
                y=m_pImage.Height + y + 10;
                float yText=y;
                text = m_pStringReader.ReadLine() ;
                if(text!=null)
                {
                    do 
                    {
                        y=newFont.GetHeight(e.Graphics) * count + yText;
                        e.Graphics.DrawString(text,newFont,sbrush,x,y, new StringFormat()); 
                        count++;
                        text = m_pStringReader.ReadLine() ;
                    } 
                    while(text!=null) ;
                }
                
            }
            // All caption lines are drawn on this one page, so no second page is requested.
            e.HasMorePages = false;
                                    
        }
       
    }//* End of Page Print Event *
    #endregion
    #region Public Functions

    /// <summary>
    /// Builds the listing with SetConfText, then shows it maximized in the preview dialog; the
    /// preview opens only when a printer is installed.
    /// </summary>
    public void ConfTextPreview(StringCollection f_strarrSetting,StringCollection f_strarrCurrent,StringCollection f_strarrRange,Font f_font ,Brush f_pBrush)
    {
            SetConfText(f_strarrSetting,f_strarrCurrent,f_strarrRange,f_font,f_pBrush);
            m_pPrintPreview.Document = m_pPrintDoc;  
            m_pPrintPreview.WindowState = FormWindowState.Maximized;
            m_pPrintPreview.FormBorderStyle = FormBorderStyle.FixedDialog;
          
            if(IsPrinterInstalled())
                m_pPrintPreview.ShowDialog() ;
    }

    public void TextPreview(string f_pStrText,Font f_font ,Brush f_pBrush)
    {
            m_pStrText=f_pStrText;          
            // The reader is recreated so the preview starts at the text's first line, even after
            // an earlier job stopped part way.
            m_pStringReader=new StringReader(m_pStrText);    
            m_pFont = f_font;
            m_pBrush=f_pBrush;      
            m_PrintOpt=PrintOptions.PRINT_TEXT;            
            m_pPrintPreview.Document = m_pPrintDoc;  
            m_pPrintPreview.WindowState = FormWindowState.Maximized;
            m_pPrintPreview.FormBorderStyle = FormBorderStyle.FixedDialog;           
            if(IsPrinterInstalled())
               m_pPrintPreview.ShowDialog() ;
     }   

    /// <summary>
    /// The text is stored before the dialog, so it is ready when Print raises PrintPage; m_PrintOpt
    /// is set only after the user confirms, so a cancelled dialog leaves the previous mode in
    /// place.
    /// </summary>
    public void PrintText(string f_pStrText ,Font f_font,Brush f_pBrush) 
    {
     
        m_pStrText=f_pStrText;        
        m_pStringReader=new StringReader(m_pStrText);   
        m_pFont= f_font;   
        m_pBrush=f_pBrush;
        if (IsPrinterInstalled() && (m_pDlgPrint.ShowDialog() == DialogResult.OK)) 
        {   
            m_PrintOpt=PrintOptions.PRINT_TEXT;
                        
            m_pPrintDoc.PrinterSettings =m_pDlgPrint.PrinterSettings;
            // Print raises PrintPage once per page until the handler sets HasMorePages to false.
            m_pPrintDoc.Print() ;
            
        }
    }//* End Print Text *
    /// <summary>
    /// Builds the same listing as ConfTextPreview and sends it to the printer the user confirms.
    /// </summary>
    public void PrintConfText(StringCollection f_strarrSetting,StringCollection f_strarrCurrent,StringCollection f_strarrRange,Font f_font,Brush f_pBrush) 
        {
            SetConfText(f_strarrSetting,f_strarrCurrent,f_strarrRange,f_font,f_pBrush);
            if (IsPrinterInstalled() && (m_pDlgPrint.ShowDialog() == DialogResult.OK)) 
            {
                 m_PrintOpt=PrintOptions.PRINT_TEXT;                        
                 m_pPrintDoc.PrinterSettings =m_pDlgPrint.PrinterSettings;
                 m_pPrintDoc.Print() ;
            
            }
        }
    /// <summary>
    /// The configuration listing: a line per setting with its current value and its range, in
    /// columns; pages start again from its first line.
    /// </summary>
    internal void SetConfText(StringCollection f_strarrSetting,StringCollection f_strarrCurrent,StringCollection f_strarrRange,Font f_font,Brush f_pBrush)
    {
        m_strarrSetting=f_strarrSetting;
        m_strarrCurrent=f_strarrCurrent;
        m_strarrRange=f_strarrRange;
        m_pFont= f_font;
        m_pBrush=f_pBrush;
        m_PrintOpt=PrintOptions.PRINT_TEXT;
        System.Text.StringBuilder pStrText=new System.Text.StringBuilder();
        // The current and range collections are indexed by the setting's position, so each needs
        // at least as many entries as m_strarrSetting. For example, setting "Mode", current
        // "Color" and an empty range give "Mode" padded to 32 characters, a space, "Color" padded
        // to 14, and TrimEnd then removes the trailing blanks.
        for(int i=0;i<m_strarrSetting.Count;i++)
            pStrText.AppendLine(String.Format("{0,-32} {1,-14} {2}",m_strarrSetting[i],m_strarrCurrent[i],m_strarrRange[i]).TrimEnd());
        m_pStrText=pStrText.ToString();
        m_pStringReader=new StringReader(m_pStrText);
        // Clears any part line left from an earlier job, so the listing starts with its own first
        // line.
        m_pStrLine=null;
    }
    /// <summary>
    /// Prints a bar code (f_bCloning: the cloning bar code, otherwise the RS232 bar code) with its
    /// caption lines below it.
    /// </summary>
    public void PrintBarCode(Image f_pImage,string f_pStrCaption,Font f_font,Brush f_pBrush,bool f_bCloning)
    {
        m_pImage=f_pImage;
        m_pStrText=f_pStrCaption;
        m_pStringReader=new StringReader(m_pStrText);
        m_pFont=f_font;
        m_pBrush=f_pBrush;
        // The cloning mode is drawn only by printConf_PrintPage; printDoc_PrintPage handles only
        // the RS232 mode.
        m_PrintOpt=f_bCloning ? PrintOptions.PRINT_CLONING_BAR_CODE : PrintOptions.PRINT_RS232_BAR_CODE;
        if (IsPrinterInstalled() && (m_pDlgPrint.ShowDialog() == DialogResult.OK)) 
        {
            m_pPrintDoc.PrinterSettings =m_pDlgPrint.PrinterSettings;
            m_pPrintDoc.Print() ;
        }
    }
    public void DisplayPageSettings() 
    {        
        // The document's default page settings are replaced with fresh ones before the dialog
        // opens, so the dialog starts from new settings each time.
        m_pPgSetting = new PageSettings();
        m_pPrintDoc.DefaultPageSettings=m_pPgSetting; 
        m_pPageSetupDlg.Document = m_pPrintDoc;                 
        if(IsPrinterInstalled())
        {
            if (m_pPageSetupDlg.ShowDialog() == DialogResult.OK) 
            {
                // On OK the chosen page settings become the document's defaults, and the
                // document's printer settings go to the print dialog, so the next print uses the
                // same printer.
                m_pPrintDoc.DefaultPageSettings= m_pPageSetupDlg.PageSettings;
                m_pDlgPrint.PrinterSettings=m_pPrintDoc.PrinterSettings;

            }
        }
    }
    #endregion

    #region Image printing
    /// <summary>Prints f_pImage at the top-left margin after the user confirms the print dialog.</summary>
    public void PrintImage(Image f_pImage)
    {
        // The image is held by reference until a later call replaces it.
        m_pImage = f_pImage;
        m_PrintOpt = PrintOptions.PRINT_IMAGE;
        if (IsPrinterInstalled() && (m_pDlgPrint.ShowDialog() == DialogResult.OK))
        {
            m_pPrintDoc.PrinterSettings = m_pDlgPrint.PrinterSettings;
            m_pPrintDoc.Print();
        }
    }

    public void ImagePreview(Image f_pImage)
    {
        m_pImage = f_pImage;
        m_PrintOpt = PrintOptions.PRINT_IMAGE;
        m_pPrintPreview.Document = m_pPrintDoc;
        m_pPrintPreview.WindowState = FormWindowState.Maximized;
        if (IsPrinterInstalled())
            m_pPrintPreview.ShowDialog();
    }

    /// <summary>
    /// Disposes only the dialogs and the document; the font, brush and image stay with their
    /// callers.
    /// </summary>
    public void Dispose()
    {
        m_pDlgPrint.Dispose();
        m_pPageSetupDlg.Dispose();
        m_pPrintPreview.Dispose();
        m_pPrintDoc.Dispose();
    }
    #endregion

    #region Barcode
    /// <summary>
    /// Draws one page for the constructor that takes the flag. Each text row takes the carried-over
    /// rest of a split line first, or else the reader's next line. A line longer than nCountPerLine
    /// shows its first nCountPerLine characters and carries the rest, so a 200-character line at 90
    /// per row prints rows of 90, 90 and 20.
    /// </summary>
    public void printConf_PrintPage(System.Object sender, PrintPageEventArgs e)
    {   
        string text ;
        float linesPerPage = 0 ;
        int count = 0 ;
        float x ;
        float y;
        SizeF sizef = new SizeF();
        int XPadding=20;
        x=e.MarginBounds.Left;
        y=e.MarginBounds.Top;

        if(m_PrintOpt==PrintOptions.PRINT_TEXT)
        {   

            Font newFont=m_pFont;                
            SolidBrush sbrush=m_pBrush as SolidBrush;           
            //* Calculate the number of whole lines per page *            
            linesPerPage =(int)(e.MarginBounds.Height/(newFont.GetHeight(e.Graphics)));
            // Characters per row are the margin width divided by the font's point size, truncated:
            // 650 / 9 gives 72.
            int nCountPerLine=(int)(e.MarginBounds.Width/(newFont.Size));

                    if(linesPerPage>0)
                    {
                        do
                        {
                        // The rest of a line longer than a row comes first, in the next row.
                        text = m_pStrLine!=null ? m_pStrLine : m_pStringReader.ReadLine();
                        if(text==null)
                            break;
                        m_pStrLine = text.Length>nCountPerLine ? text.Substring(nCountPerLine) : null;
                        y=newFont.GetHeight(e.Graphics) * count + e.MarginBounds.Top;
                        e.Graphics.DrawString(m_pStrLine!=null ? text.Substring(0,nCountPerLine) : text,newFont,sbrush,x,y, new StringFormat()); 
                        count++;
                    }while(count < linesPerPage) ;
                    // Another page is needed while a split remainder is pending or the reader
                    // still has characters; Peek returns -1 only at the end of the text.
                    e.HasMorePages=m_pStrLine!=null || m_pStringReader.Peek()>=0;
                    }
            // After the last page the reader is rewound, so a preview followed by a print starts
            // again from the first line.
            if(!e.HasMorePages)
                m_pStringReader = new StringReader(m_pStrText);
        }        

        if(m_PrintOpt==PrintOptions.PRINT_IMAGE && m_pImage!=null)
        {
             //* Print the image at the defined margins *
            e.Graphics.DrawImage(m_pImage,x,y);     //* Modify for image scaling *
        }

        // The cloning bar code is printed as the RS232 bar code is: the image, its caption below.
        if(m_PrintOpt==PrintOptions.PRINT_RS232_BAR_CODE || m_PrintOpt==PrintOptions.PRINT_CLONING_BAR_CODE)
        {             
            count=0;
            Font newFont=m_pFont;   
            SolidBrush sbrush=m_pBrush as SolidBrush;
            if(m_pImage!=null)
            {
                e.Graphics.DrawImage(m_pImage,x,y);     //* Modify for image scaling *
                // Captions begin 10 units under the image, one font height apart; all of them are
                // drawn on this page and no further page is requested.
                y=m_pImage.Height + y + 10;
                float yText=y;
                text = m_pStringReader.ReadLine() ;
                if(text!=null)
                {
                    do 
                    {
                        y=newFont.GetHeight(e.Graphics) * count + yText;
                        e.Graphics.DrawString(text,newFont,sbrush,x,y, new StringFormat()); 
                        count++;
                        text = m_pStringReader.ReadLine() ;
                    } 
                    while(text!=null) ;
                }
                
            }
            e.HasMorePages = false;
                                    
        }  
       
    }//* End of Page Print Event *
    #endregion


}
