/*
 * Holds a user account row, as Dapper-mapped properties plus plain fields, and derives
 * password-expiry status, role flags and a department name from it. The password expires six
 * months after pwdSetDate, and CheckValidPassword and GetRemainDay compute this the same way.
 * Clone builds its copy through Assign, so a clone carries only the fields that Assign copies.
 */
using System;
using System.Data.Common;
using Dapper;

namespace NorlaDor.Ysr.Model
{
	public class UBUserInfoData : ICloneable
	{
		/// <summary>
		/// Before15day means the password expires within 15 days, including today; Closed means the
		/// expiry date has passed.
		/// </summary>
		public enum ValidPassword
		{
			Valid,
			Before15day,
			Closed
		}

		#region ===속성===
		public string userid {get;set;}
		public string password {get;set;}
		public string uname {get;set;}
		public string yoyangnum {get;set;}
		public int  groupID {get;set;}
		public int doctor {get;set;}
		public int  accessDeny {get;set;}
		public bool pwdinvalid {get;set;}
		public string pwdSetDate {get;set;}
		public string pinfoadmin {get;set;}
		public int  accessDoc {get;set;}
		public string license;
		public string splicense;
		public string spsubject;
		public byte[] stampimg;

		/// <summary>
		/// After dashes are removed, pwdSetDate must hold the year, month and day as yyyyMMdd; a
		/// null or shorter value throws. For example, an expiry 16 days away gives Valid, 15 or 0
		/// days gives Before15day, and -1 gives Closed.
		/// </summary>
		public ValidPassword CheckValidPassword()
		{
			string setDate = pwdSetDate;
			setDate = setDate.Replace("-","");
			DateTime dt = new DateTime( Convert.ToInt32(setDate.Substring(0,4)),
				Convert.ToInt32(setDate.Substring(4,2)),
				Convert.ToInt32(setDate.Substring(6,2)));

			dt = dt.AddMonths(6);

			TimeSpan ts = new TimeSpan();
			ts = dt-DateTime.Today;

			if( ts.Days < 0 )
			{
				return ValidPassword.Closed;
			}

			if( ts.Days <= 15 )
			{
				return ValidPassword.Before15day;
			}
			
			return ValidPassword.Valid;
		}

		/// <summary>
		/// Returns the days from today to the six-month expiry; the value is negative once the
		/// expiry has passed.
		/// </summary>
		public int GetRemainDay()
		{
			string setDate = pwdSetDate;
			setDate = setDate.Replace("-","");
			DateTime dt = new DateTime( Convert.ToInt32(setDate.Substring(0,4)),
				Convert.ToInt32(setDate.Substring(4,2)),
				Convert.ToInt32(setDate.Substring(6,2)));

			dt = dt.AddMonths(6);

			TimeSpan ts = new TimeSpan();
			ts = dt-DateTime.Today;

			return ts.Days;
		}


		public override string ToString()
		{
			return uname + "(" + userid + ")";
		}
		#endregion

		public bool IsSupervisor
		{
			get
			{
				// Only the exact text 1 makes a user a supervisor.
				if(string.IsNullOrEmpty(pinfoadmin)) return false;
				if(pinfoadmin == "1")
				{
					return true;
				}
				return false;
			}
		}

		public bool IsDoctor
		{
			get
			{
				// Any value other than 1, including 0 or 2, means not a doctor.
				if(doctor != 1) return false;
				return true;
			}
		}

		/// <summary>
		/// Maps spsubject codes 1 to 28 to department names; an empty, non-numeric or out-of-range
		/// code gives an empty string.
		/// </summary>
		public string Subject
		{
			get
			{
				if(string.IsNullOrEmpty(spsubject)) return "";

				string result = "";
				try
				{
					// Convert.ToInt32 throws on non-numeric text, and the catch turns that into an
					// empty string.
					int subject = Convert.ToInt32(spsubject);

					switch(subject)
					{
						case 1 :	result = "내과";				break;
						case 2 :	result = "신경과";				break;
						case 3 :	result = "정신건강의학과";		break;
						case 4 :	result = "외과";				break;
						case 5 :	result = "정형외과";			break;
						case 6 :	result = "신경외과";			break;
						case 7 :	result = "흉부외과";			break;
						case 8 :	result = "성형외과";			break;
						case 9 :	result = "마취통증의학과";		break;
						case 10 :	result = "산부인과";			break;
						case 11 :	result = "소아청소년과";		break;
						case 12 :	result = "안과";				break;
						case 13 :	result = "이비인후과";			break;
						case 14 :	result = "피부과";				break;
						case 15 :	result = "비뇨기과";			break;
						case 16 :	result = "영상의학과";			break;
						case 17 :	result = "방사선종양학과";		break;
						case 18 :	result = "병리과";				break;
						case 19 :	result = "진단검사의학과";		break;
						case 20 :	result = "결핵과";				break;
						case 21 :	result = "재활의학과";			break;
						case 22 :	result = "핵의학과";			break;
						case 23 :	result = "가정의학과";			break;
						case 24 :	result = "응급의학과";			break;
						case 25 :	result = "산업및입반외과";		break;
						case 26 :	result = "치과";				break;
						case 27 :	result = "한방";				break;
						case 28 :	result = "응급실";				break;
					}
				}
				catch
				{
					result = "";
				}

				return result;
			}
		}


		/// <summary>
		/// Copies only identity, role and license fields; password, pwdSetDate, pwdinvalid,
		/// accessDeny, accessDoc and stampimg keep their own values.
		/// </summary>
		public virtual void Assign(UBUserInfoData o)
		{
			userid = o.userid;
			uname = o.uname;
			yoyangnum = o.yoyangnum;
			groupID = o.groupID;
			doctor = o.doctor;
			pinfoadmin = o.pinfoadmin;
			license = o.license;
			splicense = o.splicense;
			spsubject = o.spsubject;
		}

		/// <summary>
		/// The clone's uncopied fields keep their defaults, for example a null pwdSetDate.
		/// </summary>
		public virtual object Clone()
		{
			UBUserInfoData result = new UBUserInfoData();
			result.Assign(this);
			return result;
		}
	}

	public class UBUserGroupInfoData
	{
		public int	groupID {get;set;}
		public string	groupName {get;set;}
	}
}
