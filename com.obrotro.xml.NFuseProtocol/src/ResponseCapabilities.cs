/*
 * Holds a response message listing CapabilityId entries together with the error fields the other
 * responses carry, written and read by field name. CapabilityId and RemedyHint each grow by one
 * element per setField call and keep arrival order, while ErrorId, BrowserError and MPSError are
 * overwritten. getObjectField returns these values or throws IllegalArgumentException for unknown
 * names, and the bool, int and int-array getters throw for every name.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Runtime.CompilerServices;
using com.obrotro.xml.rt;
namespace com.obrotro.xml.NFuseProtocol {
    [JavaInterfaces("1;com/obrotro/xml/rt/XmlMessage;")]
    public sealed class ResponseCapabilities : XmlMessage {
        /// <summary>
        /// Null until the first CapabilityId is set; after that it holds every value given so far,
        /// oldest first.
        /// </summary>
        public com.obrotro.xml.NFuseProtocol.CapabilityId[] CapabilityId;
        public string ErrorId;
        public string BrowserError;
        public com.obrotro.xml.NFuseProtocol.MPSError MPSError;
        public string[] RemedyHint;
        private static string[] XmlTag;
        private static int[] XmlType;
        private static int[] FieldType;

        public ResponseCapabilities() {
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

        public new bool setField(string fieldName, bool value) {
            return false;
        } //setField(String, boolean)

        /// <summary>
        /// There are no bool or int fields, so both overloads return false for every name.
        /// </summary>
        public new bool setField(string fieldName, int value) {
            return false;
        } //setField(String, int)

        public new bool setField(string fieldName, Object value) {
            if (StringImpl.equals("CapabilityId", fieldName)) {
                // Appends by copying. With three ids stored, the next call makes a length-4 array,
                // copies indexes 0 to 2 and puts the new id at index 3. The cast comes after the
                // array is created, so a wrong-typed value on the first call leaves a one-element
                // array holding null, while on later calls the old array is kept.
                int elements;
                if (null == this.CapabilityId) {
                    this.CapabilityId = new com.obrotro.xml.NFuseProtocol.CapabilityId[(elements = 1) >= 0 ? elements : throw new java.lang.NegativeArraySizeException()];
                    this.CapabilityId[0] = (com.obrotro.xml.NFuseProtocol.CapabilityId)value;
                }
                else {
                    elements = this.CapabilityId.Length;
                    com.obrotro.xml.NFuseProtocol.CapabilityId[] capabilityIds = new com.obrotro.xml.NFuseProtocol.CapabilityId[(elements + 1) >= 0 ? (elements + 1) : throw new java.lang.NegativeArraySizeException()];
                    java.lang.System.arraycopy(this.CapabilityId, 0, capabilityIds, 0, elements);
                    capabilityIds[elements] = (com.obrotro.xml.NFuseProtocol.CapabilityId)value;
                    this.CapabilityId = capabilityIds;
                }
                return true;
            } //if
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
                // Hints pass through __n214b0f1c28eed475ce67c68b.genCastToString before being
                // appended, whereas CapabilityId values are cast directly.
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
            return false;
        } //setField(String, Object)

        public new bool getBooleanField(string fieldName) {
            throw new java.lang.IllegalArgumentException();
        } //getBooleanField

        public new int getIntField(string fieldName) {
            throw new java.lang.IllegalArgumentException();
        } //getIntField

        public new int[] getIntArrayField(string fieldName) {
            throw new java.lang.IllegalArgumentException();
        } //getIntArrayField

        /// <summary>
        /// Returns the live arrays, not copies, so a caller that edits their elements edits this
        /// message.
        /// </summary>
        public new Object getObjectField(string fieldName) {
            if (StringImpl.equals("CapabilityId", fieldName)) {
                return this.CapabilityId;
            } //if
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
            throw new java.lang.IllegalArgumentException();
        } //getObjectField

        /// <summary>
        /// The shallow copy from base.MemberwiseClone shares both arrays until one side appends,
        /// because appending swaps in a new array instead of writing into the old one.
        /// </summary>
        [JavaFlags(4227077), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public new Object MemberwiseClone() {
            ObjectImpl.clone(this);
            return (ResponseCapabilities)base.MemberwiseClone();
        } //ResponseCapabilities.MemberwiseClone

        [JavaFlags(4227073)]
        public override string ToString() {
            return ObjectImpl.jloToString(this);
        } // ResponseCapabilities.ToString

    } //class ResponseCapabilities
} //namespace com.obrotro.xml.NFuseProtocol
