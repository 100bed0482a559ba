/*
 * An exception with message, message-plus-cause and cause-only constructors, each forwarding to
 * System.Exception with no added fields.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class SetDomainException : System.Exception
    {
        public SetDomainException(string message) : base(message)
        {
        }

        public SetDomainException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public SetDomainException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
