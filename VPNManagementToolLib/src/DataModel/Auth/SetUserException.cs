/*
 * An exception carrying only what System.Exception holds: a message and an optional inner
 * exception passed through its three constructors.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class SetUserException : System.Exception
    {
        public SetUserException(string message) : base(message)
        {
        }

        public SetUserException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public SetUserException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
