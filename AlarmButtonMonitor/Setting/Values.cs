/*
 * Holds the monitor's settings as mutable properties: cloud account, two serial modems, Surgard
 * forwarding, alarm behaviour, map and company details, list filters and a backup timestamp. The
 * constructor fills every property with a starting value, so a new instance never has null
 * strings. GetKeyApi is the only computed member, and it derives a key from CompanyUid and
 * SoftwareKey.
 */
using AlarmButtonMonitor.Maps;
using CYSANIX.DataAssistant.Converting;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace AlarmButtonMonitor.Setting
{
    public class Values
    {
        #region Cloud
        public string CloudServer { get; set; }
        public int CloudServerPort { get; set; }
        public int CompanyUid { get; set; }
        public string SoftwareKey { get; set; }
        /// <summary>
        /// Maximo di dispositivi utilizzabili per Azienda
        /// </summary>
        public int DeviceLimit { get; set; }
        /// <summary>
        /// Returns the hash of the decimal CompanyUid followed by SoftwareKey. For example,
        /// CompanyUid 42 and SoftwareKey "abc" hash the string "42abc".
        /// </summary>
        public string GetKeyApi() {
            // A CompanyUid of zero or below, including the default -1, skips hashing and returns
            // String.Empty.
            if (CompanyUid > 0)
            {
                int iCompanyUid = CompanyUid;
                int nCount = 5;
                // Runs at most five passes. Each failed pass reloads CompanyUid from the property
                // before checking again.
                while (true) {
                    // A blank or whitespace SoftwareKey fails every pass, because the loop never
                    // reloads it. After the fifth pass the method falls through to String.Empty.
                    if (iCompanyUid > 0 && !string.IsNullOrWhiteSpace(SoftwareKey))
                    {
                        return (iCompanyUid.ToString() + SoftwareKey).StringHash();
                    }
                    else
                    {
                        iCompanyUid = CompanyUid;
                        // The pre-decrement stops the loop when nCount reaches zero, which is
                        // after five failed checks.
                        if (--nCount == 0) break;
                    }
                }
            }
            return String.Empty;
        }
        #endregion
        public bool ModemEnable { get; set; }
        public string ComPort { get; set; }
        public int ComSpeed { get; set; }

        public bool Modem2Enable { get; set; }
        public string ComPort2 { get; set; }
        public int ComSpeed2 { get; set; }

        public bool LongPoll { get; set; }
        public bool SendSurgard { get; set; }
        public bool SendRecoveryEvent { get; set; }
        public string ServerHost { get; set; }
        public string SurgardCodePoint { get; set; }
        public string SurgardCodeAlarm { get; set; }
        public string SurgardCodeRecovery { get; set; }
        public int ServerPort { get; set; }

        public bool SoundAlarm { get; set; }
        public bool AlarmPush { get; set; }

        public bool LocationLog { get; set; }

        public string MapProvider { get; set; }
        public string CompanyName { get; set; }
        public string CompanyPhone { get; set; }
        public string CompanyPhoneAlarm { get; set; }

        public bool FilterActive { get; set; }
        public bool FilterNotActive { get; set; }

        public DateTime BackupTimeStamp { get; set; }
        public Values()
        {
            this.CloudServer = string.Empty;
            this.CloudServerPort = 2020;
            // -1 means no company is set, and GetKeyApi treats it as no key.
            this.CompanyUid = -1;
            this.SoftwareKey = string.Empty;
            this.DeviceLimit = 3;

            this.ModemEnable = false;
            this.ComPort = string.Empty;
            this.ComSpeed = 9600;
            this.Modem2Enable = false;
            this.ComPort2 = string.Empty;
            this.ComSpeed2 = 9600;

            this.LongPoll = true;
            this.SendSurgard = false;
            this.SendRecoveryEvent = false;
            this.ServerHost = string.Empty;
            this.SurgardCodePoint = string.Empty;
            // The Surgard alarm and recovery codes start from shared constants, not from empty
            // strings.
            this.SurgardCodeAlarm = Description.SURGARD_ALARM_DEFAULT;
            this.SurgardCodeRecovery = Description.SURGARD_RECOVERY_DEFAULT;
            this.ServerPort = 1060;

            this.SoundAlarm = true;
            this.AlarmPush = false;

            this.LocationLog = false;

            this.MapProvider = string.Empty;
            this.CompanyName= string.Empty;
            this.CompanyPhone = string.Empty;
            this.CompanyPhoneAlarm = string.Empty;

            this.FilterActive = true;
            this.FilterNotActive = false;

            // DateTime.MinValue is the marker that no backup time has been recorded.
            this.BackupTimeStamp = DateTime.MinValue;

        }
    }
}
