using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

 namespace NorlaDor.YSR.YSRPrint
{
    #region >> 계약타입

    /// <summary>
    /// Holds one report's data table, search condition and sub-caption. SetData casts to a holder
    /// of the matching type, so each holder is paired with its report.
    /// </summary>
    public class clsARCommJSMain
    {
        private System.Data.DataTable useDs;
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;

        #region >> property define

        public System.Data.DataTable P_Ds
        {
            get
            {
                return useDs;
            }
            set
            {
                useDs = value;
            }
        }

        public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
        {
            get
            {
                return aCondi;
            }
            set
            {
                aCondi = value;
            }
        }

        private String aSubCap = string.Empty;
        public String m_SubCap
        {
            get
            {
                return aSubCap;
            }
            set
            {
                aSubCap = value;
            }
        }

        #endregion

        /// <summary>
        /// The fields are stored as references, without copies. The report reads them only once,
        /// while it is being built.
        /// </summary>
        public clsARCommJSMain(System.Data.DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
    #endregion >> ARCommJSMain 계약타입
#if ALROMEX_DETAIL // out of the build: R_Detail needs rep_FStatReps_Detail, which no file has (nobody calls it); R_ICYearTaxBMain is built from R_ICYearTaxBMain.cs, whose fields its layout has

    /// <summary>
    /// Detail report. It binds the table directly and shows the period, receipt type and
    /// calculation method. Unlike the other reports here, it hides no columns by authorization.
    /// </summary>
    public class R_Detail : YSRGenReport
    {
        #region >> Function  
        public R_Detail(object _ds, string _position)
        {
            // The report is built inside the constructor, so the data and condition must be
            // complete before construction. Changing the holder afterwards has no effect on
            // use_ar.
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// Binds the table and fills the search-condition labels. No column authorization is read
        /// here.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_Detail _rep = new rep_FStatReps_Detail();

            // The cast throws InvalidCastException if the caller passes any type other than
            // clsDetail.
            clsDetail aclsdt = (clsDetail)ads;

            _rep.DataSource = aclsdt.P_Ds;

            //조회조건부분.  
            _rep.lblSearchDate.Text = "[조 회 일] " + aclsdt.m_Condi.StartDate + "~" + aclsdt.m_Condi.EndDate;
            // IBGbn is printed as it is, with no mapping to a display name.
            _rep.lblKind.Text = ("[ 수 납 구 분] " + aclsdt.m_Condi.IBGbn);
            // Only the EDGbn values 0 and 1 set the calculation-method label. Any other value
            // leaves that label with whatever text the report layout gives it.
            if (aclsdt.m_Condi.EDGbn == 0)
                _rep.lblSearchKind.Text = "[계 산 방 식] 방송대상 기준";
            else if (aclsdt.m_Condi.EDGbn == 1)
                _rep.lblSearchKind.Text = "[계 산 방 식] 입/퇴원일 기준";

            return _rep;
        }
        #endregion
    }

    /// <summary>
    /// Input for R_Detail. m_SubCap is stored but not read by that report.
    /// </summary>
    public class clsDetail
    {
        private System.Data.DataTable useDs;
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;

        #region >> property define

        public System.Data.DataTable P_Ds
        {
            get
            {
                return useDs;
            }
            set
            {
                useDs = value;
            }
        }

        public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
        {
            get
            {
                return aCondi;
            }
            set
            {
                aCondi = value;
            }
        }

        private String aSubCap = string.Empty;
        public String m_SubCap
        {
            get
            {
                return aSubCap;
            }
            set
            {
                aSubCap = value;
            }
        }

        #endregion

        public clsDetail(System.Data.DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }


    /// <summary>
    /// Monthly receipt totals, with counts and amounts for each insurance type, including the ILBAN
    /// columns.
    /// </summary>
    public class R_ICYearTaxBMain : YSRGenReport
    {
        #region >> Function  
        public R_ICYearTaxBMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// Steps: bind data, hide unauthorized columns, bind each field to its column, then fill
        /// the search-month and outpatient/inpatient labels. Field names must match P_Ds column
        /// names exactly, or the cell prints empty.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICYearTaxBMain _rep = new rep_FStatReps_ICYearTaxBMain();

            clsICYearTaxBMain aclsdt = (clsICYearTaxBMain)ads;

            _rep.DataSource = aclsdt.P_Ds;

            System.Data.DataTable authTable = new System.Data.DataTable();
            // The new DataTable made above is replaced by the authorization table at once. The
            // authorization table is read using the same condition object that produced the data.
            authTable = YSRComClass.YSRQueryCom.GetColumnAuth(aclsdt.m_Condi);

            // If P_Ds is null, this throws. A table with no columns skips the hiding step
            // entirely.
            if (aclsdt.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < aclsdt.P_Ds.Columns.Count; i++)
                {
                    DataColumn acol = aclsdt.P_Ds.Columns[i];

                    for (int j = 0; j < authTable.Rows.Count; j++)
                    {
                        DataRow arow = authTable.Rows[j];

                        if (arow["AUTH"].ToString() == "0" && arow["COL"].ToString() == acol.ColumnName)
                        {
                            for (int k = 0; k < _rep.Detail.Controls.Count; k++)
                            {
                                if (_rep.Detail.Controls[k].Name == acol.ColumnName)
                                {
                                    _rep.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < _rep.PageHeader.Controls.Count; k++)
                            {
                                if (_rep.PageHeader.Controls[k].Name == acol.ColumnName.ToLower())//행머리레이블
                                {
                                    _rep.PageHeader.Controls[k].Visible = false;
                                }
                            }

                            break;
                        }
                    }
                }
            }

            // DataField names must match the query's column names. Renaming a column in the query
            // needs the same change here.
            _rep.MONTH.DataField = "MONTH";
            _rep.GUBUN.DataField = "GUBUN";

            _rep.BOHUMCNT.DataField = "BOHUMCNT";
            _rep.BOHOCNT.DataField = "BOHOCNT";
            _rep.JABOCNT.DataField = "JABOCNT";
            _rep.SANJAECNT.DataField = "SANJAECNT";
            _rep.JAEHECNT.DataField = "JAEHECNT";
            _rep.ILBANCNT.DataField = "ILBANCNT";
            _rep.CNTSUM.DataField = "CNTSUM";

            _rep.RECVBOHUM.DataField = "RECVBOHUM";
            _rep.RECVBOHO.DataField = "RECVBOHO";
            _rep.RECVJABO.DataField = "RECVJABO";
            _rep.RECVSANJAE.DataField = "RECVSANJAE";
            _rep.RECVJAEHE.DataField = "RECVJAEHE";
            _rep.RECVILBAN.DataField = "RECVILBAN";
            _rep.RECVSUM.DataField = "RECVSUM";

            


            // Convert.ToDateTime throws if StartDate cannot be parsed as a date. Only the year and
            // month are printed, so the day is dropped.
            _rep.lblSearchDate.Text = "[조 회 월] " + System.Convert.ToDateTime(aclsdt.m_Condi.StartDate).ToString("yyyy-MM");

            // An OutIn of 0 prints "all". Values matching the outpatient or inpatient enum members
            // print their own label. Any other value leaves the filter label empty.
            if (aclsdt.m_Condi.OutIn == 0)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (aclsdt.m_Condi.OutIn == YSRComClass.enOutIn.Out)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (aclsdt.m_Condi.OutIn == YSRComClass.enOutIn.In)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            }
            else
            {
                _rep.lblSearchCondi.Text = "";
            }

            return _rep;
        }
        #endregion
    }

#endif
    //월별 수납집계 - 명세서용
    public class clsICYearTaxBMain
    {
        private System.Data.DataTable useDs;
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;

        #region >> property define

        public System.Data.DataTable P_Ds
        {
            get
            {
                return useDs;
            }
            set
            {
                useDs = value;
            }
        }

        public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
        {
            get
            {
                return aCondi;
            }
            set
            {
                aCondi = value;
            }
        }

        private String aSubCap = string.Empty;
        public String m_SubCap
        {
            get
            {
                return aSubCap;
            }
            set
            {
                aSubCap = value;
            }
        }

        #endregion

        public clsICYearTaxBMain(System.Data.DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }


    #region >> 계약타입

    /// <summary>
    /// Holder with the same shape as the others. The report that uses it is not in this file.
    /// </summary>
    public class clsICCommJSMain
    {
        private System.Data.DataTable useDs;
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;

        #region >> property define

        public System.Data.DataTable P_Ds
        {
            get
            {
                return useDs;
            }
            set
            {
                useDs = value;
            }
        }

        public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
        {
            get
            {
                return aCondi;
            }
            set
            {
                aCondi = value;
            }
        }

        private String aSubCap = string.Empty;
        public String m_SubCap
        {
            get
            {
                return aSubCap;
            }
            set
            {
                aSubCap = value;
            }
        }

        #endregion

        public clsICCommJSMain(System.Data.DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
    #endregion >> ICCommJSMain 계약타입

    /// <summary>
    /// Same layout and binding as R_ICYearTaxBMain, but built on its own report designer class and
    /// its own holder type.
    /// </summary>
    public class R_ICYearTaxJsBMain : YSRGenReport
    {
        #region >> Function  
        public R_ICYearTaxJsBMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// Same steps as R_ICYearTaxBMain.SetData: bind, hide unauthorized columns, bind fields,
        /// then fill the labels.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICYearTaxJsBMain _rep = new rep_FStatReps_ICYearTaxJsBMain();

            clsICYearTaxJsBMain aclsdt = (clsICYearTaxJsBMain)ads;

            _rep.DataSource = aclsdt.P_Ds;

            System.Data.DataTable authTable = new System.Data.DataTable();
            authTable = YSRComClass.YSRQueryCom.GetColumnAuth(aclsdt.m_Condi);

            if (aclsdt.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < aclsdt.P_Ds.Columns.Count; i++)
                {
                    DataColumn acol = aclsdt.P_Ds.Columns[i];

                    for (int j = 0; j < authTable.Rows.Count; j++)
                    {
                        DataRow arow = authTable.Rows[j];

                        if (arow["AUTH"].ToString() == "0" && arow["COL"].ToString() == acol.ColumnName)
                        {
                            for (int k = 0; k < _rep.Detail.Controls.Count; k++)
                            {
                                if (_rep.Detail.Controls[k].Name == acol.ColumnName)
                                {
                                    _rep.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < _rep.PageHeader.Controls.Count; k++)
                            {
                                if (_rep.PageHeader.Controls[k].Name == acol.ColumnName.ToLower())//행머리레이블
                                {
                                    _rep.PageHeader.Controls[k].Visible = false;
                                }
                            }

                            break;
                        }
                    }
                }
            }

            _rep.MONTH.DataField = "MONTH";
            _rep.GUBUN.DataField = "GUBUN";

            _rep.BOHUMCNT.DataField = "BOHUMCNT";
            _rep.BOHOCNT.DataField = "BOHOCNT";
            _rep.JABOCNT.DataField = "JABOCNT";
            _rep.SANJAECNT.DataField = "SANJAECNT";
            _rep.JAEHECNT.DataField = "JAEHECNT";
            _rep.ILBANCNT.DataField = "ILBANCNT";
            _rep.CNTSUM.DataField = "CNTSUM";

            _rep.RECVBOHUM.DataField = "RECVBOHUM";
            _rep.RECVBOHO.DataField = "RECVBOHO";
            _rep.RECVJABO.DataField = "RECVJABO";
            _rep.RECVSANJAE.DataField = "RECVSANJAE";
            _rep.RECVJAEHE.DataField = "RECVJAEHE";
            _rep.RECVILBAN.DataField = "RECVILBAN";
            _rep.RECVSUM.DataField = "RECVSUM";

            _rep.lblSearchDate.Text = "[조 회 월] " + System.Convert.ToDateTime(aclsdt.m_Condi.StartDate).ToString("yyyy-MM");

            if (aclsdt.m_Condi.OutIn == 0)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (aclsdt.m_Condi.OutIn == YSRComClass.enOutIn.Out)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (aclsdt.m_Condi.OutIn == YSRComClass.enOutIn.In)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            }
            else
            {
                _rep.lblSearchCondi.Text = "";
            }

            return _rep;
        }
        #endregion
    }

    //월별 수납집계 - capl용
    public class clsICYearTaxJsBMain
    {
        private System.Data.DataTable useDs;
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;

        #region >> property define

        public System.Data.DataTable P_Ds
        {
            get
            {
                return useDs;
            }
            set
            {
                useDs = value;
            }
        }

        public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
        {
            get
            {
                return aCondi;
            }
            set
            {
                aCondi = value;
            }
        }

        private String aSubCap = string.Empty;
        public String m_SubCap
        {
            get
            {
                return aSubCap;
            }
            set
            {
                aSubCap = value;
            }
        }

        #endregion

        public clsICYearTaxJsBMain(System.Data.DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }


    /// <summary>
    /// Receipt totals variant that has no ILBAN count or amount fields. All other insurance-type
    /// columns are bound.
    /// </summary>
    public class R_ICYearTaxJsMain : YSRGenReport
    {
        #region >> Function  
        public R_ICYearTaxJsMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// Same steps as the other receipt reports, with the ILBAN bindings left out.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICYearTaxJsMain _rep = new rep_FStatReps_ICYearTaxJsMain();

            clsICYearTaxJsMain aclsdt = (clsICYearTaxJsMain)ads;

            _rep.DataSource = aclsdt.P_Ds;

            System.Data.DataTable authTable = new System.Data.DataTable();
            authTable = YSRComClass.YSRQueryCom.GetColumnAuth(aclsdt.m_Condi);

            if (aclsdt.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < aclsdt.P_Ds.Columns.Count; i++)
                {
                    DataColumn acol = aclsdt.P_Ds.Columns[i];

                    for (int j = 0; j < authTable.Rows.Count; j++)
                    {
                        DataRow arow = authTable.Rows[j];

                        if (arow["AUTH"].ToString() == "0" && arow["COL"].ToString() == acol.ColumnName)
                        {
                            for (int k = 0; k < _rep.Detail.Controls.Count; k++)
                            {
                                if (_rep.Detail.Controls[k].Name == acol.ColumnName)
                                {
                                    _rep.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < _rep.PageHeader.Controls.Count; k++)
                            {
                                if (_rep.PageHeader.Controls[k].Name == acol.ColumnName.ToLower())//행머리레이블
                                {
                                    _rep.PageHeader.Controls[k].Visible = false;
                                }
                            }

                            break;
                        }
                    }
                }
            }

            _rep.MONTH.DataField = "MONTH";
            _rep.GUBUN.DataField = "GUBUN";

            _rep.BOHUMCNT.DataField = "BOHUMCNT";
            _rep.BOHOCNT.DataField = "BOHOCNT";
            _rep.JABOCNT.DataField = "JABOCNT";
            _rep.SANJAECNT.DataField = "SANJAECNT";
            _rep.JAEHECNT.DataField = "JAEHECNT";
            _rep.CNTSUM.DataField = "CNTSUM";

            _rep.RECVBOHUM.DataField = "RECVBOHUM";
            _rep.RECVBOHO.DataField = "RECVBOHO";
            _rep.RECVJABO.DataField = "RECVJABO";
            _rep.RECVSANJAE.DataField = "RECVSANJAE";
            _rep.RECVJAEHE.DataField = "RECVJAEHE";
            _rep.RECVSUM.DataField = "RECVSUM";

            _rep.lblSearchDate.Text = "[조 회 월] " + System.Convert.ToDateTime(aclsdt.m_Condi.StartDate).ToString("yyyy-MM");

            if (aclsdt.m_Condi.OutIn == 0)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (aclsdt.m_Condi.OutIn == YSRComClass.enOutIn.Out)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (aclsdt.m_Condi.OutIn == YSRComClass.enOutIn.In)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            }
            else
            {
                _rep.lblSearchCondi.Text = "";
            }

            return _rep;
        }
        #endregion
    }

    //수납집계 capl용
    public class clsICYearTaxJsMain
    {
        private System.Data.DataTable useDs;
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;

        #region >> property define

        public System.Data.DataTable P_Ds
        {
            get
            {
                return useDs;
            }
            set
            {
                useDs = value;
            }
        }

        public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
        {
            get
            {
                return aCondi;
            }
            set
            {
                aCondi = value;
            }
        }

        private String aSubCap = string.Empty;
        public String m_SubCap
        {
            get
            {
                return aSubCap;
            }
            set
            {
                aSubCap = value;
            }
        }

        #endregion

        public clsICYearTaxJsMain(System.Data.DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }

    /// <summary>
    /// Receipt totals with only the BOHUM and BOHO columns and their sums.
    /// </summary>
    public class R_ICYearTaxMain : YSRGenReport
    {
        #region >> Function  
        public R_ICYearTaxMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// Same steps as the other receipt reports, limited to the BOHUM, BOHO and SUM fields.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICYearTaxMain _rep = new rep_FStatReps_ICYearTaxMain();

            clsICYearTaxMain aclsdt = (clsICYearTaxMain)ads;

            _rep.DataSource = aclsdt.P_Ds;

            System.Data.DataTable authTable = new System.Data.DataTable();
            authTable = YSRComClass.YSRQueryCom.GetColumnAuth(aclsdt.m_Condi);

            if (aclsdt.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < aclsdt.P_Ds.Columns.Count; i++)
                {
                    DataColumn acol = aclsdt.P_Ds.Columns[i];

                    for (int j = 0; j < authTable.Rows.Count; j++)
                    {
                        DataRow arow = authTable.Rows[j];

                        if (arow["AUTH"].ToString() == "0" && arow["COL"].ToString() == acol.ColumnName)
                        {
                            for (int k = 0; k < _rep.Detail.Controls.Count; k++)
                            {
                                if (_rep.Detail.Controls[k].Name == acol.ColumnName)
                                {
                                    _rep.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < _rep.PageHeader.Controls.Count; k++)
                            {
                                if (_rep.PageHeader.Controls[k].Name == acol.ColumnName.ToLower())//행머리레이블
                                {
                                    _rep.PageHeader.Controls[k].Visible = false;
                                }
                            }

                            break;
                        }
                    }
                }
            }

            _rep.MONTH.DataField = "MONTH";
            _rep.GUBUN.DataField = "GUBUN";

            _rep.BOHUMCNT.DataField = "BOHUMCNT";
            _rep.BOHOCNT.DataField = "BOHOCNT";
            _rep.CNTSUM.DataField = "CNTSUM";

            _rep.RECVBOHUM.DataField = "RECVBOHUM";
            _rep.RECVBOHO.DataField = "RECVBOHO";
            _rep.RECVSUM.DataField = "RECVSUM";

            _rep.lblSearchDate.Text = "[조 회 월] " + System.Convert.ToDateTime(aclsdt.m_Condi.StartDate).ToString("yyyy-MM");

            if (aclsdt.m_Condi.OutIn == 0)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (aclsdt.m_Condi.OutIn == YSRComClass.enOutIn.Out)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (aclsdt.m_Condi.OutIn == YSRComClass.enOutIn.In)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            }
            else
            {
                _rep.lblSearchCondi.Text = "";
            }

            return _rep;
        }
        #endregion
    }

    //수납집계
    public class clsICYearTaxMain
    {
        private System.Data.DataTable useDs;
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;

        #region >> property define

        public System.Data.DataTable P_Ds
        {
            get
            {
                return useDs;
            }
            set
            {
                useDs = value;
            }
        }

        public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
        {
            get
            {
                return aCondi;
            }
            set
            {
                aCondi = value;
            }
        }

        private String aSubCap = string.Empty;
        public String m_SubCap
        {
            get
            {
                return aSubCap;
            }
            set
            {
                aSubCap = value;
            }
        }

        #endregion

        public clsICYearTaxMain(System.Data.DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }


    /// <summary>
    /// Totals by category across the insurance-type columns, from ILBAN through KONGSANG, plus a
    /// SUM column.
    /// </summary>
    public class R_JRMonthGunMain : YSRGenReport
    {
        #region >> Function  
        public R_JRMonthGunMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// Same steps: bind, hide unauthorized columns, bind the category fields, then fill the
        /// month and outpatient/inpatient labels.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_JRMonthGunMain _rep = new rep_FStatReps_JRMonthGunMain();

            clsJRMonthGunMain aclsdt = (clsJRMonthGunMain)ads;

            _rep.DataSource = aclsdt.P_Ds;

            System.Data.DataTable authTable = new System.Data.DataTable();
            authTable = YSRComClass.YSRQueryCom.GetColumnAuth(aclsdt.m_Condi);

            if (aclsdt.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < aclsdt.P_Ds.Columns.Count; i++)
                {
                    DataColumn acol = aclsdt.P_Ds.Columns[i];

                    for (int j = 0; j < authTable.Rows.Count; j++)
                    {
                        DataRow arow = authTable.Rows[j];

                        if (arow["AUTH"].ToString() == "0" && arow["COL"].ToString() == acol.ColumnName)
                        {
                            for (int k = 0; k < _rep.Detail.Controls.Count; k++)
                            {
                                if (_rep.Detail.Controls[k].Name == acol.ColumnName)
                                {
                                    _rep.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < _rep.PageHeader.Controls.Count; k++)
                            {
                                if (_rep.PageHeader.Controls[k].Name == acol.ColumnName.ToLower())//행머리레이블
                                {
                                    _rep.PageHeader.Controls[k].Visible = false;
                                }
                            }

                            break;
                        }
                    }
                }
            }

            // There is no MONTH field in this report. Rows are told apart by GUBUN only.
            _rep.GUBUN.DataField = "GUBUN";
            _rep.ILBAN.DataField = "ILBAN";
            _rep.AREA.DataField = "AREA";
            _rep.PUBLIC.DataField = "PUBLIC";
            _rep.BOHOONE.DataField = "BOHOONE";
            _rep.BOHOTWO.DataField = "BOHOTWO";
            _rep.JABO.DataField = "JABO";
            _rep.SANJAE.DataField = "SANJAE";
            _rep.JAEHAE.DataField = "JAEHAE";
            _rep.KONGSANG.DataField = "KONGSANG";
            _rep.SUM.DataField = "SUM";

            _rep.lblSearchDate.Text = "[조 회 월] " + System.Convert.ToDateTime(aclsdt.m_Condi.StartDate).ToString("yyyy-MM");

            if (aclsdt.m_Condi.OutIn == 0)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (aclsdt.m_Condi.OutIn == YSRComClass.enOutIn.Out)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (aclsdt.m_Condi.OutIn == YSRComClass.enOutIn.In)
            {
                _rep.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            }
            else
            {
                _rep.lblSearchCondi.Text = "";
            }

            return _rep;
        }
        #endregion
    }

    //월별 수납집계
    public class clsJRMonthGunMain
    {
        private System.Data.DataTable useDs;
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;

        #region >> property define

        public System.Data.DataTable P_Ds
        {
            get
            {
                return useDs;
            }
            set
            {
                useDs = value;
            }
        }

        public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
        {
            get
            {
                return aCondi;
            }
            set
            {
                aCondi = value;
            }
        }

        private String aSubCap = string.Empty;
        public String m_SubCap
        {
            get
            {
                return aSubCap;
            }
            set
            {
                aSubCap = value;
            }
        }

        #endregion

        public clsJRMonthGunMain(System.Data.DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }


    /// <summary>
    /// Counts by age band, split by first visit and revisit and by sex, with total charges and the
    /// patient-paid amount.
    /// </summary>
    public class R_AgeJsMain : YSRGenReport
    {
        #region >> Function  
        public R_AgeJsMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// Binds data, hides unauthorized columns and binds the age-band fields. Only the period is
        /// shown, with no outpatient/inpatient label.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_AgeJsMain _rep = new rep_FStatReps_AgeJsMain();

            clsAgeJsMain aclsdt = (clsAgeJsMain)ads;

            _rep.DataSource = aclsdt.P_Ds;

            System.Data.DataTable authTable = new System.Data.DataTable();
            authTable = YSRComClass.YSRQueryCom.GetColumnAuth(aclsdt.m_Condi);

            if (aclsdt.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < aclsdt.P_Ds.Columns.Count; i++)
                {
                    DataColumn acol = aclsdt.P_Ds.Columns[i];

                    for (int j = 0; j < authTable.Rows.Count; j++)
                    {
                        DataRow arow = authTable.Rows[j];

                        if (arow["AUTH"].ToString() == "0" && arow["COL"].ToString() == acol.ColumnName)
                        {
                            for (int k = 0; k < _rep.Detail.Controls.Count; k++)
                            {
                                if (_rep.Detail.Controls[k].Name == acol.ColumnName)
                                {
                                    _rep.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < _rep.PageHeader.Controls.Count; k++)
                            {
                                if (_rep.PageHeader.Controls[k].Name == acol.ColumnName.ToLower())//행머리레이블
                                {
                                    _rep.PageHeader.Controls[k].Visible = false;
                                }
                            }

                            break;
                        }
                    }
                }
            }

            _rep.AGE.DataField = "AGE";
            _rep.CHO.DataField = "CHO";
            _rep.JAE.DataField = "JAE";
            _rep.MALE.DataField = "MALE";
            _rep.FEMALE.DataField = "FEMALE";
            _rep.SUM.DataField = "SUM";
            _rep.TOTJINRYOBI.DataField = "TOTJINRYOBI";
            _rep.BONNGY.DataField = "BONNGY";

            // StartDate and EndDate are printed exactly as given, with no date parsing.
            _rep.lblSearchDate.Text = "[조 회 일] " + aclsdt.m_Condi.StartDate + "~" + aclsdt.m_Condi.EndDate;

            return _rep;
        }
        #endregion
    }

    /// <summary>
    /// Input for R_AgeJsMain.
    /// </summary>
    public class clsAgeJsMain
    {
        private System.Data.DataTable useDs;
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;

        #region >> property define

        public System.Data.DataTable P_Ds
        {
            get
            {
                return useDs;
            }
            set
            {
                useDs = value;
            }
        }

        public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
        {
            get
            {
                return aCondi;
            }
            set
            {
                aCondi = value;
            }
        }

        private String aSubCap = string.Empty;
        public String m_SubCap
        {
            get
            {
                return aSubCap;
            }
            set
            {
                aSubCap = value;
            }
        }

        #endregion

        public clsAgeJsMain(System.Data.DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }

    /// <summary>
    /// Patient list for one age band. Long addresses can switch the whole detail row to a taller,
    /// wrapping layout.
    /// </summary>
    public class R_AgeJsSub : YSRGenReport
    {
        #region >> Function  
        public R_AgeJsSub(object _ds, string _position)
        {
            usePosition = _position;
            use_ar = SetData(_ds);
        }

        /// <summary>
        /// The row-height check is done first, and the layout change it causes is applied last,
        /// after the fields and labels are set.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_AgeJsSub _rep = new rep_FStatReps_AgeJsSub();
            clsAgeJsSub aclsdt = (clsAgeJsSub)ads;

            _rep.DataSource = aclsdt.P_Ds;
            // This check runs before any column is hidden. Its result decides whether the detail
            // row gets the taller, wrapping layout applied further down.
            bool useRowChange = IsRowChangeNecessary("ADDRESS", _rep.ADDRESS.Font.Size, 2, _rep);

            System.Data.DataTable authTable = new System.Data.DataTable();
            authTable = YSRComClass.YSRQueryCom.GetColumnAuth(aclsdt.m_Condi);

            if (aclsdt.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < aclsdt.P_Ds.Columns.Count; i++)
                {
                    DataColumn acol = aclsdt.P_Ds.Columns[i];

                    for (int j = 0; j < authTable.Rows.Count; j++)
                    {
                        DataRow arow = authTable.Rows[j];

                        if (arow["AUTH"].ToString() == "0" && arow["COL"].ToString() == acol.ColumnName)
                        {
                            for (int k = 0; k < _rep.Detail.Controls.Count; k++)
                            {
                                if (_rep.Detail.Controls[k].Name == acol.ColumnName)
                                {
                                    _rep.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < _rep.PageHeader.Controls.Count; k++)
                            {
                                if (_rep.PageHeader.Controls[k].Name == acol.ColumnName.ToLower())//행머리레이블
                                {
                                    _rep.PageHeader.Controls[k].Visible = false;
                                }
                            }

                            break;
                        }
                    }
                }
            }

            _rep.JSDATE.DataField = "JSDATE";
            _rep.CNO.DataField = "CNO";
            _rep.PATIENT.DataField = "PATIENT";
            _rep.UDEPT.DataField = "UDEPT";
            _rep.JINRYOSIL.DataField = "JINRYOSIL";
            _rep.PREGI.DataField = "PREGI";
            _rep.TEL.DataField = "TEL";
            _rep.ADDRESS.DataField = "ADDRESS";
            _rep.TEL2.DataField = "TEL2";
            // The BIRTH control reads the "BIRTHDAY" column, so the control name and the column
            // name do not match here.
            _rep.BIRTH.DataField = "BIRTHDAY";

            _rep.lblSearchDate.Text = "[조 회 일] " + aclsdt.m_Condi.StartDate + "~" + aclsdt.m_Condi.EndDate;
            // Here m_SubCap is used as the age-band caption.
            _rep.lblSubCap.Text = "연 령 대 : " + aclsdt.m_SubCap;
            // When the check is true, every detail control is set to 0.45 in height, not just the
            // address. This keeps the row's cells level with each other. Only the address box is
            // switched to wrapping 8pt left-aligned text.
            if (useRowChange)
            {
                for (int i = 0; i < _rep.Detail.Controls.Count; i++)
                {
                    _rep.Detail.Controls[i].Height = 0.45f;
                    if (_rep.Detail.Controls[i].Name == "ADDRESS")
                    {
                        _rep.ADDRESS.Style = "text-align: left; font-size: 8pt; vertical-align: middle; multiline: true ";
                    }
                    
                }
            }

            return _rep;
        }
        #endregion
    }

    /// <summary>
    /// Input for R_AgeJsSub. m_SubCap carries the age-band text shown in the caption.
    /// </summary>
    public class clsAgeJsSub
    {
        private System.Data.DataTable useDs;
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;

        #region >> property define

        public System.Data.DataTable P_Ds
        {
            get
            {
                return useDs;
            }
            set
            {
                useDs = value;
            }
        }

        public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
        {
            get
            {
                return aCondi;
            }
            set
            {
                aCondi = value;
            }
        }

        private String aSubCap = string.Empty;
        public String m_SubCap
        {
            get
            {
                return aSubCap;
            }
            set
            {
                aSubCap = value;
            }
        }

        #endregion

        public clsAgeJsSub(System.Data.DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }

    /// <summary>
    /// Ward patient details: chart number, name, sex, age, department, ward and room.
    /// </summary>
    public class R_PSADMGradeDetail : YSRGenReport
    {
        #region >> Function  
        public R_PSADMGradeDetail(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// Binds data, hides unauthorized columns and binds the patient fields. The date label is
        /// taken from m_SubCap, not from the condition's dates.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_PSADMGradeDetail _rep = new rep_FStatReps_PSADMGradeDetail();

            clsPSADMGradeDetail aclsdt = (clsPSADMGradeDetail)ads;

            _rep.DataSource = aclsdt.P_Ds;

            System.Data.DataTable authTable = new System.Data.DataTable();
            authTable = YSRComClass.YSRQueryCom.GetColumnAuth(aclsdt.m_Condi);

            if (aclsdt.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < aclsdt.P_Ds.Columns.Count; i++)
                {
                    DataColumn acol = aclsdt.P_Ds.Columns[i];

                    for (int j = 0; j < authTable.Rows.Count; j++)
                    {
                        DataRow arow = authTable.Rows[j];

                        // A column is hidden only when an authorization row has AUTH equal to "0"
                        // and COL equal to the data column's name, compared by exact,
                        // case-sensitive string match. Any other AUTH value, or having no row for
                        // the column, leaves the column visible.
                        if (arow["AUTH"].ToString() == "0" && arow["COL"].ToString() == acol.ColumnName)
                        {
                            // A detail control is matched by the column name as it is. Its header
                            // label is matched by the lowercase form of that name, so header
                            // labels in the designer have to be named in lowercase for this lookup
                            // to find them.
                            for (int k = 0; k < _rep.Detail.Controls.Count; k++)
                            {
                                if (_rep.Detail.Controls[k].Name == acol.ColumnName)
                                {
                                    _rep.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < _rep.PageHeader.Controls.Count; k++)
                            {
                                if (_rep.PageHeader.Controls[k].Name == acol.ColumnName.ToLower())//행머리레이블
                                {
                                    _rep.PageHeader.Controls[k].Visible = false;
                                }
                            }

                            // After the first matching authorization row, the loop stops. A second
                            // row for the same column is never read, so duplicate rows cannot
                            // change the result.
                            break;
                        }
                    }
                }
            }

            _rep.CNO.DataField = "CNO";
            _rep.PATIENT.DataField = "PATIENT";
            _rep.GENDER.DataField = "GENDER";
            _rep.AGE.DataField = "AGE";
            _rep.UDEPT.DataField = "UDEPT";
            _rep.WARDNO.DataField = "WARDNO";
            _rep.ROOMNO.DataField = "ROOMNO";

            // m_SubCap must be at least 10 characters long, or Substring throws
            // ArgumentOutOfRangeException. Only its first 10 characters are printed, and anything
            // after them is dropped from the search-date label.
            _rep.lblSearchDate.Text = "[조 회 일] " + aclsdt.m_SubCap.Substring(0,10);

            return _rep;
        }
        #endregion
    }

    /// <summary>
    /// Input for R_PSADMGradeDetail. m_SubCap must start with a 10-character date, because the
    /// report prints those first 10 characters.
    /// </summary>
    public class clsPSADMGradeDetail
    {
        private System.Data.DataTable useDs;
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi;

        #region >> property define

        public System.Data.DataTable P_Ds
        {
            get
            {
                return useDs;
            }
            set
            {
                useDs = value;
            }
        }

        public NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi
        {
            get
            {
                return aCondi;
            }
            set
            {
                aCondi = value;
            }
        }

        private String aSubCap = string.Empty;
        public String m_SubCap
        {
            get
            {
                return aSubCap;
            }
            set
            {
                aSubCap = value;
            }
        }

        #endregion

        public clsPSADMGradeDetail(System.Data.DataTable _ds, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
    

}
