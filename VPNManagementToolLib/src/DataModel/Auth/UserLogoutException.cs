using System;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// Generated exception when the user tries to login after 
    /// being logged out
    /// </summary>
    public class UserLogoutException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="message">exception message</param>
        public UserLogoutException(string message) : base(message)
        { }

        /// <summary>
        /// Secondary constructor to wrap another exception
        /// </summary>
        /// <param name="message">exception message</param>
        /// <param name="innerException">inner exception object</param>
        public UserLogoutException(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Tertiary constructor to encapsulate an exception
        /// </summary>
        /// <param name="innerException">inner exception class</param>
        public UserLogoutException(Exception innerException)
            : base(null, innerException)
        { }
    }
}
