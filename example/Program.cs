using System;
using System.Drawing;
using System.Windows.Forms;
using contsub_com;

namespace example
{
	/// <summary>
	/// Does the host's part: shows contsub in a window and takes its clicks.
	/// </summary>
	class program
	{
		[STAThread]
		static void Main()
		{
			Form form = new Form();
			// contsub is laid out for a 7x12 font, and Mono's default measures 7x14.
			form.Font = new Font("Baekmuk Gulim", 8.25f);
			contsub con = new contsub();
			con.conclick += new contsub.conclick_eventhandler(con_conclick);
			form.Controls.Add(con);
			form.ClientSize = con.Size;
			Application.Run(form);
		}

		// The timetable program would jump to this lesson.
		static void con_conclick(string adate, string achasi)
		{
			Console.WriteLine(adate + " " + achasi);
		}
	}
}
