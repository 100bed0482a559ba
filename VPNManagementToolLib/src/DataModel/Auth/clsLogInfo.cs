using System.Xml.Serialization;
using System.Collections.Generic;

namespace VPNManagementToolLib.DataModel.Auth
{
    #region Log Information.

    /// <summary>
    /// Log Information.
    /// </summary>
    public class clsLogInfo
    {
        /// <summary>
        /// Enumerated type (log division)
        /// </summary>
        public enum LogDiv
        {
            /// <summary>
            /// Domain administrator log
            /// </summary>
            ADM = 1,

            /// <summary>
            /// Maintenance worker log
            /// </summary>
            MNT = 2,

            /// <summary>
            /// VPN user log
            /// </summary>
            VPN = 3
        }
        /// <summary>
        /// Enumerated type (log operation)
        /// </summary>
        public enum LogOpe
        {
            /// <summary>
            /// User registered log
            /// </summary>
            UREG = 1,

            /// <summary>
            /// User delete log
            /// </summary>
            UDEL = 2,

            /// <summary>
            /// Domain administrator registered log
            /// </summary>
            AREG = 11,

            /// <summary>
            /// Domain administrator delete log
            /// </summary>
            ADEL = 12,

            /// <summary>
            /// VPN terminal registered log
            /// </summary>
            TREG = 21,

            /// <summary>
            /// VPN terminal delete log
            /// </summary>
            TDEL = 22,

            /// <summary>
            /// Maintenance worker log
            /// </summary>
            LREG = 31,

            /// <summary>
            /// Maintenance worker new log
            /// </summary>
            PNEW = 41,

            /// <summary>
            /// Group log
            /// </summary>
            GREG = 42,

            /// <summary>
            /// Group delete log
            /// </summary>
            GDEL = 43,

            /// <summary>
            /// Maintenance worker registered log
            /// </summary>
            PREG = 44,

            /// <summary>
            /// Domain change log
            /// </summary>
            TCHG = 51,

            /// <summary>
            /// VPN connect log
            /// </summary>
            UVNS = 61,

            /// <summary>
            /// VPN disconnect log
            /// </summary>
            UVNE = 62,

            /// <summary>
            /// VPN connect log
            /// </summary>
            TVNS = 63,

            /// <summary>
            /// VPN disconnect log
            /// </summary>
            TVNE = 64
        }

        /// <summary>
        /// From the log output date
        /// </summary>
        public string BeginDate { get; set; }

        /// <summary>
        /// Until the log output date
        /// </summary>
        public string EndDate { get; set; }

        /// <summary>
        /// Log classification list
        /// </summary>
        public List<LogOpe> LogOpeList { get; set; }
    }
    #endregion Log Information.

    /// <summary>
    /// Log List class.
    /// </summary>
    public class clsLogList
    {
        /// <summary>
        /// Constructor.
        /// Log List class.
        /// </summary>
        public clsLogList()
        {
            // Created here so a result with no entries is an empty list rather than null.
            // XmlElement("Log") writes each item as a repeated Log element directly under the
            // root, with no wrapping element.
            Log = new List<clsLog>();
        }
        
        /// <summary>
        /// List of Log class.
        /// </summary>
        [XmlElement("Log")]
        public List<clsLog> Log { get; set; }

        /// <summary>
        /// Log class.
        /// </summary>
        public class clsLog
        {
            /// <summary>
            /// Constructor.
            /// Log class.
            /// </summary>
            public clsLog()
            {
                // The same pattern applies one level down. Each string becomes a repeated L
                // element inside its Log, and items keep the order of those elements.
                L = new List<string>();
            }
            
            /// <summary>
            /// List of Log information.
            /// </summary>
            [XmlElement("L")]
            public List<string> L { get; set; }
        }
    }
}
