/*
 * Holds a response message with error fields, retry hints, several address objects and descriptive
 * strings, all written and read by field name. The int overloads handle only RetryDelayHint, and
 * the Object overloads handle every other field. RemedyHint grows by one element per call, while
 * every other field is overwritten. Reading uses getIntField for RetryDelayHint and getObjectField
 * for the rest; each throws IllegalArgumentException for names it does not serve, so a caller must
 * pick the accessor by the field's kind. The tables returned by getXmlTag, getXmlType and
 * getFieldType are static and shared by every instance.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Runtime.CompilerServices;
using com.obrotro.xml.rt;
namespace com.obrotro.xml.NFuseProtocol {
    [JavaInterfaces("1;com/obrotro/xml/rt/XmlMessage;")]
    public sealed class ResponseAddress : XmlMessage {
        public string ErrorId;
        public string BrowserError;
        public com.obrotro.xml.NFuseProtocol.MPSError MPSError;
        public string[] RemedyHint;
        /// <summary>
        /// Defaults to 0 until set, so this field alone cannot show whether the hint was absent or
        /// was sent as 0.
        /// </summary>
        public int RetryDelayHint;
        public string RetryReason;
        public string RetryKey;
        public com.obrotro.xml.NFuseProtocol.ServerAddress ServerAddress;
        public string ServerType;
        public string ConnectionType;
        public string ClientType;
        public string TicketTag;
        public string DisconnectedSession;
        public com.obrotro.xml.NFuseProtocol.SSLRelayAddress SSLRelayAddress;
        public string FarmLoadHint;
        public com.obrotro.xml.NFuseProtocol.CGPAddress CGPAddress;
        private static string[] XmlTag;
        private static int[] XmlType;
        private static int[] FieldType;

        public ResponseAddress() {
        }

        public new string[] getXmlTag() {
            return XmlTag;
        } //getXmlTag

        public new int[] getXmlType() {
            return XmlType;
        } //getXmlType

        public new int[] getFieldType() {
            return FieldType;
        } //getFieldType

        /// <summary>
        /// There are no boolean fields, so every name returns false.
        /// </summary>
        public new bool setField(string fieldName, bool value) {
            return false;
        } //setField(String, boolean)

        /// <summary>
        /// RetryDelayHint is the only int field and can be set only through this overload. Passing
        /// that name to the Object overload returns false instead.
        /// </summary>
        public new bool setField(string fieldName, int value) {
            if (StringImpl.equals("RetryDelayHint", fieldName)) {
                this.RetryDelayHint = value;
                return true;
            } //if
            return false;
        } //setField(String, int)

        /// <summary>
        /// Compares the name against fifteen literal names. Order does not matter because the names
        /// are distinct; the first match stores the value and returns true.
        /// </summary>
        public new bool setField(string fieldName, Object value) {
            if (StringImpl.equals("ErrorId", fieldName)) {
                this.ErrorId = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                return true;
            } //if
            if (StringImpl.equals("BrowserError", fieldName)) {
                this.BrowserError = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                return true;
            } //if
            if (StringImpl.equals("MPSError", fieldName)) {
                this.MPSError = (com.obrotro.xml.NFuseProtocol.MPSError)value;
                return true;
            } //if
            if (StringImpl.equals("RemedyHint", fieldName)) {
                // Appends one hint per call. A null array becomes a one-element array holding the
                // value, and an array of length n is copied into a new array of length n + 1 with
                // the value at index n, so hints keep arrival order.
                int elements;
                if (null == this.RemedyHint) {
                    this.RemedyHint = new string[(elements = 1) >= 0 ? elements : throw new java.lang.NegativeArraySizeException()];
                    this.RemedyHint[0] = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                }
                else {
                    elements = this.RemedyHint.Length;
                    string[] strs = new string[(elements + 1) >= 0 ? (elements + 1) : throw new java.lang.NegativeArraySizeException()];
                    java.lang.System.arraycopy(this.RemedyHint, 0, strs, 0, elements);
                    strs[elements] = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                    this.RemedyHint = strs;
                }
                return true;
            } //if
            if (StringImpl.equals("RetryReason", fieldName)) {
                this.RetryReason = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                return true;
            } //if
            if (StringImpl.equals("RetryKey", fieldName)) {
                this.RetryKey = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                return true;
            } //if
            // Address objects use direct casts, so a non-null value of another type throws
            // InvalidCastException and leaves the field unchanged.
            if (StringImpl.equals("ServerAddress", fieldName)) {
                this.ServerAddress = (com.obrotro.xml.NFuseProtocol.ServerAddress)value;
                return true;
            } //if
            if (StringImpl.equals("ServerType", fieldName)) {
                this.ServerType = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                return true;
            } //if
            if (StringImpl.equals("ConnectionType", fieldName)) {
                this.ConnectionType = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                return true;
            } //if
            if (StringImpl.equals("ClientType", fieldName)) {
                this.ClientType = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                return true;
            } //if
            if (StringImpl.equals("TicketTag", fieldName)) {
                this.TicketTag = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                return true;
            } //if
            if (StringImpl.equals("DisconnectedSession", fieldName)) {
                this.DisconnectedSession = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                return true;
            } //if
            if (StringImpl.equals("SSLRelayAddress", fieldName)) {
                this.SSLRelayAddress = (com.obrotro.xml.NFuseProtocol.SSLRelayAddress)value;
                return true;
            } //if
            if (StringImpl.equals("FarmLoadHint", fieldName)) {
                this.FarmLoadHint = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                return true;
            } //if
            if (StringImpl.equals("CGPAddress", fieldName)) {
                this.CGPAddress = (com.obrotro.xml.NFuseProtocol.CGPAddress)value;
                return true;
            } //if
            return false;
        } //setField(String, Object)

        public new bool getBooleanField(string fieldName) {
            throw new java.lang.IllegalArgumentException();
        } //getBooleanField

        /// <summary>
        /// Serves only RetryDelayHint; every other name, including the Object fields, throws
        /// IllegalArgumentException.
        /// </summary>
        public new int getIntField(string fieldName) {
            if (StringImpl.equals("RetryDelayHint", fieldName)) {
                return this.RetryDelayHint;
            } //if
            throw new java.lang.IllegalArgumentException();
        } //getIntField

        /// <summary>
        /// There are no int-array fields here, so every call throws.
        /// </summary>
        public new int[] getIntArrayField(string fieldName) {
            throw new java.lang.IllegalArgumentException();
        } //getIntArrayField

        /// <summary>
        /// Matches the Object overload of setField name for name, returning current values and the
        /// live RemedyHint array. RetryDelayHint is not handled here and throws, because it must be
        /// read through getIntField.
        /// </summary>
        public new Object getObjectField(string fieldName) {
            if (StringImpl.equals("ErrorId", fieldName)) {
                return this.ErrorId;
            } //if
            if (StringImpl.equals("BrowserError", fieldName)) {
                return this.BrowserError;
            } //if
            if (StringImpl.equals("MPSError", fieldName)) {
                return this.MPSError;
            } //if
            if (StringImpl.equals("RemedyHint", fieldName)) {
                return this.RemedyHint;
            } //if
            if (StringImpl.equals("RetryReason", fieldName)) {
                return this.RetryReason;
            } //if
            if (StringImpl.equals("RetryKey", fieldName)) {
                return this.RetryKey;
            } //if
            if (StringImpl.equals("ServerAddress", fieldName)) {
                return this.ServerAddress;
            } //if
            if (StringImpl.equals("ServerType", fieldName)) {
                return this.ServerType;
            } //if
            if (StringImpl.equals("ConnectionType", fieldName)) {
                return this.ConnectionType;
            } //if
            if (StringImpl.equals("ClientType", fieldName)) {
                return this.ClientType;
            } //if
            if (StringImpl.equals("TicketTag", fieldName)) {
                return this.TicketTag;
            } //if
            if (StringImpl.equals("DisconnectedSession", fieldName)) {
                return this.DisconnectedSession;
            } //if
            if (StringImpl.equals("SSLRelayAddress", fieldName)) {
                return this.SSLRelayAddress;
            } //if
            if (StringImpl.equals("FarmLoadHint", fieldName)) {
                return this.FarmLoadHint;
            } //if
            if (StringImpl.equals("CGPAddress", fieldName)) {
                return this.CGPAddress;
            } //if
            throw new java.lang.IllegalArgumentException();
        } //getObjectField

        /// <summary>
        /// Makes a shallow copy through base.MemberwiseClone. The address objects are shared with
        /// the original, RetryDelayHint is copied by value, and RemedyHint is shared only until
        /// either side appends.
        /// </summary>
        [JavaFlags(4227077), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public new Object MemberwiseClone() {
            ObjectImpl.clone(this);
            return (ResponseAddress)base.MemberwiseClone();
        } //ResponseAddress.MemberwiseClone

        [JavaFlags(4227073)]
        public override string ToString() {
            return ObjectImpl.jloToString(this);
        } // ResponseAddress.ToString

    } //class ResponseAddress
} //namespace com.obrotro.xml.NFuseProtocol
