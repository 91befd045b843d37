/*
 * Holds one status message for display: a numeric type (none, info, warning or error), a message
 * key, an argument, a log event ID and a suffix. The type can be set from an int or from a
 * case-insensitive name and read back as a number or as a fixed name, and the key setter ignores
 * empty input. Everything starts unset, with type NONE.
 */
using System;

namespace com.obrotro.wi.ui {

	public class MessageCenterControl {
		private int messageType;
		private string messageKey;
		private string messageArg;
		private string logEventID;
		private  string messageSuffix;

		/// <summary>
		/// getTypeStr maps 1, 2 and 3 to names. Zero and any other int give "".
		/// </summary>
		public const int MSGTYPE_NONE = 0;
		public const int MSGTYPE_INFO = 1;
		public const int MSGTYPE_WARNING = 2;
		public const int MSGTYPE_ERROR = 3;

		public virtual int getType() {
			return messageType;
		}

		public virtual string getTypeStr()
		{
			switch(messageType)
			{
				case MSGTYPE_ERROR:
				{
					return "Error";
				}
				case MSGTYPE_WARNING:
				{
					return "Warning";
				}
				case MSGTYPE_INFO:
				{
					return "Info";
				}
				default:
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Accepts any int without checking. For example, 7 is stored and getTypeStr then returns
		/// "".
		/// </summary>
		public virtual void setType(int value) {
			this.messageType = value;
		}

		/// <summary>
		/// Matches names ignoring case, so "ERROR" gives 3. A null or empty string resets the type
		/// to NONE, and any other string leaves the current type unchanged.
		/// </summary>
		public virtual void setType(string value) {
			if ("Error".Equals(value, StringComparison.OrdinalIgnoreCase)) {
				this.messageType = MessageCenterControl.MSGTYPE_ERROR;
			} else if ("Info".Equals(value, StringComparison.OrdinalIgnoreCase)) {
				this.messageType = MessageCenterControl.MSGTYPE_INFO;
			} else if ("Warning".Equals(value, StringComparison.OrdinalIgnoreCase)) {
				this.messageType = MessageCenterControl.MSGTYPE_WARNING;
			} else if (value == null || value.Length == 0) {
				this.messageType = MessageCenterControl.MSGTYPE_NONE;
			}
		}

		public virtual string getKey() {
			return messageKey;
		}

		/// <summary>
		/// A null or empty key is ignored and the previous key is kept. Only setKey keeps an
		/// existing value this way; the other setters accept null.
		/// </summary>
		public virtual void setKey(string value) {
			if (value != null && value.Length != 0) {
				this.messageKey = value;
			}
		}

		public virtual string getArg() {
			return messageArg;
		}

		public virtual void setArg(string value) {
			this.messageArg = value;
		}

		public virtual string getLogEventID() {
			return logEventID;
		}

		public virtual void setLogEventID(string value) {
			logEventID = value;
		}

		public virtual string getSuffix() {
			return messageSuffix;
		}

		public virtual void setSuffix(string value) {
			messageSuffix = value;
		}

		public MessageCenterControl() : base() {
			this.messageType = MSGTYPE_NONE;
			this.messageKey = null;
			this.messageArg = null;
			this.logEventID = null;
			this.messageSuffix = null;
		}
	}
}
