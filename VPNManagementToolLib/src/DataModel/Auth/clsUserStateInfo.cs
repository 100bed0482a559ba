namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// User state infomation class.
    /// </summary>
    public class clsUserStateInfo
    {
        /// <summary>
        /// Config state
        /// </summary>
        public enum enumAccessCfgState
        {
            /// <summary>
            /// Complete
            /// </summary>
            Complete = 0,

            /// <summary>
            /// Regist
            /// </summary>
            Regist = 1,

            /// <summary>
            /// Remove
            /// </summary>
            Remove = 2,

            /// <summary>
            /// Error
            /// </summary>
            Error = 99
        }

        /// <summary>
        /// User ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// VPN state
        /// </summary>
        public string VpnState { get; set; }

        /// <summary>
        /// Constructor.
        /// User state infomation class.
        /// </summary>
        public clsUserStateInfo()
        {
        }

        /// <summary>
        /// Constructor.
        /// User state infomation class.
        /// </summary>
        /// <param name="userStateInfo">User state infomation class.</param>
        public clsUserStateInfo(clsUserStateInfo userStateInfo)
        {
            // A null source leaves UserId and VpnState null. VpnState is a plain string copied as
            // is, and nothing here converts it to or from enumAccessCfgState.
            if (userStateInfo != null)
            {
                UserId = userStateInfo.UserId;
                VpnState = userStateInfo.VpnState;
            }
        }
    }
}
