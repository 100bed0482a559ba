/*
 * An exception type whose constructors hand a message, an inner exception, or both straight to
 * System.Exception, adding no extra state.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class RegistSubDomainException : System.Exception
    {
        public RegistSubDomainException(string message) : base(message)
        {
        }

        public RegistSubDomainException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public RegistSubDomainException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
