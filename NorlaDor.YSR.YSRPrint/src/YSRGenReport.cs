/*
 * Collects report settings and sends the ActiveReport to the fPrinter form for printing, preview
 * or Excel output. The statistic id, grid order, application name, user id and IP address are held
 * in static fields, so every YSRGenReport instance shares them and the last Set call wins. Each
 * output method builds a new fPrinter from use_ar and usePosition, passes it the shared values
 * through SetValue, and only then starts output. IsRowChangeNecessary estimates whether any value
 * in one column of the report's data would need more than a given number of lines.
 */
using System;
using System.Windows.Forms;

using DataDynamics.ActiveReports;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class YSRGenReport : IReport
    {
        #region Class int String Import
        //보고서에서 사용할 인자들
        private static enSubject FStatId;
        private static enViewLarge FGridOrder;
        private static string FAppname;
        private static string FUserId;
        private static string FIpAddr;

        /// <summary>
        /// The report that every output method hands to fPrinter; it has no default and stays null
        /// until a caller assigns it.
        /// </summary>
        public ActiveReport use_ar;

        /// <summary>
        /// Write-only property that stores the printer name in usePrinter.
        /// </summary>
        public string Printer
        {
            set
            {
                usePrinter = value;
            }
        }

        protected string usePrinter = string.Empty;
        /// <summary>
        /// Position key passed to fPrinter and matched by IsRowChangeNecessary; it starts empty
        /// and, being protected, can only change here or in a derived class.
        /// </summary>
        protected string usePosition = string.Empty;
        #endregion

        #region 초기 클라스 생성자
        public YSRGenReport() 
        { 
        }
        #endregion

        #region 사용할 그리드 번호 지정
        //리포트에서 사용할 기본통계 번호 지정 
        public void SetStatId(enSubject MStatId)
        {
           YSRGenReport.FStatId = MStatId;
        }
        //리포트에서 사용할 상세통계그리드 번호 지정 
        public void SetGridOrder(enViewLarge MGridOrder)
        {
            YSRGenReport.FGridOrder = MGridOrder;
        }
        #endregion

        #region 보고서사용할 파라미터 지정
        public void SetAppname(string MAppname)
        {
            YSRGenReport.FAppname = MAppname;
        }
        public void SetUserId(string MUserId)
        {
            YSRGenReport.FUserId = MUserId;
        }
        public void SetIpAddr(string MIpAddr)
        {
            YSRGenReport.FIpAddr = MIpAddr;
        }
        #endregion

        #region 출력함수
        /// <summary>
        /// All Print overloads follow the same order: construct fPrinter, call SetValue with the
        /// shared static values, then PrintOut; they differ only in which fPrinter constructor they
        /// call.
        /// </summary>
        public void Print()
        {
            fPrinter frmPreview = new fPrinter(use_ar, usePosition);
            frmPreview.SetValue(FStatId, FGridOrder, usePosition, FUserId, FIpAddr, FAppname);
            frmPreview.PrintOut();
        }

        public void Print(string _printer, bool aRun)
        {
            fPrinter frmPreview = new fPrinter(use_ar, usePosition, _printer, aRun);
            frmPreview.SetValue(FStatId, FGridOrder, usePosition, FUserId, FIpAddr, FAppname);
            frmPreview.PrintOut();
        }

        public void Print(string _printer)
        {
            fPrinter frmPreview = new fPrinter(use_ar, usePosition, _printer);
            frmPreview.SetValue(FStatId, FGridOrder, usePosition, FUserId, FIpAddr, FAppname);
            frmPreview.PrintOut();
        }

        /// <summary>
        /// Same setup as Print, but shows the form with ShowDialog, which blocks until the user
        /// closes it.
        /// </summary>
        public void PrintPreview()
        {
            fPrinter frmPreview = new fPrinter(use_ar, usePosition);
            frmPreview.SetValue(FStatId, FGridOrder, usePosition, FUserId, FIpAddr, FAppname);
            //항상 모달 형태
           frmPreview.ShowDialog();
        }

        public void Preview()
        {
            // Passes an empty printer name and false, then calls Execute instead of ShowDialog or
            // PrintOut.
            fPrinter frmPreview = new fPrinter(use_ar, usePosition, "", false);
            frmPreview.SetValue(FStatId, FGridOrder, usePosition, FUserId, FIpAddr, FAppname);
            frmPreview.Execute();
        }
        public void PrintPreview(string _printer)
        {
            fPrinter frmPreview = new fPrinter(use_ar, usePosition, _printer);
            frmPreview.SetValue(FStatId, FGridOrder, usePosition, FUserId, FIpAddr, FAppname);
            //항상 모달 형태
           frmPreview.ShowDialog();
        }

        public void PrintExcel()
        {
            fPrinter frmPreview = new fPrinter(use_ar, usePosition);
            // The Excel checkbox is set before SetValue and PrintExcel run.
            frmPreview.cbExcel.Checked = true;
            frmPreview.SetValue(FStatId, FGridOrder, usePosition, FUserId, FIpAddr, FAppname);
            frmPreview.PrintExcel();
        }
        /// <summary>
        /// The column control's width, scaled by 72 and divided by fFontsize, gives characters per
        /// line. For example, a width of 1.5 becomes 108, and font size 9 then gives 12 characters
        /// per line. With nLine 2, any value longer than 24 characters returns true. An empty table
        /// returns false.
        /// </summary>
        public bool IsRowChangeNecessary(string strColName, float fFontsize, int nLine, ActiveReport rep)
        {
            float fWidth = 0.0f;
            int nNCharInRow = 0;
            System.Data.DataTable dt = new System.Data.DataTable();
            // rep.DataSource must be a DataTable with a column named strColName, or this cast or
            // the column lookup below throws.
            dt = (System.Data.DataTable)rep.DataSource;
            string Position = usePosition;
            // Position comes from usePosition, which each report constructor sets before SetData.
            switch (Position)
            {
                case "통계-예방접종관리대장":
                    fWidth = ((rep_FStatReps_JRVacNoteMain)rep).Detail.Controls[strColName].Width * 72.0f;
                    break;

                case "통계-차상위환자통계-환자목록":
                    fWidth = ((rep_FStatReps_ICCSWSub)rep).Detail.Controls[strColName].Width * 72.0f;
                    break;

                case "통계-FollowUp대상환자현황":
                    fWidth = ((rep_FStatReps_PSFU)rep).Detail.Controls[strColName].Width * 72.0f;
                    break;

                case "통계-연령대별환자현황-내원일별":
                    fWidth = ((rep_FStatReps_AgeJsSub)rep).Detail.Controls[strColName].Width * 72.0f;
                    break;

                case "통계-시간대별환자현황-내원일별":
                    fWidth = ((rep_FStatReps_PSTimeJsSub)rep).Detail.Controls[strColName].Width * 72.0f;
                    break;

                case "통계-내원일별환자현황-내원일별":
                    fWidth = ((rep_FStatReps_PSJsDateSub)rep).Detail.Controls[strColName].Width * 72.0f;
                    break;

                case "통계-요일별환자현황-내원일별":
                    fWidth = ((rep_FStatReps_PSDayJsSub)rep).Detail.Controls[strColName].Width * 72.0f;
                    break;

                case "통계-예약환자통계-환자별":
                    fWidth = ((rep_FStatReps_PSSchedSub)rep).Detail.Controls[strColName].Width * 72.0f;
                    break;

                case "통계-원외처방전발행통계-환자별":
                    fWidth = ((rep_FStatReps_PSJsPrescripSub)rep).Detail.Controls[strColName].Width * 72.0f;
                    break;

                case "통계-건강검진대상환자통계":
                    fWidth = ((rep_FStatReps_LifeTurning)rep).Detail.Controls[strColName].Width * 72.0f;
                    break;
            }
            // The cast truncates, so 100 / 9 = 11.1 gives 11 characters.
            nNCharInRow = (int)(fWidth / fFontsize);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Returns at the first row over the limit; DBNull values become empty strings and
                // never exceed it.
                if (dt.Rows[i][strColName].ToString().Length > nNCharInRow * nLine)
                    return true;
            }
            return false;
        }
        #endregion
    }
}
