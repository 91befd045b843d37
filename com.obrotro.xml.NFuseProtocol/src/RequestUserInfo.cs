/*
 * Stores a request message with two fields and lets generic code read and write those fields by
 * name instead of by member access. A writer calls setField with each name and value. The Object
 * overload accepts "Credentials" and "DesiredInfo" and returns false for any other name, and the
 * bool and int overloads accept no names. A reader calls getObjectField with the same names and
 * gets an IllegalArgumentException for any other name. getXmlTag, getXmlType and getFieldType
 * return static arrays that all instances share.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Runtime.CompilerServices;
using com.obrotro.xml.rt;
namespace com.obrotro.xml.NFuseProtocol {
    [JavaInterfaces("1;com/obrotro/xml/rt/XmlMessage;")]
    public sealed class RequestUserInfo : XmlMessage {
        /// <summary>
        /// This field is filled only through setField under the name "Credentials"; a non-null
        /// value of another type fails the cast there.
        /// </summary>
        public com.obrotro.xml.NFuseProtocol.Credentials Credentials;
        public string DesiredInfo;
        private static string[] XmlTag;
        private static int[] XmlType;
        private static int[] FieldType;

        public RequestUserInfo() {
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
        /// Returns true only when the name matched and the value was stored. Calling it again with
        /// the same name replaces the earlier value instead of adding to it.
        /// </summary>
        public new bool setField(string fieldName, Object value) {
            if (StringImpl.equals("Credentials", fieldName)) {
                this.Credentials = (com.obrotro.xml.NFuseProtocol.Credentials)value;
                return true;
            } //if
            if (StringImpl.equals("DesiredInfo", fieldName)) {
                this.DesiredInfo = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                return true;
            } //if
            return false;
        } //setField(String, Object)

        /// <summary>
        /// There are no boolean, int or int-array fields, so each typed getter rejects every name
        /// with an exception instead of returning a default.
        /// </summary>
        public new bool getBooleanField(string fieldName) {
            throw new java.lang.IllegalArgumentException();
        } //getBooleanField

        public new int getIntField(string fieldName) {
            throw new java.lang.IllegalArgumentException();
        } //getIntField

        public new int[] getIntArrayField(string fieldName) {
            throw new java.lang.IllegalArgumentException();
        } //getIntArrayField

        public new Object getObjectField(string fieldName) {
            if (StringImpl.equals("Credentials", fieldName)) {
                return this.Credentials;
            } //if
            if (StringImpl.equals("DesiredInfo", fieldName)) {
                return this.DesiredInfo;
            } //if
            throw new java.lang.IllegalArgumentException();
        } //getObjectField

        /// <summary>
        /// Returns the shallow copy from base.MemberwiseClone, so the copy and this message refer
        /// to the same Credentials object.
        /// </summary>
        [JavaFlags(4227077), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public new Object MemberwiseClone() {
            ObjectImpl.clone(this);
            return (RequestUserInfo)base.MemberwiseClone();
        } //RequestUserInfo.MemberwiseClone

        [JavaFlags(4227073)]
        public override string ToString() {
            return ObjectImpl.jloToString(this);
        } // RequestUserInfo.ToString

    } //class RequestUserInfo
} //namespace com.obrotro.xml.NFuseProtocol
