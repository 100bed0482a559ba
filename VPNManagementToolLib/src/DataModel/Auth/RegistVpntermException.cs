/*
 * Forwards a message and optional inner exception to System.Exception; the inner-only form keeps
 * the original failure reachable through InnerException.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class RegistVpntermException : System.Exception
    {
        public RegistVpntermException(string message) : base(message)
        {
        }

        public RegistVpntermException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public RegistVpntermException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
