/*
 * Holds a progress bar's current and maximum values, its pixel size and two color strings. The
 * defaults are 0 of 100, 200 by 20 pixels, a white background and a red foreground.
 */
using System;
namespace com.obrotro.wi.ui
{
	using System;

	public class ProgressBarControl
	{
		private int currentValue;
		private int maxValue;
		private int pixelWidth;
		private int pixelHeight;
		private System.String backgroundColor;
		private System.String foregroundColor;
		
		public ProgressBarControl()
		{
			currentValue = 0;
			maxValue = 100;
			pixelWidth = 200;
			pixelHeight = 20;
			backgroundColor = "white";
			foregroundColor = "red";
		}
		
		public virtual int getCurrentValue()
		{
			return currentValue;
		}
		
		public virtual void  setCurrentValue(int value)
		{
			currentValue = value;
		}
		
		public virtual int getMaxValue()
		{
			return maxValue;
		}
		
		public virtual void  setMaxValue(int value)
		{
			maxValue = value;
		}
		
		/// <summary>
		/// Truncates rather than rounds: 1 of 3 gives 0.333, times 100 is 33.3, and the cast yields
		/// 33. Values are not clamped, so 150 of 100 returns 150.
		/// </summary>
		public virtual int getPercentComplete()
		{
			return (int) (getPercentCompleteAsDouble() * 100);
		}
		
		public virtual int getWidth()
		{
			return pixelWidth;
		}
		
		public virtual void  setWidth(int value)
		{
			pixelWidth = value;
		}
		
		public virtual int getHeight()
		{
			return pixelHeight;
		}
		
		public virtual void  setHeight(int value)
		{
			pixelHeight = value;
		}
		
		public virtual System.String getBackgroundColor()
		{
			return backgroundColor;
		}
		
		public virtual void  setBackgroundColor(System.String value)
		{
			backgroundColor = value;
		}
		
		public virtual System.String getForegroundColor()
		{
			return foregroundColor;
		}
		
		public virtual void  setForegroundColor(System.String value)
		{
			foregroundColor = value;
		}
		
		/// <summary>
		/// A zero maximum returns 0 instead of dividing, which with doubles would give infinity or
		/// NaN.
		/// </summary>
		private double getPercentCompleteAsDouble()
		{
			if (maxValue == 0)
			{
				return 0;
			}
			return ((double) currentValue / (double) maxValue);
		}
	}
}
