namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// System parameter information class.
    /// </summary>
    public class clsSystemParamsInfo
    {
        /// <summary>
        /// Path of parameter
        /// </summary>
        public string ParamPath { get; set; }

        /// <summary>
        /// Key
        /// </summary>
        public string ParamKey { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        public string ParamValue { get; set; }

        /// <summary>
        /// Constructor.
        /// System parameter information class.
        /// </summary>
        public clsSystemParamsInfo()
        {

        }
    }
}
