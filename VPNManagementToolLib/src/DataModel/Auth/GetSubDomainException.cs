/*
 * An exception that only forwards its message and inner exception to System.Exception.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class GetSubDomainException : System.Exception
    {
        public GetSubDomainException(string message) : base(message)
        {
        }

        public GetSubDomainException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Passing null as the message makes System.Exception supply its default text naming this
        /// type.
        /// </summary>
        public GetSubDomainException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
