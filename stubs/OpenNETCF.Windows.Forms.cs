// Stand-ins for OpenNETCF.Windows.Forms controls of the handheld: DateTimePicker, built on
// Windows Forms' own, and HTMLViewer, a plain stand-in for an HTML renderer that shows only
// the text of its Source.
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace OpenNETCF.Windows.Forms
{
	public enum DateTimePickerFormat
	{
		Long = 1,
		Short = 2,
		Time = 4,
		Custom = 8
	}

	public class DateTimePicker : System.Windows.Forms.DateTimePicker
	{
		public new DateTimePickerFormat Format
		{
			set { base.Format = (System.Windows.Forms.DateTimePickerFormat)value; }
		}

		// The designer sets Text to the control's name, which is no date: that is passed over.
		public override string Text
		{
			set
			{
				DateTime date;
				if (DateTime.TryParse(value, out date))
				{
					base.Text = value;
				}
			}
		}
	}

	public class HTMLViewer : System.Windows.Forms.Label
	{
		public string Url { get; set; }

		public string Source
		{
			set { Text = WebUtility.HtmlDecode(Regex.Replace(value, "<[^>]*>", " ")); }
		}
	}
}
