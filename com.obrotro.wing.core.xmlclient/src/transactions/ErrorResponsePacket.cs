/*
 * Turns an error id returned by the XML service into a thrown client exception. handleError looks
 * the id up in a static map whose values pair an exception class with an exception id. It then
 * builds a WireException or a TransactionStatusException, records the request class on it and
 * throws it. An id missing from the map becomes WireException "CharlotteErrorOther", carrying the
 * original id. The two add methods fill the map keyed by the XML id, so adding an id again
 * replaces its earlier entry.
 */
using System;
using java.lang;
using java.util;
using com.obrotro.wi.util;
using com.obrotro.wing.core.xmlclient.io;
using com.obrotro.wing.core.xmlclient.util;
using com.obrotro.wing.core.xmlclient.types;
using com.obrotro.wing.core.xmlclient.transactions.machinecontrol;
namespace com.obrotro.wing.core.xmlclient.transactions
{
    public class ErrorResponsePacket
    {
        /// <summary>
        /// Map value saying which exception type to build and which exception id to give it.
        /// </summary>
        private class ExceptionInfo
        {
            public ExceptionInfo(Class exceptionClass, string exceptionId)
            {
                this.exceptionClass = exceptionClass;
                this.exceptionId = exceptionId;
            }
            
            public virtual Class getExceptionClass()
            {
                return this.exceptionClass;
            }
            
            public virtual string getExceptionId()
            {
                return this.exceptionId;
            }
            
            private Class exceptionClass;
            
            private string exceptionId;
        }
        
        /// <summary>
        /// Keys are XML error id strings and values are ExceptionInfo entries, filled through
        /// addWireExceptionMapping and addTSExceptionMapping.
        /// </summary>
        private static readonly HashMap errorConversionMap;
        
        /// <summary>
        /// Never returns normally: each path ends in a throw, with the request class copied onto
        /// the exception first.
        /// </summary>
        public static void  handleError(XmlServiceErrorInfo errorInfo)
        {
            if (Trace.enabled("Network"))
            {
                Trace.trace(Class.FromType(typeof(ErrorResponsePacket)), "errorId = " + errorInfo.getErrorId(), ", requestClass = " + errorInfo.getRequestClass());
            }
            XmlClientException ex = findMatchingException(errorInfo);
            ex.setRequestClass(errorInfo.getRequestClass());
            // The exception is cast to its concrete type before it is thrown, so callers can catch
            // WireException and TransactionStatusException apart.
            if (ex is WireException)
            {
                throw (WireException) ex;
            }
            throw (TransactionStatusException) ex;
        }
        
        private static XmlClientException findMatchingException(XmlServiceErrorInfo errorInfo)
        {
            XmlClientException errorException = null;
            ExceptionInfo exInfo = (ExceptionInfo) errorConversionMap.get(errorInfo.getErrorId());
            if (exInfo != null)
            {
                // Only an exact WireException class gives a WireException; every other mapped
                // class gives a TransactionStatusException.
                if (exInfo.getExceptionClass().Equals(Class.FromType(typeof(WireException))))
                {
                    // A WireException gets just the raw XML id as detail, while a
                    // TransactionStatusException below receives the whole errorInfo.
                    errorException = new WireException(exInfo.getExceptionId(), errorInfo.getErrorId());
                }
                else
                {
                    errorException = new TransactionStatusException(exInfo.getExceptionId(), errorInfo);
                }
            }
            else
            {
                errorException = new WireException("CharlotteErrorOther", errorInfo.getErrorId());
            }
            return errorException;
        }
        
        private static void  addWireExceptionMapping(string xmlErrorId, string exceptionErrorId)
        {
            errorConversionMap.put(xmlErrorId, new ExceptionInfo(Class.FromType(typeof(WireException)), exceptionErrorId));
        }
        
        private static void  addTSExceptionMapping(string xmlErrorId, string exceptionErrorId)
        {
            errorConversionMap.put(xmlErrorId, new ExceptionInfo(Class.FromType(typeof(TransactionStatusException)), exceptionErrorId));
        }
        public ErrorResponsePacket()
        {
        }
    }
}
