/*
 * An exception carrying a message, an inner cause, or both; each constructor forwards to
 * System.Exception without adding state or behaviour of its own.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class AllocGroupException : System.Exception
    {
        public AllocGroupException(string message) : base(message)
        {
        }

        public AllocGroupException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public AllocGroupException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
