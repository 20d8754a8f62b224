using System;
using C1.Win.C1FlexGrid;
using System.Data;

namespace NorlaDor.YSR.YSRPrint
{
    public class clsDsGrid
    {
        public clsDsGrid()
        { 
        
        }
        public static DataSet makeDs(C1FlexGrid _fg)
        {
            DataSet  DataSetMain = new DataSet("Report");
            
            DataSetMain.Tables.Add("ColsProp");
            DataSetMain.Tables.Add("Main");
            DataSetMain.Tables["ColsProp"].Columns.Add("wRate", typeof(double));
            DataSetMain.Tables["ColsProp"].Columns.Add("Caption", typeof(string));
            DataSetMain.Tables["ColsProp"].Columns.Add("format", typeof(string));
            DataSetMain.Tables["ColsProp"].Columns.Add("Align", typeof(string));

            DataRow Row = null;
            double Total = 0;
            DataRow RowM;

            for (int Col = 0; Col < _fg.Cols.Count; Col++)
            {
                // Visible columns 10 pixels wide or narrower, other than those at the default width
                // of -1, are left out of the total, so the
                // wRate values of the exported columns sum to 1; with no such column the total
                // stays 0 and every wRate becomes Infinity or NaN.
                if (_fg.Cols[Col].Visible == true && (_fg.Cols[Col].Width > 10 || _fg.Cols[Col].Width == -1))
                {
                    Total = Total + Convert.ToDouble(_fg.Cols[Col].Width == -1 ? _fg.Cols.DefaultSize : _fg.Cols[Col].Width);
                }
            }
            for (int Col = 0; Col < _fg.Cols.Count; Col++)
            {
                if (_fg.Cols[Col].Visible == true)
                {
                    // A width of -1 takes the grid's default width; such a column is exported and
                    // its share uses that default width, which is also counted in the total.
                    if (_fg.Cols[Col].Width > 10 || _fg.Cols[Col].Width == -1)
                    {
                        Row = DataSetMain.Tables["ColsProp"].NewRow();
                        Row["wRate"] = Convert.ToDouble(_fg.Cols[Col].Width == -1 ? _fg.Cols.DefaultSize : _fg.Cols[Col].Width) / Total;
                        Row["Caption"] = _fg.Cols[Col].Caption;
                        Row["format"] = _fg.Cols[Col].Format;

                        switch (_fg.Cols[Col].TextAlign)
                        {
                            case TextAlignEnum.RightTop:    // 오른쪽 위
                                Row["Align"] = "Right";
                                break;
                            case TextAlignEnum.RightCenter:
                                Row["Align"] = "Right";
                                break;
                            case TextAlignEnum.RightBottom:
                                Row["Align"] = "Right";
                                break;
                            // GeneralCenter is reported as right-aligned together with the Right
                            // variants; every other alignment becomes Left.
                            case TextAlignEnum.GeneralCenter:
                                Row["Align"] = "Right";
                                break;
                            default:
                                Row["Align"] = "Left";
                                break;
                        }
                        DataSetMain.Tables["ColsProp"].Rows.Add(Row);
                        // Main columns are named after grid column names, so GetData below looks
                        // cells up by name; duplicate or empty names make this Add throw.
                        DataSetMain.Tables["Main"].Columns.Add(_fg.Cols[Col].Name);
                    }
                }               
            }
            RowM = null;
            // Row 0 holds the captions, already stored in ColsProp, so data rows start at 1;
            // hidden rows are skipped.
            for (int RowIdx = 1; RowIdx < _fg.Rows.Count; RowIdx++)
            {
                    if (_fg.Rows[RowIdx].Visible == true)
                    {
                        RowM = DataSetMain.Tables["Main"].NewRow();
                        for (int Col = 0; Col < DataSetMain.Tables["Main"].Columns.Count; Col++)
                        {
                            RowM[Col] = _fg.GetData(RowIdx, DataSetMain.Tables["Main"].Columns[Col].ColumnName);
                        }
                        DataSetMain.Tables["Main"].Rows.Add(RowM);
                    } 
            }

            return DataSetMain;
        }
    }
}
