/*
 * An exception with three forwarding constructors; the one taking only an inner exception keeps
 * that cause in InnerException while Message shows the base default.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class UserLoginException : System.Exception
    {
        public UserLoginException(string message) : base(message)
        {
        }

        public UserLoginException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public UserLoginException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
