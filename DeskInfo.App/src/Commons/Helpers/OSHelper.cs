/*
 * Gathers machine diagnostics from the registry, DNS, the executing assembly and YsrDatabase.
 * GetRegValue is the shared HKLM reader, and GetYoyangNum uses it on two LiveService paths with
 * optional SHA-256 hashing. Info builds a multi-line report from the OS name, the framework list
 * from GetVersionFromRegistry, the product version, a database IP check, the database version, the
 * PC ID and the raw registry number. Info also writes Globals.Instance.ProductVersion and reads
 * Globals.Instance.MyIp, so that value must be set beforehand for the IP check to mean anything.
 */
#region Using

using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using DeskInfo.App.DAO;
using DeskInfo.App.Models;
using Microsoft.Win32;

#endregion

namespace DeskInfo.App.Commons.Helpers
{
	/// <summary>
	///     OS 관련 프로세스 제공.
	///     - C# OSManager.
	/// </summary>
	public class OSHelper
    {
        /// <summary>
        /// Returns an empty string when neither path holds the value; with isEncrypt the result is
        /// the hash rather than the raw text.
        /// </summary>
        public static string GetYoyangNum(bool isEncrypt = false)
        {
            string regValue = string.Empty;
            try
            {
                regValue = GetRegValue(@"SOFTWARE\WOW6432Node\NorlaDor\LiveService\" ,"YoyangNum", isEncrypt);
                // The second path is tried only on an empty result, so a value that exists but is
                // empty also falls through to it.
                if (regValue=="") regValue = GetRegValue(@"SOFTWARE\NorlaDor\LiveService\","YoyangNum", isEncrypt);
            }
            catch
            {
                return regValue;
            }

            return regValue;
        }


        /// <summary>
        /// Opens the HKLM subkey read-only and returns an empty string when the key or value is
        /// missing or anything throws, so callers never see an exception.
        /// </summary>
        public static string GetRegValue(string path, string value, bool isEncrypt = false)
        {
            try
            {
                var localMachine = Registry.LocalMachine;

                RegistryKey pathKey = localMachine.OpenSubKey(path, false);
                if (pathKey != null)
                {
                    var regValue = pathKey.GetValue(value);

                    if (regValue != null)
                    {
                        // Multi-string values are joined with commas, each element hashed on its
                        // own when isEncrypt is set; {a, b} becomes "a,b". Arrays that are not
                        // string arrays fail the cast and end in the catch.
                        if (regValue is Array)
                        {
                            var sb = new StringBuilder();
                            foreach (var re in (string[])regValue)
                            {
                                sb.Append((isEncrypt) ? EncryptHelper.SHA256Hash(re) + "," : re + ",");
                            }
                            return sb.ToString().TrimEnd(',');
                        }

                        return (isEncrypt) ? EncryptHelper.SHA256Hash(regValue.ToString()) : regValue.ToString();
                    }
                }

                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the IPv4 address found last in the host's address list, or "?" when there is
        /// none; DNS failures are not caught here.
        /// </summary>
        public static string GetIP()
        {
            IPHostEntry host;
            var localIp = "?";

            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                // The loop never breaks, so with two IPv4 entries the second one wins.
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                    localIp = ip.ToString();
            }

            return localIp;
        }
        
        /// <summary>
        /// Each lookup sits in its own try, so one failure leaves only that field at its default
        /// instead of aborting the report.
        /// </summary>
        public static string Info()
        {
            var strOsVersion = string.Empty;

            try
            {
                strOsVersion = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "").ToString();
            }
            catch
            {

            }

            var installedFrameworkVersion = string.Empty;
            try
            {
                installedFrameworkVersion = GetVersionFromRegistry();
            }
            catch
            {

            }

            try
            {
                Globals.Instance.ProductVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            }
            catch
            {
                try
                {
                    Globals.Instance.ProductVersion = Application.ProductVersion;
                }
                catch
                {
                    
                }
            }
            
            var isLocalInDB = false;
            try
            {
                var dbIp = YsrDatabase.DBIP;
                // A plain substring test on the database IP text; a null MyIp throws and leaves
                // the flag false.
                isLocalInDB = dbIp.IndexOf(Globals.Instance.MyIp) > -1;
            }
            catch
            {
            }
            
            var dbVersion = string.Empty;
            try
            {
                dbVersion = YsrDatabase.DBVersion;
            }
            catch
            {
            }

            var yoyangNum = GetYoyangNum();

            // The framework text carries its own line breaks, so no NewLine follows placeholder 2;
            // GGG labels the unhashed registry number.
            return string.Format("OS Version :  {0},{1}Installed Framework Version : {2}ProductVersion : {3}{4}IsLocalInDB : {5}{6}pcid : {7}{8}DBVersion :{9}{10}GGG={11}"
                                 , strOsVersion
                                 , Environment.NewLine, installedFrameworkVersion.TrimEnd(',')
                                 , Globals.Instance.ProductVersion, Environment.NewLine
                                 , isLocalInDB, Environment.NewLine
                                 , Globals.Instance.PCID, Environment.NewLine 
                                 , dbVersion, Environment.NewLine
                                 , yoyangNum);
        }
        
        /// <summary>
        /// Writes one line per NDP subkey whose name starts with "v"; an exception escapes once the
        /// finally has added that line's break, and Info catches it.
        /// </summary>
        private static string GetVersionFromRegistry()
        {
            // An empty machine name opens the local registry; a missing NDP key leaves ndpKey null
            // and the loop throws.
            using (var ndpKey = Microsoft.Win32.RegistryKey
                .OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, "").OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\"))
            {
                var sb = new StringBuilder();

                foreach (var versionKeyName in ndpKey.GetSubKeyNames())
                {
                    if (versionKeyName.StartsWith("v"))
                    {
                        try
                        {
                            var versionKey = ndpKey.OpenSubKey(versionKeyName);
                            var version = (string)versionKey.GetValue("Version", "");
                            var servicePackLevel = versionKey.GetValue("SP", "").ToString();
                            var install = versionKey.GetValue("Install", "").ToString();

                            // No Install value prints name and version; Install "1" with a service
                            // pack adds an SP suffix; otherwise nothing is appended for the key
                            // itself.
                            if (install == "")
                                sb.AppendFormat("{0} {1}", versionKeyName, version);
                            else
                            {
                                if (servicePackLevel != "" && install == "1")
                                {
                                    sb.AppendFormat("{0} {1} SP{2}", versionKeyName, version, servicePackLevel);
                                }
                            }

                            if (version != "")
                                continue;

                            foreach (var subKeyName in versionKey.GetSubKeyNames())
                            {
                                var subKey = versionKey.OpenSubKey(subKeyName);
                                version = (string)subKey.GetValue("Version", "");
                                // The SP value is refreshed only when the child has a Version, so
                                // otherwise the previous one carries over.
                                if (version != "")
                                    servicePackLevel = subKey.GetValue("SP", "").ToString();
                                install = subKey.GetValue("Install", "").ToString();

                                // A child without Install is labelled with the parent key name
                                // rather than its own.
                                if (install == "")
                                    sb.AppendFormat("{0} {1}", versionKeyName, version);
                                else
                                {
                                    if (servicePackLevel != "" && install == "1")
                                    {
                                        sb.AppendFormat("{0} {1} SP{2}", subKeyName, version, servicePackLevel);
                                    }
                                    else if (install == "1")
                                    {
                                        sb.AppendFormat("{0} {1}", subKeyName, version);
                                    }

                                }

                                sb.Append(",");
                            }
                        }
                        finally
                        {
                            sb.AppendLine();
                        }
                    }
                }

                return sb.ToString();
            }
        }
    }
}
