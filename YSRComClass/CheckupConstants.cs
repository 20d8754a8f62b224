namespace YSRComClass.Constants
{
    /// <summary>검진 통계의 표 이름과 열 이름 (SQL 별칭 = DataTable 열 = STATCOLS.COL; 한 표에 함께 드는 Grid2 열은 검진 조회 SQL 의 CHKUP 별칭 이름: CHECKUPDATE2, CNO, …)</summary>
    public static class CheckupConstants
    {
        public static class CheckupInfo
        {
            public const string MapTable = "CHECKUP";
            public const string MapTableSub = "CHECKUPSUB";

            public static class ColumnName
            {
                public static class Grid1
                {
                    public const string CheckupDate = "CHECKUPDATE";
                    public const string WorkPlaceAreaType = "WORKPLACEAREATYPE";
                    public const string NumberOfCheckup = "NUMBEROFCHECKUP";
                    public const string CheckupTotal = "CHECKUPTOTAL";
                    public const string GeneralFirst = "GENERALFIRST";
                    public const string GeneralSecond = "GENERALSECOND";
                    public const string StomachCancer = "STOMACHCANCER";
                    public const string OccultBlood = "OCCULTBLOOD";
                    public const string Colonoscopy = "COLONOSCOPY";
                    public const string LiverCancerFirst = "LIVERCANCERFIRST";
                    public const string LiverCancerSecond = "LIVERCANCERSECOND";
                    public const string BreastCancer = "BREASTCANCER";
                    public const string CervicalCancer = "CERVICALCANCER";
                    public const string CheckupTotalPrice = "CHECKUPTOTALPRICE";
                    public const string TotJinryoBi = "TOTJINRYOBI";
                    public const string BoninBudam = "BONINBUDAM";
                }

                public static class Grid2
                {
                    public const string RowNumber = "ROWNUMBERSUB";
                    public const string CheckupDate = "CHECKUPDATE2";
                    public const string PatientNumber = "CNO";
                    public const string PatientName = "PATIENTNAMESUB";
                    public const string RegistrationNumber = "REGISTRATIONNUMBERSUB";
                    public const string MobilePhoneNumber = "MOBILEPHONENUMBERSUB";
                    public const string DoctorName = "DOCTORNAMESUB";
                    public const string WorkPlaceAreaType = "WORKPLACEAREATYPE2";
                    public const string CheckupStatus = "CHECKUPSTATUS";
                    public const string NoticeDate = "NOTICEDATE";
                    public const string NoticeType = "NOTICETYPE";
                    public const string GeneralFirst = "GENERALFIRST2";
                    public const string GeneralSecond = "GENERALSECOND2";
                    public const string StomachCancer = "STOMACHCANCER2";
                    public const string OccultBlood = "OCCULTBLOOD2";
                    public const string Colonoscopy = "COLONOSCOPY2";
                    public const string LiverCancerFirst = "LIVERCANCERFIRST2";
                    public const string LiverCancerSecond = "LIVERCANCERSECOND2";
                    public const string BreastCancer = "BREASTCANCER2";
                    public const string CervicalCancer = "CERVICALCANCER2";
                    public const string CheckupTotalPrice = "CHECKUPTOTALPRICE2";
                    public const string TotJinryoBi = "TOTJINRYOBI2";
                    public const string BoninBudam = "BONINBUDAM2";
                }
            }
        }

        public static class CheckupPeriodInfo
        {
            public const string MapTable = "CHECKUPPERIOD";

            public static class ColumnName
            {
                public const string CheckupDate = "CHECKUPDATE";
                public const string NumberOfCheckup = "NUMBEROFCHECKUP";
                public const string CheckupTotal = "CHECKUPTOTAL";
                public const string GenaralFirst = "GENERALFIRST";
                public const string GeneralSecond = "GENERALSECOND";
                public const string StomachCancer = "STOMACHCANCER";
                public const string OccultBlood = "OCCULTBLOOD";
                public const string Colonoscopy = "COLONOSCOPY";
                public const string LiverCancerFirst = "LIVERCANCERFIRST";
                public const string LiverCancerSecond = "LIVERCANCERSECOND";
                public const string BreastCancer = "BREASTCANCER";
                public const string CervicalCancer = "CERVICALCANCER";
                public const string CheckupTotalPrice = "CHECKUPTOTALPRICE";
                public const string TotJinryoBi = "TOTJINRYOBI";
                public const string BoninBudam = "BONINBUDAM";
            }
        }
    }
}
