/*
 * Tests a contsub control against two small SQLite databases that each test builds afresh. The
 * constructor creates both schemas from the scon.sql and year_table.sql scripts, fills year_table
 * with lessons and sco with units, and then hosts a real contsub in a shown form. The helpers sql,
 * lesson and sco write rows straight through Mono.Data.Sqlite. rows and click_button read and
 * drive the control's single ListView and Button. Protected or private members (OnClick, OnPaint,
 * toolTip1) are reached through reflection, and Dispose puts the working directory back and
 * deletes the folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;
using contsub_com;

namespace contsub_tests
{
	/// <summary>
	/// Each test makes both databases in a folder of its own, makes it the working directory and
	/// hosts a real contsub in a form. The tests of this class run one at a time.
	/// </summary>
	public class contsub_tests : IDisposable
	{
		/// <summary>
		/// Kept so Dispose can restore it, because the constructor changes the process-wide working
		/// directory.
		/// </summary>
		string old_dir = Environment.CurrentDirectory;
		/// <summary>
		/// A random name gives each test a folder of its own, so no database outlives its test.
		/// </summary>
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Form form = new Form();
		contsub con;
		ListView list;

		// The red pairs of the data below, in make_clist's order: subject, then term, then sno.
		static readonly string[] red_list = {
			"국 3/3 1 1 Red", "국 3/4 2 1 Red", "국 9/1 1 2 Red", "국 9/2 2 2 Red",
			"사 3/5 2 1 Red", "사 3/5 4 1 Red", "수 3/7 1 1 Red", "수 3/9 3 1 Red"};

		public contsub_tests()
		{
			// The scripts sit beside the test assembly, and BaseDirectory does not follow changes
			// to the working directory.
			string schema = AppDomain.CurrentDomain.BaseDirectory;
			Directory.CreateDirectory(dir);
			// This must come before the sql calls, because their relative file names resolve
			// against the working directory and so land in dir.
			Environment.CurrentDirectory = dir;
			sql("scon.mdb", File.ReadAllText(Path.Combine(schema, "scon.sql")));
			sql("year_table.mdb", File.ReadAllText(Path.Combine(schema, "year_table.sql")));
			sql("year_table.mdb", "insert into time_table values (?)", 100);

			// 국, term 1: sno 0-1 back to back, 2-3 not; the ailsu '2' lesson is not counted.
			lesson(1, "3/2", "1", "국", "1");
			lesson(2, "3/2", "2", "국", "1");
			lesson(3, "3/3", "1", "국", "2");
			lesson(4, "3/3", "1", "국", "1");
			lesson(5, "3/4", "2", "국", "5");
			// 국, term 2: sno 0-1 not, 2-3 back to back.
			lesson(101, "9/1", "1", "국", "1");
			lesson(102, "9/2", "2", "국", "1");
			lesson(103, "9/3", "5", "국", "1");
			lesson(104, "9/3", "6", "국", "1");
			lesson(10, "3/5", "2", "사", "1");
			lesson(11, "3/5", "4", "사", "1");
			lesson(12, "3/6", "4", "사", "1");
			lesson(20, "3/7", "1", "수", "1");
			lesson(21, "3/9", "3", "수", "1");
			// 국's sno 4 has no lesson in either term, and 사's sno 2 no partner.
			sco("국", "1", 5);
			sco("국", "2", 5);
			sco("사", "1", 3);
			sco("수", "1", 2);

			// The control is created only after both databases are filled, since the creation test
			// reads its list with no further call.
			con = new contsub();
			// Single throws unless the control holds exactly one ListView.
			list = con.Controls.OfType<ListView>().Single();
			form.Controls.Add(con);
			form.Show();
		}

		public void Dispose()
		{
			form.Dispose();
			Environment.CurrentDirectory = old_dir;
			Directory.Delete(dir, true);
		}

		static void sql(string file, string text, params object[] values)
		{
			// Without FailIfMissing, the first call for a file creates it. Each statement gets its
			// own connection, which is closed before the next statement runs.
			using(SqliteConnection connection = new SqliteConnection("Data Source=" + file))
			{
				connection.Open();
				SqliteCommand cmd = new SqliteCommand(text, connection);
				foreach(object value in values)
					cmd.Parameters.Add(new SqliteParameter(null, value));
				cmd.ExecuteNonQuery();
			}
		}

		static void lesson(int ano, string adate, string achasi, string asubj, string ailsu)
		{
			// The third column always gets an empty string. The other five take the arguments in
			// order.
			sql("year_table.mdb", "insert into year_table values (?, ?, '', ?, ?, ?)", ano, adate, achasi, asubj, ailsu);
		}

		static void sco(string sna, string shak, int count)
		{
			// This writes sno 0 to count-1. For example, sco("사", "1", 3) gives sno 0, 1 and 2
			// with subtitles "소제목 0" to "소제목 2", and each row is numbered sno+1.
			for(int sno=0; sno<count; sno++)
				sql("scon.mdb", "insert into sco values (?, ?, ?, ?, ?, ?)", sno, sna, shak, sna + " 단원", (sno+1).ToString(), "소제목 " + sno);
		}

		// Subject, date, period, term and color of every row.
		string[] rows()
		{
			// Sub-items 1, 3 and 6 hold the date, the period and the term. ForeColor.Name gives
			// "Red" or "Blue" for these named colors.
			return list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text + " " + i.SubItems[3].Text
				+ " " + i.SubItems[6].Text + " " + i.ForeColor.Name).ToArray();
		}

		void click_button()
		{
			// PerformClick raises Click just as a user's click would.
			con.Controls.OfType<Button>().Single().PerformClick();
		}

		[Fact]
		public void creation_lists_the_pairs_that_are_not_back_to_back()
		{
			Assert.Equal(red_list, rows());
		}

		[Fact]
		public void button_lists_every_pair_blue_or_red()
		{
			click_button();
			Assert.Equal(new string[] {
				"국 3/2 1 1 Blue", "국 3/2 2 1 Blue", "국 3/3 1 1 Red", "국 3/4 2 1 Red",
				"국 9/1 1 2 Red", "국 9/2 2 2 Red", "국 9/3 5 2 Blue", "국 9/3 6 2 Blue",
				"사 3/5 2 1 Red", "사 3/5 4 1 Red", "수 3/7 1 1 Red", "수 3/9 3 1 Red"}, rows());
		}

		[Fact]
		public void every_second_pair_is_shaded()
		{
			// The shading changes with every pair of rows: two white, then two light cyan.
			Color[] expected = {Color.White, Color.White, Color.LightCyan, Color.LightCyan,
								   Color.White, Color.White, Color.LightCyan, Color.LightCyan};
			Assert.Equal(expected, list.Items.Cast<ListViewItem>().Select(i => i.BackColor).ToArray());
			con.set_continue_list("국", "수");
			// The pattern stays the same after reordering, so the shading goes by row position and
			// not by subject.
			Assert.Equal(expected, list.Items.Cast<ListViewItem>().Select(i => i.BackColor).ToArray());
		}

		[Fact]
		public void set_continue_list_replaces_the_two_subjects_on_top()
		{
			con.set_continue_list("국", "수");
			Assert.Equal(new string[] {
				"국 9/1 1 2 Red", "국 9/2 2 2 Red", "국 3/3 1 1 Red", "국 3/4 2 1 Red",
				"수 3/7 1 1 Red", "수 3/9 3 1 Red", "사 3/5 2 1 Red", "사 3/5 4 1 Red"}, rows());
			// 사 has an odd number of rows, so its last one is left without a partner.
			con.set_continue_list("사", "수");
			Assert.Equal(new string[] {
				"사 3/5 2 1 Red", "사 3/5 4 1 Red", "수 3/7 1 1 Red", "수 3/9 3 1 Red",
				"국 9/1 1 2 Red", "국 9/2 2 2 Red", "국 3/3 1 1 Red", "국 3/4 2 1 Red"}, rows());
		}

		[Fact]
		public void set_continue_list_after_the_button_rebuilds_the_red_list()
		{
			click_button();
			con.set_continue_list("국", "수");
			Assert.Equal(red_list, rows());
		}

		[Fact]
		public void clicking_a_row_raises_conclick_with_its_date_and_period()
		{
			string got = null;
			con.conclick += delegate(string adate, string achasi) { got = adate + " " + achasi; };
			list.Items[2].Selected = true;
			// OnClick is protected, so it is invoked by reflection. Item 2 of red_list is "국 9/1 1
			// 2", hence "9/1 1".
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] {EventArgs.Empty});
			Assert.Equal("9/1 1", got);
		}

		[Fact]
		public void selecting_a_row_shows_its_unit_and_subtitle()
		{
			// Item 5 is the second 사 row, sno 1, so its subtitle is "소제목 1".
			list.Items[5].Selected = true;
			ToolTip tip = (ToolTip)typeof(contsub).GetField("toolTip1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(con);
			Assert.Equal("사 단원 - 소제목 1", tip.GetToolTip(list));
		}

		[Fact]
		public void paint_draws_title_legend_and_band()
		{
			Bitmap bmp = new Bitmap(con.Width, con.Height);
			using(Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				typeof(contsub).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(con, new object[] {new PaintEventArgs(g, con.ClientRectangle)});
			}
			// any(x0, y0, x1, y1, f) is true if some pixel in [x0,x1)×[y0,y1) satisfies f.
			Func<int, int, int, int, Func<Color, bool>, bool> any = (x0, y0, x1, y1, f) =>
				Enumerable.Range(x0, x1 - x0).Any(x => Enumerable.Range(y0, y1 - y0).Any(y => f(bmp.GetPixel(x, y))));
			Assert.True(any(170, 1, 450, 14, c => c.B > 100 && c.R < 60 && c.G < 60));
			Assert.True(any(5, 185, 310, 198, c => c.R > 200 && c.G < 60 && c.B < 60));
			// The two single pixels are compared through ToArgb, because Color equality would also
			// compare the names.
			Assert.Equal(Color.DarkBlue.ToArgb(), bmp.GetPixel(385, 192).ToArgb());
			Assert.Equal(Color.LightSteelBlue.ToArgb(), bmp.GetPixel(385, 178).ToArgb());
		}
	}
}
