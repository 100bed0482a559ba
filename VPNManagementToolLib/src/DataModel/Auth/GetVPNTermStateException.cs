/*
 * An exception subtype with no fields, which callers can catch apart from other exceptions by its
 * type; it forwards message and cause unchanged.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class GetVPNTermStateException : System.Exception
    {
        public GetVPNTermStateException(string message) : base(message)
        {
        }

        public GetVPNTermStateException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public GetVPNTermStateException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
