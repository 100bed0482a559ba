/*
 * An exception adding nothing to System.Exception; the constructor taking only an inner exception
 * leaves the message null, so the base default message applies.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class GetVPNTermException : System.Exception
    {
        public GetVPNTermException(string message) : base(message)
        {
        }

        public GetVPNTermException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public GetVPNTermException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
