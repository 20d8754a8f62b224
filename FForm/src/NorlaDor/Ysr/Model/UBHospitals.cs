/*
 * Loads hospital records from HOSINFO into a list and looks them up by yoyangnum. ConstructData
 * reads the text columns in one query, then fetches each hospital's stamp image with a separate
 * command. Data starts null, so FindHospital works only after ConstructData has run with a
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Dapper;

namespace NorlaDor.Ysr.Model
{
	public class UBHospitalData
	{
		public string	yoyangnum;
		public string	HName;
		public string	sujnum;
		public string	address;
		public string	postnum;
		public string	telNo;
		public string	faxNo;
		public string	dpName;
		public string	sjnum;
		public byte[]	hosstampimg;

		/// <summary>
		/// Shows the name followed by the number in parentheses.
		/// </summary>
		public override string ToString()
		{
			return HName + "(" + yoyangnum + ")";
		}
	}

	public class UBHospitals : IDisposable
	{
		public UBHospitals()
		{
			Data = null;
		}

		public void Dispose()
		{
			if(Data != null)
			{
				Data.Clear();
			}
		}

		public  List<UBHospitalData> Data
		{
			get; set;
		}

		public DbConnection Connection
		{
			get;set;
		}

		/// <summary>
		/// The first call, or a call with bRefresh, reloads the list; later calls without bRefresh
		/// keep the current list.
		/// </summary>
		public void ConstructData(bool bRefresh = false)
		{
			if(Connection == null) return;

			if(Data == null)
			{
				Data = new List<UBHospitalData>();
				bRefresh = true;
			}

			if(bRefresh)
			{
				Data.Clear();
				string query;

				query = "SELECT YOYANGNUM, HNAME,ADDRESS,SUJNUM,POSTNUM,TELNO,DPNAME,FAXNO,SJNUM FROM HOSINFO;";

                Data = Connection.Query<UBHospitalData>(query).AsList();

				// Runs one query per hospital; a failed or non-binary read leaves that hospital's
				// image null instead of stopping the load.
				for(int i=0; i<Data.Count; i++ )
				{
					query = "SELECT HosStampImg FROM HOSINFO WHERE YOYANGNUM=?";
					DbCommand cmd = Connection.CreateCommand();
					cmd.CommandText = query;
					cmd.CommandType =CommandType.Text;
					DbParameter param = cmd.CreateParameter();
					param.ParameterName = "@YOYANGNUM";
					param.Value = Data[i].yoyangnum ?? (object)DBNull.Value;
					cmd.Parameters.Add(param);

					try
					{
						Data[i].hosstampimg =  (byte[])cmd.ExecuteScalar();				
					}
					catch
					{
						Data[i].hosstampimg = null;
					}
				}
			}
		}

		public UBHospitalData Current
		{
			get;set;
		}

		/// <summary>
		/// Returns the first hospital whose yoyangnum equals the argument, or null; throws if
		/// ConstructData never created Data.
		/// </summary>
		public UBHospitalData FindHospital(string yoyang)
		{
			return Data.FirstOrDefault( x => x.yoyangnum == yoyang);
		}

	}
}
