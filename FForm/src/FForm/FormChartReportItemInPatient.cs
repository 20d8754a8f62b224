/*
 * Builds the chart rows for an in-patient stay. It adds a master caption, then, for each child
 * record, a secondary caption followed by that child's symptom, disease, treatment and opinion
 * rows as the view mode allows. It reuses the base item's row helpers, passing each child record
 * so the rows show that child's data. The visit date comes from the master record.
 */
using System;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormChartReportItemInPatient : FormChartReportItem
    {
        public FormChartReportItemInPatient()
        {
        }

        public UBPatientInMaster Master { get; set; }


        public override string Indate
        {
            get
            {
                return Master.masterData.Indate;
            }
        }

        /// <summary>
        /// Data is cast to UBPatientInData, so any other record type throws here. Unlike the
        /// outpatient version, treatments are loaded and added here for every child rather than on
        /// the first paint. Opinion rows are also not filtered by OnlySearchItem.
        /// </summary>
        public override void ConstructData(ChartViewMode viewMode)
        {
            chartViewMode = viewMode;
            float h = 0;
            UBPatientInData _data = (UBPatientInData)Data;
            

            UBUserInfoData user = Model.Users.FindUser(_data.doctoruid);
            if (user != null)
            {
                Data.DoctorName = user.uname;
            }

            chartItems.Clear();

            h += AddChartItem(new FormChartItemCaptionInPatient(), Master.masterData);

            for (int i = 0; i < Master.childs.Count; i++)
            {
                // Doctor names are looked up only for children that do not have one yet; an
                // unknown doctor uid leaves the name empty.
                if (String.IsNullOrEmpty(Master.childs[i].DoctorName))
                {
                    UBUserInfoData _user = Model.Users.FindUser(Master.childs[i].doctoruid);
                    if (_user != null)
                    {
                        Master.childs[i].DoctorName = _user.uname;
                    }
                }

                h += AddChartItem(new FormChartItemCaptionInPartient1(), Master.childs[i]);

                if (IsPhenomEmpty(Master.childs[i]) == false)
                {
                    if (viewMode == ChartViewMode.Overall || viewMode == ChartViewMode.Symptom)
                    {
                        h += AddChartItem(new FormChartItemSymptom(), Master.childs[i]);
                    }
                }

                if ((viewMode == ChartViewMode.Overall) || (viewMode == ChartViewMode.Disease))
                {
                    h += ConstructChartItem(Master.childs[i]);
                }

                if ((viewMode == ChartViewMode.Overall) || (viewMode == ChartViewMode.Treatment) || (viewMode == ChartViewMode.Lab))
                {
                    h += ConstructTreatItem(Master.childs[i]);
                }

                if (Master.childs[i].HasOpinion)
                {
                    if (viewMode == ChartViewMode.Overall || viewMode == ChartViewMode.Opinion)
                    {
                        h += AddChartItem(new FormChartItemOpinion(), Master.childs[i]);
                    }
                }
            }

            rcBounds.Height = h;
        }

        

        /// <summary>
        /// Stacks rows the same way as the base: each row starts where the previous row's
        /// CalcBounds step ended.
        /// </summary>
        protected override void RefreshLayout()
        {
            float h = 0;
            for (int i = 0; i < chartItems.Count; i++)
            {
                chartItems[i].SetBounds(0, h, width, 0);
                h += chartItems[i].CalcBounds();
            }

            rcBounds.Height = h;
        }
    }
}
