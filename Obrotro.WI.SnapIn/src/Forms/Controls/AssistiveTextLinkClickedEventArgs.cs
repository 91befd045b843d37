using System;

namespace Obrotro.WI.SnapIn.Forms.Controls 
{
	/// <summary>
	/// Provides data for the <see cref="Obrotro.WI.SnapIn.Forms.Controls.AssistiveText.HelpLinkClicked"/> event.
	/// </summary>
	/// <include file="../Docs/SnapSite.xml" path="SnapSite/AssistiveTextLinkClickedEventArgs/ClassDef/*"/>
	public class AssistiveTextLinkClickedEventArgs : EventArgs 
	{
		string m_helpLink;
		string m_helpFile;

		/// <summary>
		/// Initializes a new instance of the <see cref="Obrotro.WI.SnapIn.Forms.Controls.AssistiveTextLinkClickedEventArgs"/> class.
		/// </summary>
		/// <param name="helpFile">Help File containing appropriate CHM help topic.</param>
		/// <param name="helpLink">CHM help topic.</param>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/AssistiveTextLinkClickedEventArgs/Constructor/*"/>
		public AssistiveTextLinkClickedEventArgs(string helpFile, string helpLink) 
		{
			// The constructor takes the help file first and the topic second, which is the reverse
			// of the field order. Both values are fixed once the object is built.
			m_helpLink = helpLink;
			m_helpFile = helpFile;
		}
		/// <summary>
		/// Gets the help topic.
		/// </summary>
		/// <value>The help topic.</value>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/AssistiveTextLinkClickedEventArgs/HelpFile/*"/>
		public string HelpFile 
		{
			// The value is returned as given; null is not replaced.
			get { return m_helpFile; }
		}

		/// <summary>
		/// Gets the help link.
		/// </summary>
		/// <value>The link.</value>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/AssistiveTextLinkClickedEventArgs/HelpLink/*"/>
		public string HelpLink 
		{
			get { return m_helpLink; }
		}
	}
}
