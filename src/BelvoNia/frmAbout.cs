/*
 * Shows a picture above an HTML viewer and, when the form loads, builds a fixed block of
 * Word-style HTML and gives it to the viewer as its source. The layout is set in
 * InitializeComponent, which also wires up the Load handler. The viewer's Source starts empty, so
 * the text appears only once the form is first loaded. Nothing here reads or writes the database.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using InTheHand.Data.Adoce;
using System.Text;

namespace BelvoNia
{
	/// <summary>
	/// Summary description for frmAbout.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		/// <summary>
		/// Viewer placed just under the picture, at y 136. Its text comes only from Source, which
		/// frmAbout_Load sets.
		/// </summary>
		private OpenNETCF.Windows.Forms.HTMLViewer txtHtml;
		/// <summary>
		/// The image is read from the form's resource file under the key "pictureBox1.Image". The
		/// box sits at y -8, so its top edge is 8 pixels above the client area. With a height of
		/// 144 it reaches down to y 136, which is where the viewer starts.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox1;
		
		/// <summary>
		/// Runs only the designer layout. The HTML content is filled in later, by the Load handler.
		/// </summary>
		public frmAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The form holds nothing of its own to release. The base class disposes the controls
			// added to Controls.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAbout));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.txtHtml = new OpenNETCF.Windows.Forms.HTMLViewer();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(44, -8);
			this.pictureBox1.Size = new System.Drawing.Size(152, 144);
			// 
			// txtHtml
			// 
			this.txtHtml.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtHtml.Location = new System.Drawing.Point(0, 136);
			this.txtHtml.Size = new System.Drawing.Size(240, 128);
			this.txtHtml.Source = "";
			this.txtHtml.Text = "htmlViewer1";
			this.txtHtml.Url = "";
			// 
			// frmAbout
			// 
			this.Controls.Add(this.txtHtml);
			this.Controls.Add(this.pictureBox1);
			this.Text = "frmAbout";
			this.Load += new System.EventHandler(this.frmAbout_Load);

		}
		#endregion
		
		/// <summary>
		/// Builds the about text as one HTML document and shows it in the viewer. It runs each time
		/// the form loads, because InitializeComponent attached it to the Load event.
		/// </summary>
		private void frmAbout_Load(object sender, System.EventArgs e)
		{
			StringBuilder sb = new StringBuilder();
			// The four fragments are split in the middle of tags and attribute values, for example
			// between "0" and "pt". They must be appended in this order with nothing between them,
			// or the markup breaks.
			sb.Append("<P class=MsoNormal style=\"MARGIN: 0in 0in 0pt\"><SPAN style=\"mso-tab-count: 1\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; </SPAN></P><TABLE class=MsoTableGrid style=\"BORDER-RIGHT: medium none; BORDER-TOP: medium none; BORDER-LEFT: medium none; BORDER-BOTTOM: medium none; BORDER-COLLAPSE: collapse; mso-border-alt: solid windowtext .5pt; mso-yfti-tbllook: 480; mso-padding-alt: 0in 5.4pt 0in 5.4pt; mso-border-insideh: .5pt solid windowtext; mso-border-insidev: .5pt solid windowtext\" cellSpacing=0 cellPadding=0 border=1><TBODY><TR style=\"mso-yfti-irow: 0; mso-yfti-firstrow: yes\"><TD style=\"BORDER-RIGHT: windowtext 1pt solid; PADDING-RIGHT: 5.4pt; BORDER-TOP: windowtext 1pt solid; PADDING-LEFT: 5.4pt; PADDING-BOTTOM: 0in; BORDER-LEFT: windowtext 1pt solid; WIDTH: 2.45in; PADDING-TOP: 0in; BORDER-BOTTOM: windowtext 1pt solid; BACKGROUND-COLOR: transparent; mso-border-alt: solid windowtext .5pt\" vAlign=top width=235><P class=MsoNormal style=\"MARGIN: 0in 0in 0");
			sb.Append("pt; TEXT-ALIGN: center\" align=center><?xml:namespace prefix = v ns = \"urn:schemas-microsoft-com:vml\" /><v:shapetype id=_x0000_t75 stroked=\"f\" filled=\"f\" path=\"m@4@5l@4@11@9@11@9@5xe\" o:preferrelative=\"t\" o:spt=\"75\" coordsize=\"21600,21600\"><v:stroke joinstyle=\"miter\"></v:stroke><v:formulas><v:f eqn=\"if lineDrawn pixelLineWidth 0\"></v:f><v:f eqn=\"sum @0 1 0\"></v:f><v:f eqn=\"sum 0 0 @1\"></v:f><v:f eqn=\"prod @2 1 2\"></v:f><v:f eqn=\"prod @3 21600 pixelWidth\"></v:f><v:f eqn=\"prod @3 21600 pixelHeight\"></v:f><v:f eqn=\"sum @0 0 1\"></v:f><v:f eqn=\"prod @6 1 2\"></v:f><v:f eqn=\"prod @7 21600 pixelWidth\"></v:f><v:f eqn=\"sum @8 21600 0\"></v:f><v:f eqn=\"prod @7 21600 pixelHeight\"></v:f><v:f eqn=\"sum @10 21600 0\"></v:f></v:formulas><v:path o:connecttype=\"rect\" gradientshapeok=\"t\" o:extrusionok=\"f\"></v:path><?xml:namespace prefix = o ns = \"urn:schemas-microsoft-com:office:office\" /><o:lock aspectratio=\"t\" v:ext=\"edit\"></o:lock></v:shapetype>&nbsp;</");
			sb.Append("P><P class=MsoNormal style=\"MARGIN: 0in 0in 0pt; TEXT-ALIGN: center\" align=center><a href='www.cysatia.example'>www.CysaTia.example</a></P></TD></TR><TR style=\"mso-yfti-irow: 1; mso-yfti-lastrow: yes\"><TD style=\"BORDER-RIGHT: windowtext 1pt solid; PADDING-RIGHT: 5.4pt; BORDER-TOP: #ece9d8; PADDING-LEFT: 5.4pt; PADDING-BOTTOM: 0in; BORDER-LEFT: windowtext 1pt solid; WIDTH: 2.45in; PADDING-TOP: 0in; BORDER-BOTTOM: windowtext 1pt solid; BACKGROUND-COLOR: transparent; mso-border-alt: solid windowtext .5pt; mso-border-top-alt: solid windowtext .5pt\" vAlign=top width=235><P class=MsoNormal style=\"MARGIN: 0in 0in 0pt\"><FONT face=Arial><SPAN class=labelblack1><SPAN style=\"FONT-SIZE: 9pt\">CysaTia is a technology company based in <?xml:namespace prefix = st1 ns = \"urn:schemas-microsoft-com:office:smarttags\" /><st1:place w:st=\"on\"><st1:City w:st=\"on\">Lakeside</st1:City>, <st1:State w:st=\"on\">Midland</st1:State></st1:place>. Our operations started in 2004. Since then we have expanded from custom ");
			sb.Append("software design to include web applications, website design, hosting and IT consulting. CysaTia was founded by Alex Morgan and Sam Carter. Together they head the company today as the CEO and CTO. At CysaTia, we strive to lead the technology industry by supplying high quality and innovative solutions for the organizations which we serve. We translate today’s most advanced technologies into a valuable and cost efficient product for our customers.</SPAN></SPAN><o:p></o:p></FONT></P></TD></TR></TBODY></TABLE><P class=MsoNormal style=\"MARGIN: 0in 0in 0pt\"><o:p>&nbsp;</o:p></P>");
			// The viewer gets the finished document in one assignment, so it never receives a
			// partial fragment whose tags are cut off.
			this.txtHtml.Source = sb.ToString();

		}
		
	}
}
