/*
 * An exception type with no state of its own; its three constructors only pass message and inner
 * exception through to System.Exception.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class SetAccessCfgException : System.Exception
    {
        public SetAccessCfgException(string message) : base(message)
        {
        }

        public SetAccessCfgException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public SetAccessCfgException(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
