/*
 * Declares a contract for rewriting one input text line into its customized form.
 */
using System;
namespace com.obrotro.wi.install.@file
{
	/// <summary>
	/// Implementers return the replacement text for each line passed in.
	/// </summary>
	public interface FileCustomization
	{
		/**
		 * @return  java.lang.String
		 */
		String performCustomization(String inLine);
	} //FileCustomization
}
