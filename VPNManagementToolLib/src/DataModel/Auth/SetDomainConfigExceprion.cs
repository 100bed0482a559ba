/*
 * An exception subtype that adds no members; building it from an inner exception alone sets a null
 * message, so Message falls back to the base default.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    public class SetDomainConfigExceprion : System.Exception
    {
        public SetDomainConfigExceprion(string message) : base(message)
        {
        }

        public SetDomainConfigExceprion(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public SetDomainConfigExceprion(System.Exception innerException) : base(null, innerException)
        {
        }
    }
}
