/*
 * Builds a list of lesson pairs for a fixed set of subject codes and colours each pair blue when
 * the second lesson is on the same date and in the very next period, or red otherwise. Each build
 * reads a split value, st2, from time_table. For one subject at a time, it loads the year_table
 * lessons below that split and then at or above it into parallel date, weekday and period lists,
 * and looks up the sco rows with shak '1' and then '2', whose sno indexes those lists. make_clist
 * and update_list keep only red pairs, while make_clistall and update_listall keep both colours.
 * The red_only flag records which view is on screen, and a row click raises conclick with that
 * row's date and period text.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;

namespace contsub_com
{
	/// <summary>
	/// Summary description for contsub.
	/// </summary>
	public class contsub : UserControl
	{
		/// <summary>
		/// Raised from listView1_Click with the clicked row's date and period text. It is invoked
		/// directly, so at least one handler must be attached before a row is clicked.
		/// </summary>
		public event conclick_eventhandler conclick;
		/// <summary>
		/// Receives the date text and the period text of the clicked lesson.
		/// </summary>
		public delegate void conclick_eventhandler(string adate, string achasi);
	
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Each row holds eight strings: subject code, date, weekday, period, then sda, scs, shak
		/// and ssub from sco. Only seven columns are declared, so ssub appears only in the tooltip.
		/// </summary>
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader col0;
		private System.Windows.Forms.ColumnHeader col1;
		private System.Windows.Forms.ColumnHeader col2;
		private System.Windows.Forms.ColumnHeader col3;
		private System.Windows.Forms.ColumnHeader col4;
		private System.Windows.Forms.ColumnHeader col5;
		private System.Windows.Forms.ColumnHeader col6;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button button1;

		/// <summary>
		/// Connection to the database holding table sco. Both connection strings name their .mdb
		/// files by relative path.
		/// </summary>
		string ConStr= "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=scon.mdb";
		/// <summary>
		/// Connection to the database holding time_table and year_table. Every build reads the
		/// split value and lesson dates from here.
		/// </summary>
		string ConStr2= "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb";

		/// <summary>
		/// True while the list shows only red pairs. set_continue_list reads it to choose between a
		/// partial refresh and a full red-only rebuild.
		/// </summary>
		bool red_only = true;
		public contsub()
		{
			
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			// The control opens both databases at construction, so the .mdb files must be
			// reachable before the control is created.
			make_clist();
		}

		/// <summary>
		/// Paints the heading above the list, the red note under it, and two overlapping thick
		/// strokes near the button at (323,181). The base call comes last, so Paint handlers run
		/// after these drawings.
		/// </summary>
		protected override void  OnPaint(PaintEventArgs e)
		{
			Font ft = new Font(Font, FontStyle.Bold);
			e.Graphics.DrawString("<연속 차시 조정 목록>", ft, Brushes.DarkBlue, 170,1);
			// Font and Pen wrap GDI handles, so each one is disposed right after its single use.
			ft.Dispose();

			e.Graphics.DrawString("※ 빨간 목록은 연속차시로 조정이 필요한 시간입니다.", Font, Brushes.Red, 5,185);

			Pen pp = new Pen(Color.DarkBlue, 17f);
			e.Graphics.DrawLine(pp, 318,186,451,186);
			pp.Dispose();
			Pen dd = new Pen(Color.LightSteelBlue, 15f);
			e.Graphics.DrawLine(dd, 319,182, 450,182);
			dd.Dispose();

			base.OnPaint(e);
		}

		/// <summary>
		/// Rebuilds the whole list with both blue and red pairs. The per-subject steps match
		/// make_clist except for the colour test. Both connections stay open until every subject is
		/// done.
		/// </summary>
		void make_clistall()
		{
			listView1.Items.Clear();

			ArrayList adate = new ArrayList();
			ArrayList aday = new ArrayList();
			ArrayList achasi = new ArrayList();

			OleDbConnection connection = new OleDbConnection(ConStr);
			connection.Open();

			OleDbConnection connection2 = new OleDbConnection(ConStr2);
			connection2.Open();

			// Only the first row of time_table is read. Its st2 value, parsed as an integer,
			// becomes the ano split between the two halves of each subject.
			string str2 = "Select st2 From time_table";
				OleDbCommand cmd2 = new OleDbCommand (str2, connection2);
			OleDbDataReader reader2 = cmd2.ExecuteReader ();
			reader2.Read();
			int ti = int.Parse(reader2[0].ToString()); reader2.Close();

			// Fixed subject codes, processed in this order. Their order sets the top-to-bottom
			// order of subjects in the list.
			string[] asubj = {"국", "도", "사", "수", "과", "실", "체", "음", "미", "영", "창", "특"};
			for(int k=0; k<asubj.Length; k++)
			{
				// Lessons before the split, ordered by ano, fill three parallel lists. Position n
				// in each list describes the same lesson, which sco later addresses by sno.
				string str = "Select adate, aday, achasi From year_table "
					+ "Where (ano < " +ti + ") and (asubj = '" + asubj[k] + "') and ((ailsu = '1') or (ailsu = '5')) order by ano";
				OleDbCommand cmd = new OleDbCommand (str, connection2);
				OleDbDataReader reader = cmd.ExecuteReader ();
				while(reader.Read())
				{
					adate.Add(reader[0].ToString());
					aday.Add(reader[1].ToString());
					achasi.Add(reader[2].ToString());
				}
				reader.Close();
							
				// Rows with shak '1' are paired against the pre-split lists. Their sno is used as
				// a zero-based position into those lists, not as an ano value.
				str = "Select sno, sda, scs, shak, ssub From sco "
					+ "Where (sna = '" + asubj[k] + "') and (shak = '1') order by sno";
				OleDbCommand cmd4 = new OleDbCommand (str, connection);

				OleDbDataReader reader4 = cmd4.ExecuteReader ();

				// Rows are consumed two at a time: this Read fetches the first lesson of a pair
				// and the Read inside the try fetches its partner. The pairing therefore depends
				// on the sno order of the rows.
				while(reader4.Read())
				{

					try
					{
					// If a parse or list index fails while building either row, the empty catch
					// skips the pair and the loop continues with the next Read.
					string[] aa = {asubj[k],
									  adate[int.Parse(reader4[0].ToString())].ToString(),
									  aday[int.Parse(reader4[0].ToString())].ToString(),
									  achasi[int.Parse(reader4[0].ToString())].ToString(),
									  reader4[1].ToString(),
									  reader4[2].ToString(),
									  reader4[3].ToString(),
									  reader4[4].ToString()};
					reader4.Read();
					string[] bb = {asubj[k],
									  adate[int.Parse(reader4[0].ToString())].ToString(),
									  aday[int.Parse(reader4[0].ToString())].ToString(),
									  achasi[int.Parse(reader4[0].ToString())].ToString(),
									  reader4[1].ToString(),
									  reader4[2].ToString(),
									  reader4[3].ToString(),
									  reader4[4].ToString()};

					// Example: aa holds date X, period "2"; next_chasi is 3, so the pair is blue
					// only if bb holds date X and period text exactly "3". Any other date or
					// period makes it red.
					int next_chasi = int.Parse(aa[3])+1;
						if(aa[1]==bb[1] && next_chasi.ToString()==bb[3])
							{
							ListViewItem item = new ListViewItem(aa, -1, Color.Blue, Color.White, null);
							listView1.Items.Add(item);
							ListViewItem item2 = new ListViewItem(bb, -1, Color.Blue, Color.White, null);
							listView1.Items.Add(item2);
							}
						else
							{
							ListViewItem item = new ListViewItem(aa, -1, Color.Red, Color.White, null);
							listView1.Items.Add(item);
							ListViewItem item2 = new ListViewItem(bb, -1, Color.Red, Color.White, null);
							listView1.Items.Add(item2);
							}
						}
					catch{}
					}
					reader4.Close();
					// The lists are emptied so that sno values for shak '2' index only the
					// post-split lessons loaded next.
					adate.Clear(); aday.Clear(); achasi.Clear();

				// Lessons at or after the split form the second half, whose indices start again at
				// 0.
				str = "Select adate, aday, achasi From year_table "
					+ "Where (ano >= " + ti + ") and (asubj = '" + asubj[k] + "')  and ((ailsu = '1') or (ailsu = '5')) order by ano";
				OleDbCommand cmd1 = new OleDbCommand (str, connection2);

				OleDbDataReader reader1 = cmd1.ExecuteReader ();
				while(reader1.Read())
				{
					adate.Add(reader1[0].ToString());
					aday.Add(reader1[1].ToString());
					achasi.Add(reader1[2].ToString());
				}
				reader1.Close();

				str = "Select sno, sda, scs, shak, ssub From sco "
					+ "Where (sna = '" + asubj[k] + "') and (shak = '2') order by sno";
				OleDbCommand cmd5 = new OleDbCommand (str, connection);
				OleDbDataReader reader5 = cmd5.ExecuteReader ();

				while(reader5.Read())
				{

					try
					{
					string[] cc = {asubj[k],
									  adate[int.Parse(reader5[0].ToString())].ToString(),
									  aday[int.Parse(reader5[0].ToString())].ToString(),
									  achasi[int.Parse(reader5[0].ToString())].ToString(),
									  reader5[1].ToString(),
									  reader5[2].ToString(),
									  reader5[3].ToString(),
									  reader5[4].ToString()};
					reader5.Read();
					string[] dd = {asubj[k],
									  adate[int.Parse(reader5[0].ToString())].ToString(),
									  aday[int.Parse(reader5[0].ToString())].ToString(),
									  achasi[int.Parse(reader5[0].ToString())].ToString(),
									  reader5[1].ToString(),
									  reader5[2].ToString(),
									  reader5[3].ToString(),
									  reader5[4].ToString()};
					int next_chasi = int.Parse(cc[3])+1;
						if(cc[1]==dd[1] && next_chasi.ToString() == dd[3])
							{
							ListViewItem item = new ListViewItem(cc, -1, Color.Blue, Color.White, null);
							listView1.Items.Add(item);
							ListViewItem item2 = new ListViewItem(dd, -1, Color.Blue, Color.White, null);
							listView1.Items.Add(item2);
							}
						else
							{
							ListViewItem item = new ListViewItem(cc, -1, Color.Red, Color.White, null);
							listView1.Items.Add(item);
							ListViewItem item2 = new ListViewItem(dd, -1, Color.Red, Color.White, null);
							listView1.Items.Add(item2);
							}
						}
						catch{}
				}
				reader5.Close();
				adate.Clear(); aday.Clear(); achasi.Clear();

			}

			// Banding runs after all rows exist because it is based on row positions. New items
			// already have a white background, so only the cyan bands need setting.
			set_backcolor();
			connection.Close();
			connection2.Close();
		}

		/// <summary>
		/// Same build as make_clistall, but only pairs failing the consecutive test are added, all
		/// in red. Afterwards red_only is set, since the list now matches what update_list
		/// maintains.
		/// </summary>
		void make_clist()
		{
			listView1.Items.Clear();

			ArrayList adate = new ArrayList();
			ArrayList aday = new ArrayList();
			ArrayList achasi = new ArrayList();

			OleDbConnection connection = new OleDbConnection(ConStr);
			connection.Open();

			OleDbConnection connection2 = new OleDbConnection(ConStr2);
			connection2.Open();

			string str2 = "Select st2 From time_table";
				OleDbCommand cmd2 = new OleDbCommand (str2, connection2);
			OleDbDataReader reader2 = cmd2.ExecuteReader ();
			reader2.Read();
			int ti = int.Parse(reader2[0].ToString()); reader2.Close();

			string[] asubj = {"국", "도", "사", "수", "과", "실", "체", "음", "미", "영", "창", "특"};
			for(int k=0; k<asubj.Length; k++)
			{
				string str = "Select adate, aday, achasi From year_table "
					+ "Where (ano < " + ti + ") and (asubj = '" + asubj[k] + "') and ((ailsu = '1') or (ailsu = '5')) order by ano";
				OleDbCommand cmd = new OleDbCommand (str, connection2);
				OleDbDataReader reader = cmd.ExecuteReader ();
				while(reader.Read())
				{
					adate.Add(reader[0].ToString());
					aday.Add(reader[1].ToString());
					achasi.Add(reader[2].ToString());
				}
				reader.Close();
							
				str = "Select sno, sda, scs, shak, ssub From sco "
					+ "Where (sna = '" + asubj[k] + "') and (shak = '1') order by sno";
				OleDbCommand cmd4 = new OleDbCommand (str, connection);

				OleDbDataReader reader4 = cmd4.ExecuteReader ();

				while(reader4.Read())
				{

					try
					{
					string[] aa = {asubj[k],
									  adate[int.Parse(reader4[0].ToString())].ToString(),
									  aday[int.Parse(reader4[0].ToString())].ToString(),
									  achasi[int.Parse(reader4[0].ToString())].ToString(),
									  reader4[1].ToString(),
									  reader4[2].ToString(),
									  reader4[3].ToString(),
									  reader4[4].ToString()};
					reader4.Read();
					string[] bb = {asubj[k],
									  adate[int.Parse(reader4[0].ToString())].ToString(),
									  aday[int.Parse(reader4[0].ToString())].ToString(),
									  achasi[int.Parse(reader4[0].ToString())].ToString(),
									  reader4[1].ToString(),
									  reader4[2].ToString(),
									  reader4[3].ToString(),
									  reader4[4].ToString()};

					int next_chasi = int.Parse(aa[3])+1;
						// A pair is red when the dates differ or the second period is not the
						// first plus one. Blue pairs are left out entirely.
						if(aa[1] != bb[1] || next_chasi.ToString() != bb[3])
							{
							ListViewItem item = new ListViewItem(aa, -1, Color.Red, Color.White, null);
							listView1.Items.Add(item);
							ListViewItem item2 = new ListViewItem(bb, -1, Color.Red, Color.White, null);
							listView1.Items.Add(item2);
							}
						}
					catch{}
					}
					reader4.Close();
					adate.Clear(); aday.Clear(); achasi.Clear();

				str = "Select adate, aday, achasi From year_table "
					+ "Where (ano >= " + ti + ") and (asubj = '" + asubj[k] + "')  and ((ailsu = '1') or (ailsu = '5')) order by ano";
				OleDbCommand cmd1 = new OleDbCommand (str, connection2);

				OleDbDataReader reader1 = cmd1.ExecuteReader ();
				while(reader1.Read())
				{
					adate.Add(reader1[0].ToString());
					aday.Add(reader1[1].ToString());
					achasi.Add(reader1[2].ToString());
				}
				reader1.Close();

				str = "Select sno, sda, scs, shak, ssub From sco "
					+ "Where (sna = '" + asubj[k] + "') and (shak = '2') order by sno";
				OleDbCommand cmd5 = new OleDbCommand (str, connection);
				OleDbDataReader reader5 = cmd5.ExecuteReader ();

				while(reader5.Read())
				{

					try
					{
					string[] cc = {asubj[k],
									  adate[int.Parse(reader5[0].ToString())].ToString(),
									  aday[int.Parse(reader5[0].ToString())].ToString(),
									  achasi[int.Parse(reader5[0].ToString())].ToString(),
									  reader5[1].ToString(),
									  reader5[2].ToString(),
									  reader5[3].ToString(),
									  reader5[4].ToString()};
					reader5.Read();
					string[] dd = {asubj[k],
									  adate[int.Parse(reader5[0].ToString())].ToString(),
									  aday[int.Parse(reader5[0].ToString())].ToString(),
									  achasi[int.Parse(reader5[0].ToString())].ToString(),
									  reader5[1].ToString(),
									  reader5[2].ToString(),
									  reader5[3].ToString(),
									  reader5[4].ToString()};

					int next_chasi = int.Parse(cc[3])+1;
						if(cc[1] != dd[1] || next_chasi.ToString() != dd[3])
							{
							ListViewItem item = new ListViewItem(cc, -1, Color.Red, Color.White, null);
							listView1.Items.Add(item);
							ListViewItem item2 = new ListViewItem(dd, -1, Color.Red, Color.White, null);
							listView1.Items.Add(item2);
							}
						}
						catch{}
				}
				reader5.Close();
				adate.Clear(); aday.Clear(); achasi.Clear();

			}

			set_backcolor();
			connection.Close();
			connection2.Close();
			// The constructor also relies on this call to start the control in red-only mode.
			red_only = true;
		}

		/// <summary>
		/// Replaces the rows of subjects subj1 and subj2 with their current red pairs, leaving
		/// other subjects' rows where they are.
		/// </summary>
		void update_list(string subj1, string subj2)
		{
			// Removal restarts the scan after each hit because Remove shifts later indices. It
			// runs until no row's subject column matches subj1 or subj2.
			bool removed = true;
			while(removed)
			{
				removed = false;
				for(int i=0; i<listView1.Items.Count; i++)
				{
					if(listView1.Items[i].Text == subj1 | listView1.Items[i].Text == subj2)
					{
						// Remove shifts every later item down by one, so the scan restarts from
						// index 0 after each hit.
						listView1.Items[i].Remove();
						removed = true;
						break;
					}
				}
			}

			// From here the rebuild follows make_clist for just the two subjects given. Its rows
			// are inserted at the top instead of appended.
			ArrayList adate = new ArrayList();
			ArrayList aday = new ArrayList();
			ArrayList achasi = new ArrayList();

			OleDbConnection connection = new OleDbConnection(ConStr);
			connection.Open();

			OleDbConnection connection2 = new OleDbConnection(ConStr2);
			connection2.Open();
			string str2 = "Select st2 From time_table";
			OleDbCommand cmd2 = new OleDbCommand (str2, connection2);
			OleDbDataReader reader2 = cmd2.ExecuteReader ();
			reader2.Read();
			int ti = int.Parse(reader2[0].ToString()); reader2.Close();

			// The second subject is processed last, and its rows are inserted above the first
			// subject's rows.
			string[] asubj = {subj1, subj2};
			for(int k=0; k<asubj.Length; k++)
			{
				string str = "Select adate, aday, achasi From year_table "
							+ "Where (ano < " +ti + ") and (asubj = ?) and ((ailsu = '1') or (ailsu = '5')) order by ano";
				OleDbCommand cmd = new OleDbCommand (str, connection2);
				// OLE DB binds ? markers by position, so the parameter name has no effect. A null
				// subject is sent as an empty string.
				cmd.Parameters.AddWithValue("@asubj", asubj[k] ?? "");
				OleDbDataReader reader = cmd.ExecuteReader ();
				while(reader.Read())
				{
					adate.Add(reader[0].ToString());
					aday.Add(reader[1].ToString());
					achasi.Add(reader[2].ToString());
				}
				reader.Close();
							
				str = "Select sno, sda, scs, shak, ssub From sco "
					+ "Where (sna = ?) and (shak = '1') order by sno";
				OleDbCommand cmd4 = new OleDbCommand (str, connection);
				cmd4.Parameters.AddWithValue("@sna", asubj[k] ?? "");

				OleDbDataReader reader4 = cmd4.ExecuteReader ();
				// pos counts rows inserted for the current half. Each pair goes in at pos and
				// pos+1, keeping the pair's internal order at the top of the list.
				int pos = 0;

				while(reader4.Read())
				{

					try
					{
					string[] arow = {asubj[k],
									  adate[int.Parse(reader4[0].ToString())].ToString(),
									  aday[int.Parse(reader4[0].ToString())].ToString(),
									  achasi[int.Parse(reader4[0].ToString())].ToString(),
									  reader4[1].ToString(),
									  reader4[2].ToString(),
									  reader4[3].ToString(),
									  reader4[4].ToString()};
					reader4.Read();
					string[] brow = {asubj[k],
									  adate[int.Parse(reader4[0].ToString())].ToString(),
									  aday[int.Parse(reader4[0].ToString())].ToString(),
									  achasi[int.Parse(reader4[0].ToString())].ToString(),
									  reader4[1].ToString(),
									  reader4[2].ToString(),
									  reader4[3].ToString(),
									  reader4[4].ToString()};

					int next_chasi = int.Parse(arow[3])+1;
						if(arow[1] != brow[1] || next_chasi.ToString() != brow[3])
							{
							ListViewItem item = new ListViewItem(arow, -1, Color.Red, Color.White, null);
							listView1.Items.Insert(pos++, item);
							ListViewItem item2 = new ListViewItem(brow, -1, Color.Red, Color.White, null);
							listView1.Items.Insert(pos++, item2);
							}
						}
					catch{}
					}
					reader4.Close();
					adate.Clear(); aday.Clear(); achasi.Clear();

				str = "Select adate, aday, achasi From year_table "
					+ "Where (ano >= " + ti + ") and (asubj = ?)  and ((ailsu = '1') or (ailsu = '5')) order by ano";
				OleDbCommand cmd1 = new OleDbCommand (str, connection2);
				cmd1.Parameters.AddWithValue("@asubj", asubj[k] ?? "");

				OleDbDataReader reader1 = cmd1.ExecuteReader ();
				while(reader1.Read())
				{
					adate.Add(reader1[0].ToString());
					aday.Add(reader1[1].ToString());
					achasi.Add(reader1[2].ToString());
				}
				reader1.Close();

				str = "Select sno, sda, scs, shak, ssub From sco "
					+ "Where (sna = ?) and (shak = '2') order by sno";
				OleDbCommand cmd5 = new OleDbCommand (str, connection);
				cmd5.Parameters.AddWithValue("@sna", asubj[k] ?? "");
				OleDbDataReader reader5 = cmd5.ExecuteReader ();
				// Resetting pos to 0 places the shak '2' pairs above the shak '1' pairs that were
				// just inserted for the same subject.
				pos = 0;

				while(reader5.Read())
				{

					try
					{
					string[] cc = {asubj[k],
									  adate[int.Parse(reader5[0].ToString())].ToString(),
									  aday[int.Parse(reader5[0].ToString())].ToString(),
									  achasi[int.Parse(reader5[0].ToString())].ToString(),
									  reader5[1].ToString(),
									  reader5[2].ToString(),
									  reader5[3].ToString(),
									  reader5[4].ToString()};
					reader5.Read();
					string[] dd = {asubj[k],
									  adate[int.Parse(reader5[0].ToString())].ToString(),
									  aday[int.Parse(reader5[0].ToString())].ToString(),
									  achasi[int.Parse(reader5[0].ToString())].ToString(),
									  reader5[1].ToString(),
									  reader5[2].ToString(),
									  reader5[3].ToString(),
									  reader5[4].ToString()};

					int next_chasi = int.Parse(cc[3])+1;
						if(cc[1] != dd[1] || next_chasi.ToString() != dd[3])
							{
							ListViewItem item = new ListViewItem(cc, -1, Color.Red, Color.White, null);
							listView1.Items.Insert(pos++, item);
							ListViewItem item2 = new ListViewItem(dd, -1, Color.Red, Color.White, null);
							listView1.Items.Insert(pos++, item2);
							}
						}
						catch{}
				}
				reader5.Close();
				adate.Clear(); aday.Clear(); achasi.Clear();

			}

			// Insertions at the top shift every old row's position, so all backgrounds are reset
			// to white before the bands are reapplied.
			set_backcolorw();
			connection.Close();
			connection2.Close();
		}
		
		/// <summary>
		/// Partial refresh for the full view: removes rows of both subjects and reinserts their
		/// blue and red pairs at the top, with the same ordering as update_list.
		/// </summary>
		void update_listall(string subj1, string subj2)
		{
			bool removed = true;
			while(removed)
			{
				removed = false;
				for(int i=0; i<listView1.Items.Count; i++)
				{
					if(listView1.Items[i].Text == subj1 | listView1.Items[i].Text == subj2)
					{
						listView1.Items[i].Remove();
						removed = true;
						break;
					}
				}
			}

			ArrayList adate = new ArrayList();
			ArrayList aday = new ArrayList();
			ArrayList achasi = new ArrayList();

			OleDbConnection connection = new OleDbConnection(ConStr);
			connection.Open();

			OleDbConnection connection2 = new OleDbConnection(ConStr2);
			connection2.Open();

			string str2 = "Select st2 From time_table";
			OleDbCommand cmd2 = new OleDbCommand (str2, connection2);
			OleDbDataReader reader2 = cmd2.ExecuteReader ();
			reader2.Read();
			int ti = int.Parse(reader2[0].ToString()); reader2.Close();

			// The subjects are processed in the order given, so the second argument's rows end up
			// on top.
			string[] asubj = {subj1, subj2};
			for(int k=0; k<asubj.Length; k++)
			{
				string str = "Select adate, aday, achasi From year_table "
							+ "Where (ano < " + ti + ") and (asubj = ?) and ((ailsu = '1') or (ailsu = '5')) order by ano";
				OleDbCommand cmd = new OleDbCommand (str, connection2);
				cmd.Parameters.AddWithValue("@asubj", asubj[k] ?? "");
				OleDbDataReader reader = cmd.ExecuteReader ();
				while(reader.Read())
				{
					adate.Add(reader[0].ToString());
					aday.Add(reader[1].ToString());
					achasi.Add(reader[2].ToString());
				}
				reader.Close();
							
				str = "Select sno, sda, scs, shak, ssub From sco "
					+ "Where (sna = ?) and (shak = '1') order by sno";
				OleDbCommand cmd4 = new OleDbCommand (str, connection);
				cmd4.Parameters.AddWithValue("@sna", asubj[k] ?? "");

				OleDbDataReader reader4 = cmd4.ExecuteReader ();
				int pos = 0;

				while(reader4.Read())
				{

					try
					{
					string[] arow = {asubj[k],
									  adate[int.Parse(reader4[0].ToString())].ToString(),
									  aday[int.Parse(reader4[0].ToString())].ToString(),
									  achasi[int.Parse(reader4[0].ToString())].ToString(),
									  reader4[1].ToString(),
									  reader4[2].ToString(),
									  reader4[3].ToString(),
									  reader4[4].ToString()};
					reader4.Read();
					string[] brow = {asubj[k],
									  adate[int.Parse(reader4[0].ToString())].ToString(),
									  aday[int.Parse(reader4[0].ToString())].ToString(),
									  achasi[int.Parse(reader4[0].ToString())].ToString(),
									  reader4[1].ToString(),
									  reader4[2].ToString(),
									  reader4[3].ToString(),
									  reader4[4].ToString()};

					int next_chasi = int.Parse(arow[3])+1;
						if(arow[1]==brow[1] && next_chasi.ToString()==brow[3])
							{
							ListViewItem item = new ListViewItem(arow, -1, Color.Blue, Color.White, null);
							listView1.Items.Insert(pos++, item);
							ListViewItem item2 = new ListViewItem(brow, -1, Color.Blue, Color.White, null);
							listView1.Items.Insert(pos++, item2);
							}
						else
							{
							ListViewItem item = new ListViewItem(arow, -1, Color.Red, Color.White, null);
							listView1.Items.Insert(pos++, item);
							ListViewItem item2 = new ListViewItem(brow, -1, Color.Red, Color.White, null);
							listView1.Items.Insert(pos++, item2);
							}
						}
					catch{}
					}
					reader4.Close();
					adate.Clear(); aday.Clear(); achasi.Clear();

				str = "Select adate, aday, achasi From year_table "
					+ "Where (ano >= " + ti + ") and (asubj = ?)  and ((ailsu = '1') or (ailsu = '5')) order by ano";
				OleDbCommand cmd1 = new OleDbCommand (str, connection2);
				cmd1.Parameters.AddWithValue("@asubj", asubj[k] ?? "");

				OleDbDataReader reader1 = cmd1.ExecuteReader ();
				while(reader1.Read())
				{
					adate.Add(reader1[0].ToString());
					aday.Add(reader1[1].ToString());
					achasi.Add(reader1[2].ToString());
				}
				reader1.Close();

				str = "Select sno, sda, scs, shak, ssub From sco "
					+ "Where (sna = ?) and (shak = '2') order by sno";
				OleDbCommand cmd5 = new OleDbCommand (str, connection);
				cmd5.Parameters.AddWithValue("@sna", asubj[k] ?? "");
				OleDbDataReader reader5 = cmd5.ExecuteReader ();
				pos = 0;

				while(reader5.Read())
				{

					try
					{
					string[] cc = {asubj[k],
									  adate[int.Parse(reader5[0].ToString())].ToString(),
									  aday[int.Parse(reader5[0].ToString())].ToString(),
									  achasi[int.Parse(reader5[0].ToString())].ToString(),
									  reader5[1].ToString(),
									  reader5[2].ToString(),
									  reader5[3].ToString(),
									  reader5[4].ToString()};
					reader5.Read();
					string[] dd = {asubj[k],
									  adate[int.Parse(reader5[0].ToString())].ToString(),
									  aday[int.Parse(reader5[0].ToString())].ToString(),
									  achasi[int.Parse(reader5[0].ToString())].ToString(),
									  reader5[1].ToString(),
									  reader5[2].ToString(),
									  reader5[3].ToString(),
									  reader5[4].ToString()};

					int next_chasi = int.Parse(cc[3])+1;
						if(cc[1]==dd[1] && next_chasi.ToString() == dd[3])
							{
							ListViewItem item = new ListViewItem(cc, -1, Color.Blue, Color.White, null);
							listView1.Items.Insert(pos++, item);
							ListViewItem item2 = new ListViewItem(dd, -1, Color.Blue, Color.White, null);
							listView1.Items.Insert(pos++, item2);
							}
						else
							{
							ListViewItem item = new ListViewItem(cc, -1, Color.Red, Color.White, null);
							listView1.Items.Insert(pos++, item);
							ListViewItem item2 = new ListViewItem(dd, -1, Color.Red, Color.White, null);
							listView1.Items.Insert(pos++, item2);
							}
						}
						catch{}
				}
				reader5.Close();
				adate.Clear(); aday.Clear(); achasi.Clear();

			}

			set_backcolorw();
			connection.Close();
			connection2.Close();
		}

		/// <summary>
		/// Paints rows 2–3, 6–7, 10–11 and so on LightCyan, so consecutive two-row pairs alternate
		/// white and cyan. Example with 8 rows: rows 2, 3, 6 and 7 are cyan.
		/// </summary>
		void set_backcolor()
		{
			int c = listView1.Items.Count;

			// The condition i < c-1 guarantees that the row after i exists before i is advanced to
			// it. The step of 3 plus the inner increment moves four rows per pass.
			for(int i=2; i<c-1; i+=3)
			{
				listView1.Items[i].BackColor = Color.LightCyan;
				i++;
				listView1.Items[i].BackColor= Color.LightCyan;
				// Stops once the cyan row just set is within four of the end, because no later
				// band would fit there. Example: with c=10 the loop stops after row 7.
				if(i>=c-4)
					break;
			}
		}

		/// <summary>
		/// Same banding as set_backcolor, preceded by a full white reset. It is used after rows
		/// have moved, when existing backgrounds no longer match their positions.
		/// </summary>
		void set_backcolorw()
		{
			int c = listView1.Items.Count;

			for(int i=0; i<c; i++)
			{
				listView1.Items[i].BackColor = Color.White;
			}

			for(int i=2; i<c-1; i+=3)
			{
				listView1.Items[i].BackColor = Color.LightCyan;
				i++;
				listView1.Items[i].BackColor= Color.LightCyan;
				if(i>=c-4)
					break;
			}
		}

		/// <summary>
		/// With HoverSelection on, selection follows the pointer, so this updates the tooltip as
		/// rows are hovered. Multiple or empty selections leave the tooltip unchanged.
		/// </summary>
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(listView1.SelectedItems.Count != 1)
				return;
			// Shows sda and ssub, the fifth and eighth values of the row. ssub has no column, so
			// this tooltip is the only place it appears.
			toolTip1.SetToolTip(listView1, listView1.SelectedItems[0].SubItems[4].Text + " - " + 
				listView1.SelectedItems[0].SubItems[7].Text);
		}

		

		/// <summary>
		/// Switches to the full view. red_only becomes false so that a later set_continue_list
		/// rebuilds instead of patching a list that also has blue rows.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			make_clistall();
			red_only = false;
		}

		/// <summary>
		/// Entry point after two subjects change; only their rows are refreshed when the red-only
		/// view is showing.
		/// </summary>
		public void set_continue_list(string subj1, string subj2)
		{
		
			// The arguments go in swapped, so subj1 is processed last and its rows end up on top.
			// When the full list is showing, the whole red-only list is rebuilt instead, because
			// update_list adds only red rows.
			if(red_only)	
				update_list(subj2, subj1);
			else
			{
				make_clist();
				red_only=true;
			}
		}

		/// <summary>
		/// Sends the clicked row's date (SubItems[1]) and period (SubItems[3]). It reads
		/// SelectedItems[0], so it relies on a row being selected at click time.
		/// </summary>
		private void listView1_Click(object sender, System.EventArgs e)
		{
			conclick(listView1.SelectedItems[0].SubItems[1].Text, listView1.SelectedItems[0].SubItems[3].Text);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components, including the tooltip, are released only on an explicit dispose,
			// not during finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.listView1 = new System.Windows.Forms.ListView();
			this.col0 = new System.Windows.Forms.ColumnHeader();
			this.col1 = new System.Windows.Forms.ColumnHeader();
			this.col2 = new System.Windows.Forms.ColumnHeader();
			this.col3 = new System.Windows.Forms.ColumnHeader();
			this.col4 = new System.Windows.Forms.ColumnHeader();
			this.col5 = new System.Windows.Forms.ColumnHeader();
			this.col6 = new System.Windows.Forms.ColumnHeader();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.col0,
																						this.col1,
																						this.col2,
																						this.col3,
																						this.col4,
																						this.col5,
																						this.col6});
			this.listView1.FullRowSelect = true;
			this.listView1.HoverSelection = true;
			this.listView1.Location = new System.Drawing.Point(3, 15);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(454, 166);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			this.listView1.Click += new System.EventHandler(this.listView1_Click);
			// 
			// col0
			// 
			this.col0.Text = "과목";
			this.col0.Width = 39;
			// 
			// col1
			// 
			this.col1.Text = "날짜";
			this.col1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.col1.Width = 41;
			// 
			// col2
			// 
			this.col2.Text = "요일";
			this.col2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.col2.Width = 39;
			// 
			// col3
			// 
			this.col3.Text = "교시";
			this.col3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.col3.Width = 41;
			// 
			// col4
			// 
			this.col4.Text = "단   원";
			this.col4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.col4.Width = 176;
			// 
			// col5
			// 
			this.col5.Text = "차시";
			this.col5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.col5.Width = 40;
			// 
			// col6
			// 
			this.col6.Text = "학기";
			this.col6.Width = 41;
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(323, 181);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(123, 22);
			this.button1.TabIndex = 1;
			this.button1.Text = "연차시 전체목록보기";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// contsub
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.button1);
			this.Controls.Add(this.listView1);
			this.Name = "contsub";
			this.Size = new System.Drawing.Size(460, 205);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
