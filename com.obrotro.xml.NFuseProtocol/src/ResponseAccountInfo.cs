/*
 * Holds a response message made of error details plus two repeating fields, filled and read by
 * field name. Each setField call overwrites the single fields ErrorId, MPSError and BrowserError.
 * RemedyHint and AccountInfo instead grow by one element per call, so values delivered one at a
 * time end up in arrival order. getObjectField returns the current value, handing back the arrays
 * themselves, and throws IllegalArgumentException for any unknown name.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Runtime.CompilerServices;
using com.obrotro.xml.rt;
namespace com.obrotro.xml.NFuseProtocol {
    [JavaInterfaces("1;com/obrotro/xml/rt/XmlMessage;")]
    public sealed class ResponseAccountInfo : XmlMessage {
        public string ErrorId;
        public com.obrotro.xml.NFuseProtocol.MPSError MPSError;
        public string BrowserError;
        /// <summary>
        /// Stays null until the first RemedyHint is set; after that it holds at least one element.
        /// </summary>
        public string[] RemedyHint;
        public com.obrotro.xml.NFuseProtocol.AccountInfo[] AccountInfo;
        private static string[] XmlTag;
        private static int[] XmlType;
        private static int[] FieldType;

        public ResponseAccountInfo() {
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

        public new bool setField(string fieldName, int value) {
            return false;
        } //setField(String, int)

        /// <summary>
        /// Each name is compared against literal strings. An unmatched name returns false and
        /// leaves the message unchanged.
        /// </summary>
        public new bool setField(string fieldName, Object value) {
            if (StringImpl.equals("ErrorId", fieldName)) {
                this.ErrorId = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                return true;
            } //if
            if (StringImpl.equals("MPSError", fieldName)) {
                this.MPSError = (com.obrotro.xml.NFuseProtocol.MPSError)value;
                return true;
            } //if
            if (StringImpl.equals("BrowserError", fieldName)) {
                this.BrowserError = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                return true;
            } //if
            if (StringImpl.equals("RemedyHint", fieldName)) {
                // Appending replaces the array instead of resizing it. With two hints stored, a
                // third call allocates a length-3 array, copies indexes 0 and 1, puts the new hint
                // at index 2 and swaps the reference. The negative-size guard can fire only when
                // Length is int.MaxValue and adding one overflows. Each append copies the whole
                // array, so n appends copy about n²/2 elements in total.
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
            if (StringImpl.equals("AccountInfo", fieldName)) {
                // Uses the same append as RemedyHint. On a later call, a wrong-typed value throws
                // at the cast before the reference is swapped, so the old array stays. On the
                // first call the one-element array is assigned before the cast, so it remains
                // holding null.
                int elements;
                if (null == this.AccountInfo) {
                    this.AccountInfo = new com.obrotro.xml.NFuseProtocol.AccountInfo[(elements = 1) >= 0 ? elements : throw new java.lang.NegativeArraySizeException()];
                    this.AccountInfo[0] = (com.obrotro.xml.NFuseProtocol.AccountInfo)value;
                }
                else {
                    elements = this.AccountInfo.Length;
                    com.obrotro.xml.NFuseProtocol.AccountInfo[] accountInfos = new com.obrotro.xml.NFuseProtocol.AccountInfo[(elements + 1) >= 0 ? (elements + 1) : throw new java.lang.NegativeArraySizeException()];
                    java.lang.System.arraycopy(this.AccountInfo, 0, accountInfos, 0, elements);
                    accountInfos[elements] = (com.obrotro.xml.NFuseProtocol.AccountInfo)value;
                    this.AccountInfo = accountInfos;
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
        /// Returns the live arrays, not copies, so a caller that writes into RemedyHint or
        /// AccountInfo elements changes this message.
        /// </summary>
        public new Object getObjectField(string fieldName) {
            if (StringImpl.equals("ErrorId", fieldName)) {
                return this.ErrorId;
            } //if
            if (StringImpl.equals("MPSError", fieldName)) {
                return this.MPSError;
            } //if
            if (StringImpl.equals("BrowserError", fieldName)) {
                return this.BrowserError;
            } //if
            if (StringImpl.equals("RemedyHint", fieldName)) {
                return this.RemedyHint;
            } //if
            if (StringImpl.equals("AccountInfo", fieldName)) {
                return this.AccountInfo;
            } //if
            throw new java.lang.IllegalArgumentException();
        } //getObjectField

        /// <summary>
        /// Because each append swaps in a fresh array, a shallow copy from base.MemberwiseClone
        /// starts out sharing both arrays but stops sharing one as soon as either message appends
        /// to it.
        /// </summary>
        [JavaFlags(4227077), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public new Object MemberwiseClone() {
            ObjectImpl.clone(this);
            return (ResponseAccountInfo)base.MemberwiseClone();
        } //ResponseAccountInfo.MemberwiseClone

        [JavaFlags(4227073)]
        public override string ToString() {
            return ObjectImpl.jloToString(this);
        } // ResponseAccountInfo.ToString

    } //class ResponseAccountInfo
} //namespace com.obrotro.xml.NFuseProtocol
