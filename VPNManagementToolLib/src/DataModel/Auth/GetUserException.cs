/*
 * An exception whose three constructors forward a message, an inner exception, or both to
 * System.Exception.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class GetUserException : System.Exception
    {
        public GetUserException(string message) : base(message)
        {
        }

        public GetUserException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public GetUserException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
