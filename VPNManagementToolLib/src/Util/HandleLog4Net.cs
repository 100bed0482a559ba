using System;
using log4net;

namespace VPNManagementToolLib.Util
{
    /// <summary>
    /// HandleLog4Net class.
    /// </summary>
    public class HandleLog4NetInterface
    {
        /// <summary>
        /// Declare Class clsClientLogInfo member 「ILog m_ClientLog」, and it have to be able to reference it from the property
        /// Management log sake(management log) = ILog: has the role of a logger specified by the namespace "log4net"
        /// </summary>
        private ILog m_ClientLog;

        /// <summary>
        /// Constructor.
        /// Class  = new HandleLog4NetInterface();
        /// When you create the method that get the instance of, to be executed
        /// </summary>
        public HandleLog4NetInterface()
        {

        }

        /// <summary>
        /// Log object for logging(log4NET)
        /// </summary>
        /// <returns>Log object</returns>
        public ILog Log4NetObject
        {
            get { return this.m_ClientLog; }
            set
            {
                // Only the first non-null logger is kept. Later assignments, including null, are
                // ignored, so the logger cannot be swapped once it is set.
                if (this.m_ClientLog == null)
                    this.m_ClientLog = value;
            }
        }
    }

    /// <summary>
    /// All write methods share one static holder. Until SetLogger or SetObject supplies a logger,
    /// every write calls a method on null, the exception is caught, and the message is dropped
    /// without notice.
    /// </summary>
    public static class HandleLog4Net
    {
        /// <summary>
        /// Class member variable
        /// Declare the class (LogInfo = instances of ClientLogInfo)
        /// Management log information
        /// </summary>
        private static HandleLog4NetInterface m_LogInfo = new HandleLog4NetInterface();

        /// <summary>
        /// Method to acquire a log object.
        /// </summary>
        /// <param name="type">Type of output log</param>
        public static void SetLogger(Type type)
        {
            // The holder keeps only the first logger, so the type passed on the first call names
            // the logger for the whole process. Types passed later have no effect.
            SetObject(log4net.LogManager.GetLogger(type));
        }

        /// <summary>
        /// Method to set the log object.
        /// </summary>
        /// <param name="logObject">Log object</param>
        public static void SetObject(ILog logObject)
        {
            // Passing null here leaves the holder unset, so a later call can still supply the
            // logger.
            m_LogInfo.Log4NetObject = logObject;
        }

        /// <summary>
        /// Output method DEBUG log
        /// </summary>
        /// <param name="sMessage">Message to write to the log</param>
        public static void WriteDebug(string sMessage)
        {
            // Any exception from log4net or from a missing logger is caught here. Logging never
            // throws into the caller, and a failed write is lost.
            try
            {
                m_LogInfo.Log4NetObject.Debug(sMessage);
            }
            catch (Exception)
            {
                try //Log4Net error
                {
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Output method DEBUG log
        /// </summary>
        /// <param name="sMessage">Message to write to the log</param>
        /// <param name="exp">Exception information</param>
        public static void WriteDebug(string sMessage, Exception exp)
        {
            // Failures are swallowed as in the message-only overload. The exception object goes to
            // log4net with the message rather than being formatted here.
            try
            {
                m_LogInfo.Log4NetObject.Debug(sMessage, exp);
            }
            catch (Exception)
            {
                try
                {
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Output method ERROR log
        /// </summary>
        /// <param name="sMessage">Message to write to the log</param>
        public static void WriteError(string sMessage)
        {

            try
            {
                m_LogInfo.Log4NetObject.Error(sMessage);
            }
            catch (Exception)
            {
                try
                {
                }
                catch
                {
                }
            }
        }

        /// <summary>
        ///  Output method ERROR log
        /// </summary>
        /// <param name="sMessage">Message to write to the log</param>
        /// <param name="exp">Exception information</param>
        public static void WriteError(string sMessage, Exception exp)
        {
            try
            {
                m_LogInfo.Log4NetObject.Error(sMessage, exp);
            }
            catch (Exception)
            {
                try
                {
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Output method FATAL log
        /// </summary>
        /// <param name="sMessage">Message to write to the log</param>
        public static void WriteFatal(string sMessage)
        {
            try
            {
                m_LogInfo.Log4NetObject.Fatal(sMessage);
            }
            catch (Exception)
            {
                try
                {
                }
                catch
                {
                }
            }
        }

        /// <summary>
        ///  Output method FATAL log
        /// </summary>
        /// <param name="sMessage">Message to write to the log</param>
        /// <param name="exp">Exception information</param>
        public static void WriteFatal(string sMessage, Exception exp)
        {
            try
            {
                m_LogInfo.Log4NetObject.Fatal(sMessage, exp);
            }
            catch (Exception)
            {
                try
                {
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Output method INFO log
        /// </summary>
        /// <param name="sMessage">Message to write to the log</param>
        public static void WriteInfo(string sMessage)
        {
            try
            {
                // Whether an entry at this level is written depends on the log4net configuration
                // of the logger. This method does not check IsInfoEnabled first.
                m_LogInfo.Log4NetObject.Info(sMessage);
            }
            catch (Exception)
            {
                try
                {
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Output method INFO log
        /// </summary>
        /// <param name="sMessage">Message to write to the log</param>
        /// <param name="exp">Exception information</param>
        public static void WriteInfo(string sMessage, Exception exp)
        {
            try
            {
                m_LogInfo.Log4NetObject.Info(sMessage, exp);
            }
            catch (Exception)
            {
                try
                {
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Output method WARN log
        /// </summary>
        /// <param name="sMessage">Message to write to the log</param>
        public static void WriteWarn(string sMessage)
        {

            try
            {
                m_LogInfo.Log4NetObject.Warn(sMessage);
            }
            catch (Exception)
            {
                try
                {
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Output method WARN log
        /// </summary>
        /// <param name="sMessage">Message to write to the log</param>
        /// <param name="exp">Exception information</param>
        public static void WriteWarn(string sMessage, Exception exp)
        {
            try
            {
                m_LogInfo.Log4NetObject.Warn(sMessage, exp);
            }
            catch (Exception)
            {
                try
                {
                }
                catch
                {
                }
            }
        }
    }
}
