/*
 * Builds one shared library object on first use, passing the certificate-validation flag from
 * application settings, and hands it out through Library.
 */
using VPNManagementToolLib;

namespace VPNManagementTool.Context
{
    public static class LibraryContext
    {
        private static VPNManagementToolLibrary library;
        static LibraryContext()
        {
            library = new VPNManagementToolLibrary(Properties.Settings.Default.IsCertificateValidation);
        }

        public static VPNManagementToolLibrary Library
        {
            get
            {
                return library;
            }
        }
    }
}
