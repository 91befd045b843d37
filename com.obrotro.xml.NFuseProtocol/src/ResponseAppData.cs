/*
 * Holds a response message with error details, a repeating AppDataSet list and a CRC string,
 * written and read by field name. setField with an Object value overwrites the single fields and
 * appends to RemedyHint and AppDataSet, returning false for names it does not know; the bool and
 * int overloads accept no names. getObjectField returns the stored values and throws
 * IllegalArgumentException for unknown names, and the three typed getters throw for every name.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Runtime.CompilerServices;
using com.obrotro.xml.rt;
namespace com.obrotro.xml.NFuseProtocol {
    [JavaInterfaces("1;com/obrotro/xml/rt/XmlMessage;")]
    public sealed class ResponseAppData : XmlMessage {
        public string ErrorId;
        public string BrowserError;
        public com.obrotro.xml.NFuseProtocol.MPSError MPSError;
        public string[] RemedyHint;
        /// <summary>
        /// Null until the first AppDataSet value arrives; each later value is added at the end.
        /// </summary>
        public com.obrotro.xml.NFuseProtocol.AppDataSet[] AppDataSet;
        public string CRC;
        private static string[] XmlTag;
        private static int[] XmlType;
        private static int[] FieldType;

        public ResponseAppData() {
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
        /// Returns true once a name has matched and the value has been stored or appended. A false
        /// return has no side effect.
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
                // Grows RemedyHint by exactly one. For example, with one hint stored, the next
                // call builds a length-2 array, copies index 0 and writes the new hint to index 1.
                // The negative-size branch is reachable only if the length plus one overflows int.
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
            if (StringImpl.equals("AppDataSet", fieldName)) {
                // Uses the same append pattern for AppDataSet. On the first call the one-element
                // array is assigned before the cast, so a wrong-typed value throws and leaves that
                // array with a null slot. On later calls the throw happens before the swap, so the
                // old array stays.
                int elements;
                if (null == this.AppDataSet) {
                    this.AppDataSet = new com.obrotro.xml.NFuseProtocol.AppDataSet[(elements = 1) >= 0 ? elements : throw new java.lang.NegativeArraySizeException()];
                    this.AppDataSet[0] = (com.obrotro.xml.NFuseProtocol.AppDataSet)value;
                }
                else {
                    elements = this.AppDataSet.Length;
                    com.obrotro.xml.NFuseProtocol.AppDataSet[] appDataSets = new com.obrotro.xml.NFuseProtocol.AppDataSet[(elements + 1) >= 0 ? (elements + 1) : throw new java.lang.NegativeArraySizeException()];
                    java.lang.System.arraycopy(this.AppDataSet, 0, appDataSets, 0, elements);
                    appDataSets[elements] = (com.obrotro.xml.NFuseProtocol.AppDataSet)value;
                    this.AppDataSet = appDataSets;
                }
                return true;
            } //if
            // CRC is a single string, so each call replaces it instead of adding to it.
            if (StringImpl.equals("CRC", fieldName)) {
                this.CRC = __n214b0f1c28eed475ce67c68b.genCastToString(value);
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
        /// Returns the arrays by reference, so changing their elements changes this message.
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
            if (StringImpl.equals("AppDataSet", fieldName)) {
                return this.AppDataSet;
            } //if
            if (StringImpl.equals("CRC", fieldName)) {
                return this.CRC;
            } //if
            throw new java.lang.IllegalArgumentException();
        } //getObjectField

        /// <summary>
        /// base.MemberwiseClone yields a shallow copy, so the original and the copy share the same
        /// AppDataSet element objects.
        /// </summary>
        [JavaFlags(4227077), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public new Object MemberwiseClone() {
            ObjectImpl.clone(this);
            return (ResponseAppData)base.MemberwiseClone();
        } //ResponseAppData.MemberwiseClone

        [JavaFlags(4227073)]
        public override string ToString() {
            return ObjectImpl.jloToString(this);
        } // ResponseAppData.ToString

    } //class ResponseAppData
} //namespace com.obrotro.xml.NFuseProtocol
