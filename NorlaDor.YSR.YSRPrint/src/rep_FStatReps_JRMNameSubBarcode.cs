/*
 * Builds a paged report from an embedded .rpx layout and puts an image loaded from a file path
 * into the page footer of each page as it prints. A caller sets filePath to a list of image files
 * before running the report. PageFooter_BeforePrint then takes the next path on every footer,
 * using nTemp as the shared position, so footer N shows filePath[N-1]. DataInitialize adds a field
 * named Barcode before data is read. Unlike the sibling layouts, the search caption labels sit in
 * the page header, so they repeat on every page.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
   /// <summary>
   /// Summary description for rep_FStatReps_JRMNameSubBarcode.
   /// </summary>
   public class rep_FStatReps_JRMNameSubBarcode : DataDynamics.ActiveReports.ActiveReport
   {
      /// <summary>
      /// nTemp holds the index of the next image path to use. It starts at 0, only ever increases,
      /// and is never reset, so a second run on the same instance continues from where the first
      /// one stopped.
      /// </summary>
      int nTemp = 0;
      /// <summary>
      /// filePath has to be set by the caller before the report runs, with one readable image path
      /// for each page footer that will print. Each entry is opened in turn by
      /// PageFooter_BeforePrint.
      /// </summary>
      public string[] filePath;


      /// <summary>
      /// The layout and all event handlers are attached during construction. The only setup left to
      /// the caller is filePath.
      /// </summary>
      public rep_FStatReps_JRMNameSubBarcode()
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeReport();
      }
    #region ActiveReports Designer generated code
    private ReportHeader ReportHeader;
    public PageHeader PageHeader;
    private Line Line2;
    public Label lbordercnt1;
    public Label lbdanga;
    public Label lbusecnt;
    public Label lbuseamt;
    private Line Line1;
    public Label lbcgcode;
    public Label lbkname;
    public Label lbsepsymbol;
    public Label lblSubCap;
    private Label Label2;
    public Label lblSearchDate;
    public Label lblSearchCondi;
    public Detail Detail;
    public Label CGCODE;
    public Label SEPSYMBOL;
    public Label KNAME;
    public Label ORDERCNT1;
    public TextBox USEAMT;
    public Label USECNT;
    public Label DANGA;
    private PageFooter PageFooter;
    private Shape Shape1;
    public Picture pictBarcode;
    private TextBox txtPFPageCount;
    private Label lblOf2;
    private TextBox txtPFPageTotal;
        private ReportFooter ReportFooter;

    public void InitializeReport()
    {
        // The layout must be loaded first, because the section and control lookups below read what
        // it creates.
        this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRMNameSubBarcode.rpx");
        this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
        this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
        this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
        this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
        this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
        // Both lines and all captions, including the search labels at indices 9 to 12, are taken
        // from the page header. A layout with fewer than 13 page header controls makes these
        // lookups fail.
        this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
        this.lbordercnt1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
        this.lbdanga = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
        this.lbusecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
        this.lbuseamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
        this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
        this.lbcgcode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
        this.lbkname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
        this.lbsepsymbol = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
        this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
        this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
        this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
        this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
        this.CGCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
        this.SEPSYMBOL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
        this.KNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
        this.ORDERCNT1 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
        this.USEAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
        this.USECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
        this.DANGA = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
        // The page footer holds five controls, indexed from 0 to 4. pictBarcode at index 1 is the
        // control whose Image is replaced on every page.
        this.Shape1 = ((DataDynamics.ActiveReports.Shape)(this.PageFooter.Controls[0]));
        this.pictBarcode = ((DataDynamics.ActiveReports.Picture)(this.PageFooter.Controls[1]));
        this.txtPFPageCount = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[2]));
        this.lblOf2 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
        this.txtPFPageTotal = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[4]));
        // The three handlers are attached after every control has been bound, so pictBarcode is
        // already set when the first footer prints.
        this.PageFooter.BeforePrint += new System.EventHandler(this.PageFooter_BeforePrint);
        this.DataInitialize += new System.EventHandler(this.rep_FStatReps_JRMNameSubBarcode_DataInitialize);
        this.ReportEnd += new System.EventHandler(this.rep_FStatReps_JRMNameSubBarcode_ReportEnd);
    }
    #endregion

      /// <summary>
      /// DataInitialize is raised before any data row is read, which is why a field can still be
      /// added here.
      /// </summary>
      private void rep_FStatReps_JRMNameSubBarcode_DataInitialize(object sender, EventArgs eArgs)
      {

          // Adds an entry named Barcode to the report's Fields collection. Adding the same name
          // twice on one instance is not guarded against here.
          this.Fields.Add("Barcode");
      }

      /// <summary>
      /// This handler is attached to ReportEnd, which is raised once the report has finished
      /// processing.
      /// </summary>
      private void rep_FStatReps_JRMNameSubBarcode_ReportEnd(object sender, EventArgs eArgs)
      {

      }

     /// <summary>
     /// Runs once for each page footer before it prints. For example, with filePath holding three
     /// paths, the footers of pages 1 to 3 show files 0 to 2, and a fourth footer would read
     /// filePath[3] and throw IndexOutOfRangeException.
     /// </summary>
     private void PageFooter_BeforePrint(object sender, EventArgs eArgs)
     {
         // The Bitmap constructor throws if the path does not name a readable image file, and a
         // null filePath throws NullReferenceException.
         this.pictBarcode.Image = new System.Drawing.Bitmap(filePath[nTemp]);
         // The increment comes after the image is loaded, so each footer uses the path at the
         // current position before moving to the next.
         nTemp = nTemp + 1;
     }


    }
}
