/*
 * An exception type with no members beyond its constructors, which pass a message, an inner cause,
 * or both to System.Exception.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class SetPasswordException : System.Exception
    {
        public SetPasswordException(string message) : base(message)
        {
        }

        public SetPasswordException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public SetPasswordException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
