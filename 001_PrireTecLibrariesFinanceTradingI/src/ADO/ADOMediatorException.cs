/*
 * An exception type deriving from ApplicationException that carries only a text message.
 */
using System;
using System.Data.SqlClient;

namespace PrireTec.Libraries.Finance.Trading.Indicators.ADO
{
    public class ADOMediatorException : System.ApplicationException
    {
        /// <summary>
        /// The message goes unchanged to the base constructor; no inner exception is kept.
        /// </summary>
        public ADOMediatorException(string msg) : base(msg)
        {
            
        }
    }
}
