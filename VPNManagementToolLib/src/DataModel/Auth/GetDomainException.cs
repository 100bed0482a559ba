/*
 * An exception with message and inner-cause constructors plus a ResponseCode string; no
 * constructor sets ResponseCode, so it stays null until a caller assigns it.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class GetDomainException : System.Exception
    {
        public GetDomainException(string message) : base(message)
        {
        }

        public GetDomainException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public GetDomainException(System.Exception innerException) : base(null, innerException)
        {
        }

        public string ResponseCode { get; set; }
    }
}
