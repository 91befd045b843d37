/*
 * Page state for a page that asks security questions one at a time. It tracks the number of the
 * current question, the total count and the current question text.
 */
using System;
namespace com.obrotro.wi.ui {
	public class AccountSSQuestionPageControl : PageControl {
		
		/// <summary>
		/// These fields are not initialised, so the number and count start at 0 and the text at
		/// null until set. Nothing checks the number against the count.
		/// </summary>
		private int currentQuestionNumber;
        private int questionCount;
		private System.String currentQuestionText;
		
		public virtual int getQuestionNumber()
		{
			return currentQuestionNumber;
		}
		
		public virtual void setQuestionNumber(int num)
		{
			currentQuestionNumber = num;
		}
		
		public virtual int getTotalQuestionCount()
		{
			return questionCount;
		}
		
		public virtual void setTotalQuestionCount(int num)
		{
			questionCount = num;
		}
		
		public virtual System.String getQuestionText()
		{
			return currentQuestionText;
		}
		
		public virtual void setQuestionText(System.String text)
		{
			currentQuestionText = text;
		}
	} // class AccountSSQuestionPageControl
} // namespace com.obrotro.wi.ui
