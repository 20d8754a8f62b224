/*
 * Loads every user row, each user's stamp image and, optionally, the active user groups through a
 * DbConnection, then looks users up in the loaded list. ConstructData needs Connection set, and
 * the lookup methods read Data, so they need it loaded first. LoginUser and WorkUser are set by
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using Dapper;

namespace NorlaDor.Ysr.Model
{
    public class UBUsers : IDisposable
    {
        /// <summary>
        /// Null until ConstructData runs; after that it is replaced by each query result.
        /// </summary>
        public List<UBUserInfoData> Data;
        public UBUsers()
        {
            Data = null;
            Groups = null;
            Connection = null;
        }

        /// <summary>
        /// Empties the lists but keeps them, so a later ConstructData sees them as non-null and
        /// reloads only when bRefresh is true.
        /// </summary>
        public void Dispose()
        {
            if(Data != null)
            {
                Data.Clear();
            }
            if(Groups != null)
            {
                Groups.Clear();
            }
        }

        public bool UseGroup
        {
            get;
            set;
        }

        public List<UBUserGroupInfoData> Groups
        {
            get;
            set;
        }

        public DbConnection Connection
        {
            get;
            set;
        }

        public virtual void ConstructData(bool bRefresh = false)
        {
            if(Connection == null)
            {
                return;
            }

            // The first call always loads whatever bRefresh says, because a null list forces
            // bRefresh to true.
            if(Data == null)
            {
                Data = new List<UBUserInfoData>();
                bRefresh = true;
            }
            // Groups is created and loaded only when UseGroup is set.
            if(Groups == null && this.UseGroup)
            {
                Groups = new List<UBUserGroupInfoData>();
                bRefresh = true;
            }

            if(bRefresh)
            {
                Data.Clear();
                if(this.UseGroup)
                {
                    Groups.Clear();
                }
            }
            else
            {
                return;
            }

            // Returns one row per user, ordered by name. The group and access columns come from
            // subqueries.
            string sz = "SELECT A.USERID, PASSWORD,UNAME,YOYANGNUM,DOCTOR,(SELECT GROUPID FROM GROUPUSER WHERE USERID = A.USERID) AS GROUPID," +
                "ACCESSDENY,PWDINVALID,PWDSETDATE,(SELECT DOCUMENTS FROM ACCESSLEVEL WHERE USERID = A.USERID) AS ACCESSDOC," +
                "(SELECT PINFOADMIN FROM ACCESSLEVEL WHERE USERID = A.USERID) AS PINFOADMIN,LICENSE,SPLICENSE,SPSUBJECT FROM USERINFO A " +
                "ORDER BY UNAME;";
            Data = Connection.Query<UBUserInfoData>(sz).AsList<UBUserInfoData>();
            for(int i=0;i<Data.Count;i++)
            {
                // A group ID of 0 is stored as -1.
                if (Data[i].groupID == 0) Data[i].groupID = -1;
                // Runs one extra query per user for the stamp image, bound by a positional
                // parameter. A null user ID is sent as DBNull.
                sz = "SELECT STAMPIMG FROM USERINFO WHERE USERID = ?";
                DbCommand cmd = Connection.CreateCommand();
                cmd.CommandText = sz;
                cmd.CommandType = System.Data.CommandType.Text;
                DbParameter param = cmd.CreateParameter();
                param.Value = (object)Data[i].userid ?? DBNull.Value;
                cmd.Parameters.Add(param);
                // ExecuteScalar returns DBNull for a null column, which is stored as null;
                // a user with no row gives null as well.
                Data[i].stampimg = cmd.ExecuteScalar() as byte[];
            }
            if(this.UseGroup)
            {
                sz = "SELECT GROUPID,GROUPNAME FROM GROUPITEM WHERE ISUSE = 1 ORDER BY GROUPID;";
                Groups = Connection.Query<UBUserGroupInfoData>(sz).AsList<UBUserGroupInfoData>();
            }
        }


        public UBUserInfoData LoginUser
        {
            get;
            set;
        }

        public UBUserInfoData WorkUser
        {
            get;
            set;
        }

        /// <summary>
        /// Returns users whose doctor value is 1. A null or empty yoyangNum matches every user;
        /// otherwise the number must match exactly, so passing "" returns all doctors.
        /// </summary>
        public List<UBUserInfoData> GetDoctors(string yoyangNum)
        {
            List<UBUserInfoData> doctors = new List<UBUserInfoData>();
            for (int i = 0; i < Data.Count; i++)
            {
                bool bOk = false;
                if (!string.IsNullOrEmpty(yoyangNum))
                {
                    bOk = Data[i].yoyangnum == yoyangNum;
                }
                else
                {
                    bOk = true;
                }

                if (bOk && Data[i].doctor == 1)
                {
                    doctors.Add(Data[i]);
                }
            }
            return doctors;
        }

        /// <summary>
        /// Returns the first user with this exact user ID, or null if there is none.
        /// </summary>
        public UBUserInfoData FindUser(string userID)
        {
            return Data.FirstOrDefault(x => x.userid == userID);
        }


        public UBUserInfoData FindUserName(string userName)
        {
            return Data.FirstOrDefault(x => x.uname == userName);
        }

        /// <summary>
        /// Matches on IsDoctor, not on the doctor column that GetDoctors tests.
        /// </summary>
        public UBUserInfoData FindDoctorName(string userName)
        {
            return Data.FirstOrDefault(x => x.uname == userName && x.IsDoctor == true);
        }
    }
}
