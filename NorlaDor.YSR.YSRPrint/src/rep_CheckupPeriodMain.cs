/*
 * Builds the period checkup report in the same way as the main checkup report, but from a
 * clsCheckupPeriodMain bundle and with column names from CheckupConstants.CheckupPeriodInfo. The
 * constructor runs SetData and stores the report and position in the inherited use_ar and
 * usePosition. SetData binds the table, hides columns denied by the permission table and fills the
 * search-period label. It then binds fourteen detail fields.
 */
using System;

using System.Data;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using YSRComClass.Constants;

namespace NorlaDor.YSR.YSRPrint
{
    class R_CheckupPeriodMain : YSRGenReport
    {

        public R_CheckupPeriodMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private static DataDynamics.ActiveReports.ActiveReport SetData(Object ads)
        {

            rep_FStatReps_CheckupPeriodMain rep = new rep_FStatReps_CheckupPeriodMain();

            // Any bundle type other than clsCheckupPeriodMain throws InvalidCastException here.
            NorlaDor.YSR.YSRPrint.clsCheckupPeriodMain testclass = (NorlaDor.YSR.YSRPrint.clsCheckupPeriodMain)ads;

            rep.DataSource = testclass.P_Ds;

            DataTable authcol = new DataTable();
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
                        // A column is hidden only when a permission row has AUTH exactly "0" and
                        // COL equal to the column name, including case.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == AuthVal.ColumnName)
                        {
                            // Detail controls are matched by the exact column name and PageHeader
                            // controls by its lower-case form. The shared index requires
                            // PageHeader to have no fewer controls than Detail.
                            for (int j1 = 0; j1 < rep.Detail.Controls.Count; j1++)
                            {
                                if (rep.Detail.Controls[j1].Name == AuthVal.ColumnName)
                                {
                                    rep.Detail.Controls[j1].Visible = false;
                                }
                                if (rep.PageHeader.Controls[j1].Name == AuthVal.ColumnName.ToLower())
                                {
                                    rep.PageHeader.Controls[j1].Visible = false;
                                }
                            }
                            // The break ends the permission scan for this column at its first
                            // match.
                            break;
                        }
                    }
                }
            }

            // StartDate and EndDate are joined with a tilde after the fixed prefix, with no
            // formatting applied.
            rep.lblSearchDate.Text = "[조 회 일] " + testclass.m_Condi.StartDate + "~" + testclass.m_Condi.EndDate;


            // Each field is bound by name to a CheckupPeriodInfo constant, so the table's columns
            // must carry these names for values to show.
            rep.DeCheckupDate.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.CheckupDate;
            rep.DeCheckupTotal.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.CheckupTotal;
            rep.DeGenaralFirst.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.GenaralFirst;
            rep.DeGeneralSecond.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.GeneralSecond;
            rep.DeStomachCancer.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.StomachCancer;
            rep.DeOccultBlood.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.OccultBlood;
            rep.DeColonoscopy.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.Colonoscopy;
            rep.DeLiverCancerFirst.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.LiverCancerFirst;
            rep.DeLiverCancerSecond.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.LiverCancerSecond;
            rep.DeBreastCancer.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.BreastCancer;
            rep.DeCervicalCancer.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.CervicalCancer;
            rep.DeCheckupTotalPrice.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.CheckupTotalPrice;
            rep.DeTotJinryoBi.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.TotJinryoBi;
            rep.DeBoninBudam.DataField = CheckupConstants.CheckupPeriodInfo.ColumnName.BoninBudam;

            return rep;
        }
    }

    /// <summary>
    /// Groups the period table, search conditions and sub caption so they can pass through
    /// R_CheckupPeriodMain's object parameter. The constructor stores the arguments unchanged.
    /// </summary>
    public class clsCheckupPeriodMain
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

        public clsCheckupPeriodMain(DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
