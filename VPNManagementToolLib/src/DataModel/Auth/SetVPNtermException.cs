/*
 * An exception type that wraps a message, an underlying exception, or both, forwarding each
 * unchanged to System.Exception and adding no state.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class SetVPNtermException : System.Exception
    {
        public SetVPNtermException(string message) : base(message)
        {
        }

        public SetVPNtermException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public SetVPNtermException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
