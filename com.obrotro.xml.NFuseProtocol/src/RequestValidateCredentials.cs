/*
 * Holds a request message made of a Credentials object and a DesiredInfo string, read and written
 * by field name in the same way as RequestUserInfo. setField with an Object value is the only
 * writer that accepts anything; it returns true when it stores a value and false for a name it
 * does not own. getObjectField does the same for reading but throws IllegalArgumentException on an
 * unknown name, so readers must ask only for names this class accepts.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Runtime.CompilerServices;
using com.obrotro.xml.rt;
namespace com.obrotro.xml.NFuseProtocol {
    [JavaInterfaces("1;com/obrotro/xml/rt/XmlMessage;")]
    public sealed class RequestValidateCredentials : XmlMessage {
        public com.obrotro.xml.NFuseProtocol.Credentials Credentials;
        public string DesiredInfo;
        private static string[] XmlTag;
        private static int[] XmlType;
        private static int[] FieldType;

        public RequestValidateCredentials() {
        }

        /// <summary>
        /// All three table getters return the static array itself, not a copy, so changing one of
        /// its elements affects every instance.
        /// </summary>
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
        /// Both primitive overloads always return false, because none of the fields is a bool or an
        /// int.
        /// </summary>
        public new bool setField(string fieldName, bool value) {
            return false;
        } //setField(String, boolean)

        public new bool setField(string fieldName, int value) {
            return false;
        } //setField(String, int)

        /// <summary>
        /// DesiredInfo is stored after the value passes through
        /// __n214b0f1c28eed475ce67c68b.genCastToString. Credentials uses a direct cast, which
        /// throws InvalidCastException for a non-null object of another type.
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
        /// The copy comes from base.MemberwiseClone and is shallow, so both messages share the same
        /// Credentials instance and a change made through one is visible in the other.
        /// </summary>
        [JavaFlags(4227077), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public new Object MemberwiseClone() {
            ObjectImpl.clone(this);
            return (RequestValidateCredentials)base.MemberwiseClone();
        } //RequestValidateCredentials.MemberwiseClone

        [JavaFlags(4227073)]
        public override string ToString() {
            return ObjectImpl.jloToString(this);
        } // RequestValidateCredentials.ToString

    } //class RequestValidateCredentials
} //namespace com.obrotro.xml.NFuseProtocol
