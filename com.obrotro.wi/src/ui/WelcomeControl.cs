/*
 * Holds a welcome title and body text. Both start as empty strings, so readers get "" rather than
 * null until a setter is called.
 */
using System;

namespace com.obrotro.wi.ui {
	public class WelcomeControl {
		private string title;
		private string body;

		public virtual System.String getTitle() {
			return title;
		}

		public virtual void  setTitle(System.String value) {
			title = value;
		}

		public virtual System.String getBody() {
			return body;
		}

		public virtual void  setBody(System.String value) {
			body = value;
		}

		public WelcomeControl() {
			title = "";
			body = "";
		}
	}
}
