/*
 * An exception with three forwarding constructors; when built from an inner exception alone, its
 * Message is the base default rather than the inner exception's message.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class RegistUserException : System.Exception
    {
        public RegistUserException(string message) : base(message)
        {
        }

        public RegistUserException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public RegistUserException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
