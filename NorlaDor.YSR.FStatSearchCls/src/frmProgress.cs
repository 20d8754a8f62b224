using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// 외부파일(OutLayer) 내보내기 진행 창: 조회 결과 표를 YSR2000\OutLayer\통계&lt;STATID&gt;_&lt;시작일&gt;_&lt;종료일&gt;.csv 로
	/// 쓴다 (첫 줄 열 제목, 다음 줄부터 행; UTF-8). StatQueryCom.MakeOutLayer가 CheckOutLayer, CheckFiles로 묻고
	/// Show, InsertStatOutLayer, Close 순으로 부른다.
	/// </summary>
	public class frmProgress : Form
	{
		private readonly DataTable m_DataTable;
		private readonly YSRStatSearchCondi m_Condi;
		private readonly ProgressBar m_Progress;
		private readonly Label m_Label;

		public frmProgress(DataTable aDataTable, YSRStatSearchCondi aCondi)
		{
			m_DataTable = aDataTable;
			m_Condi = aCondi;

			Text = YSRMsgStr.OutLayer;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			ControlBox = false;
			ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(360, 70);
			m_Label = new Label { Left = 12, Top = 10, Width = 336, Text = YSRMsgStr.OutLayer };
			m_Progress = new ProgressBar { Left = 12, Top = 36, Width = 336, Height = 20 };
			Controls.Add(m_Label);
			Controls.Add(m_Progress);
		}

		/// <summary>내보낼 파일의 경로</summary>
		public string FileName
		{
			get
			{
				string aName = "통계" + UBString.ConvEnumToInt(m_Condi.StatId) + "_"
					+ Convert.ToDateTime(m_Condi.StartDate).ToString("yyyyMMdd") + "_"
					+ Convert.ToDateTime(m_Condi.EndDate).ToString("yyyyMMdd") + ".csv";
				return Path.Combine(Path.Combine(UBString.GetYSRPath(), "OutLayer"), aName);
			}
		}

		/// <summary>내보낼 것이 있는지: 조회 결과 표에 열과 행이 있어야 한다.</summary>
		public bool CheckOutLayer()
		{
			return m_DataTable != null && m_DataTable.Columns.Count > 0 && m_DataTable.Rows.Count > 0;
		}

		/// <summary>같은 통계, 같은 기간의 외부파일이 이미 있는지</summary>
		public bool CheckFiles()
		{
			return File.Exists(FileName);
		}

		/// <summary>표를 파일로 쓴다 (있던 파일은 덮어쓴다); 행마다 진행 막대를 채운다.</summary>
		public void InsertStatOutLayer()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FileName));
			m_Progress.Minimum = 0;
			m_Progress.Maximum = m_DataTable.Rows.Count;
			m_Label.Text = Path.GetFileName(FileName);

			using (StreamWriter aWriter = new StreamWriter(FileName, false, new UTF8Encoding(true)))
			{
				string[] aCells = new string[m_DataTable.Columns.Count];
				for (int i = 0; i < aCells.Length; i++)
					aCells[i] = CsvCell(m_DataTable.Columns[i].Caption);
				aWriter.WriteLine(string.Join(",", aCells));

				for (int r = 0; r < m_DataTable.Rows.Count; r++)
				{
					for (int i = 0; i < aCells.Length; i++)
					{
						object aValue = m_DataTable.Rows[r][i];
						aCells[i] = CsvCell(aValue is DateTime ? ((DateTime)aValue).ToString("yyyy-MM-dd") : Convert.ToString(aValue));
					}
					aWriter.WriteLine(string.Join(",", aCells));
					m_Progress.Value = r + 1;
					if (Visible) Application.DoEvents();
				}
			}
		}

		private static string CsvCell(string aText)
		{
			if (aText == null) return string.Empty;
			if (aText.IndexOfAny(new char[] { ',', '"', '\n', '\r' }) < 0) return aText;
			return "\"" + aText.Replace("\"", "\"\"") + "\"";
		}
	}
}
