/*
 * An exception subtype whose constructors forward to System.Exception; the inner-only one passes
 * null as the message, leaving the base default text in Message.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class SetSubDomainException : System.Exception
    {
        public SetSubDomainException(string message) : base(message)
        {
        }

        public SetSubDomainException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public SetSubDomainException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
