/*
 * Builds the per-row checkup detail report from a clsCheckupSub bundle, using Grid2 column names
 * from CheckupConstants. The constructor passes the bundle to SetData and keeps the report and
 * position in the inherited use_ar and usePosition. SetData binds the bundle's table, then hides
 * each column that the permission table marks with AUTH "0", in both the Detail and PageHeader
 * sections. It sets the search-period label and binds twenty-two detail fields. Several of these
 * fields hold patient name, registration number and mobile phone, so the hiding step decides which
 * of them appear.
 */
using System;

using System.Data;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using YSRComClass.Constants;

namespace NorlaDor.YSR.YSRPrint
{
    class R_CheckupSub : YSRGenReport
    {

        public R_CheckupSub(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private static DataDynamics.ActiveReports.ActiveReport SetData(Object ads)
        {

            rep_FStatReps_CheckupSub rep = new rep_FStatReps_CheckupSub();

            // A bundle of any other type throws InvalidCastException before any report state is
            // set.
            NorlaDor.YSR.YSRPrint.clsCheckupSub testclass = (NorlaDor.YSR.YSRPrint.clsCheckupSub)ads;

            rep.DataSource = testclass.P_Ds;

            DataTable authcol = new DataTable();
            // The permission rows are fetched for the same search conditions; each must supply
            // AUTH and COL values.
            authcol = NorlaDor.YSR.YSRComClass.YSRQueryCom.GetColumnAuth(testclass.m_Condi);

            if (testclass.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < testclass.P_Ds.Columns.Count; i++)
                {
                    DataColumn AuthVal;
                    AuthVal = testclass.P_Ds.Columns[i];
                    for (int j = 0; j < authcol.Rows.Count; j++)
                    {
                        DataRow dr = authcol.Rows[j];
                        // For example, a data column named X with a permission row COL = X and
                        // AUTH = 0 is hidden. A row with COL = x in lower case, or AUTH = 1,
                        // leaves X shown.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == AuthVal.ColumnName)
                        {
                            // The loop is bounded by the Detail count and also indexes PageHeader,
                            // so PageHeader must hold at least that many controls.
                            for (int j1 = 0; j1 < rep.Detail.Controls.Count; j1++)
                            {
                                if (rep.Detail.Controls[j1].Name == AuthVal.ColumnName)
                                {
                                    rep.Detail.Controls[j1].Visible = false;
                                }
                                // Header controls are named in lower case, so they are compared
                                // with the lower-cased column name.
                                if (rep.PageHeader.Controls[j1].Name == AuthVal.ColumnName.ToLower())
                                {
                                    rep.PageHeader.Controls[j1].Visible = false;
                                }
                            }
                            // After the first matching permission row, the scan moves on to the
                            // next data column.
                            break;
                        }
                    }
                }
            }

            // The label reads as the prefix followed by StartDate~EndDate, taken verbatim from the
            // condition.
            rep.lblSearchDate.Text = "[조 회 일] " + testclass.m_Condi.StartDate + "~" + testclass.m_Condi.EndDate;


            // Bindings are set after hiding, so a hidden control still has a DataField but does
            // not print.
            rep.DeCheckupDate.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupDate;
            rep.DePatientNumber.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.PatientNumber;
            rep.DePatientName.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.PatientName;
            rep.DeRegistrationNumber.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.RegistrationNumber;
            rep.DeMobilePhoneNumber.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.MobilePhoneNumber;
            rep.DeDoctorName.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.DoctorName;
            rep.DeWorkPlaceAreaType.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.WorkPlaceAreaType;
            rep.DeCheckupStatus.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupStatus;
            rep.DeNoticeDate.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.NoticeDate;
            rep.DeNoticeType.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.NoticeType;
            rep.DeGenaralFirst.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.GeneralFirst;
            rep.DeGeneralSecond.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.GeneralSecond;
            rep.DeStomachCancer.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.StomachCancer;
            rep.DeOccultBlood.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.OccultBlood;
            rep.DeColonoscopy.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.Colonoscopy;
            rep.DeLiverCancerFirst.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.LiverCancerFirst;
            rep.DeLiverCancerSecond.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.LiverCancerSecond;
            rep.DeBreastCancer.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.BreastCancer;
            rep.DeCervicalCancer.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.CervicalCancer;
            rep.DeCheckupTotalPrice.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupTotalPrice;
            rep.DeTotJinryoBi.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.TotJinryoBi;
            rep.DeBoninBudam.DataField = CheckupConstants.CheckupInfo.ColumnName.Grid2.BoninBudam;

            return rep;
        }
    }
    /// <summary>
    /// Holds the detail table, search conditions and sub caption and is handed to R_CheckupSub as
    /// object. The constructor stores the arguments unchanged, without checks.
    /// </summary>
    public class clsCheckupSub
    {
        private DataTable useDs;
        public DataTable P_Ds
        {
            get { return this.useDs; }
            set { this.useDs = value; }
        }

        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;
        public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
        {
            get { return this.aCondi; }
            set { this.aCondi = value; }
        }

        private string aSubCap = string.Empty;
        public string m_SubCap
        {
            get { return this.aSubCap; }
            set { this.aSubCap = value; }
        }

        public clsCheckupSub(DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
