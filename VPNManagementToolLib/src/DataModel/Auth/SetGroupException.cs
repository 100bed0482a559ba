/*
 * Forwards message and inner exception to System.Exception; its type alone distinguishes it from
 * other exceptions in catch clauses.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class SetGroupException : System.Exception
    {
        public SetGroupException(string message) : base(message)
        {
        }

        public SetGroupException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public SetGroupException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
