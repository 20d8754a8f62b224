namespace YSRComClass.Constants
{
    /// <summary>검진 통계의 표 이름과 열 이름 (SQL 별칭 = DataTable 열 = STATCOLS.COL; 한 표에 함께 드는 Grid2 열은 끝에 SUB)</summary>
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
                    public const string CheckupDate = "CHECKUPDATESUB";
                    public const string PatientNumber = "PATIENTNUMBERSUB";
                    public const string PatientName = "PATIENTNAMESUB";
                    public const string RegistrationNumber = "REGISTRATIONNUMBERSUB";
                    public const string MobilePhoneNumber = "MOBILEPHONENUMBERSUB";
                    public const string DoctorName = "DOCTORNAMESUB";
                    public const string WorkPlaceAreaType = "WORKPLACEAREATYPESUB";
                    public const string CheckupStatus = "CHECKUPSTATUSSUB";
                    public const string NoticeDate = "NOTICEDATESUB";
                    public const string NoticeType = "NOTICETYPESUB";
                    public const string GeneralFirst = "GENERALFIRSTSUB";
                    public const string GeneralSecond = "GENERALSECONDSUB";
                    public const string StomachCancer = "STOMACHCANCERSUB";
                    public const string OccultBlood = "OCCULTBLOODSUB";
                    public const string Colonoscopy = "COLONOSCOPYSUB";
                    public const string LiverCancerFirst = "LIVERCANCERFIRSTSUB";
                    public const string LiverCancerSecond = "LIVERCANCERSECONDSUB";
                    public const string BreastCancer = "BREASTCANCERSUB";
                    public const string CervicalCancer = "CERVICALCANCERSUB";
                    public const string CheckupTotalPrice = "CHECKUPTOTALPRICESUB";
                    public const string TotJinryoBi = "TOTJINRYOBISUB";
                    public const string BoninBudam = "BONINBUDAMSUB";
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
