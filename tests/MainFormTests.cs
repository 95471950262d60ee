/*
 * Starts MainForm in a fresh temporary working folder and checks what it shows, what it saves to
 * config/cfg.xml, which messages it reports and what it writes and runs when OK is pressed. SetUp
 * lays down an empty eclipse.exe, a bash.exe script that writes its HOME and arguments to a file
 * named trace, and an idf folder, all under their Windows path names. Each test then reads the
 * form's private controls by reflection. TearDown disposes every open form, removes the folder and
 * puts back whatever cfg.xml was there before.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using NUnit.Framework;

namespace esp_tool.Tests
{
	/// <summary>
	/// Drives the real MainForm as Program.Main creates it, in a temporary working folder that
	/// holds the user's Eclipse, Cygwin and IDF under their Windows names. stubs/ is on PATH.
	/// </summary>
	[TestFixture, RequiresSTA]
	public class MainFormTests
	{
		/// <summary>
		/// Base folder of the test run; the tool's config file and the eclipse folder it looks for
		/// beside the exe both sit under it.
		/// </summary>
		static readonly string AppBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
		static readonly string CfgPath = AppBase + "config/cfg.xml";
		const string Eclipse = @"D:\Program Files\eclipse\eclipse.exe";
		const string PathLine = "export PATH=$PATH:/opt/xtensa-lx106-elf/bin:/opt/xtensa-esp108-elf/bin:/opt/xtensa-esp32-elf/bin\n";
		string savedCfg, oldDir, work;

		[SetUp]
		public void SetUp()
		{
			// Any existing cfg.xml is kept and then deleted so every test begins as a first start;
			// TearDown writes it back.
			savedCfg = File.Exists(CfgPath) ? File.ReadAllText(CfgPath) : null;
			File.Delete(CfgPath);
			oldDir = Environment.CurrentDirectory;
			work = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(work);
			Environment.CurrentDirectory = work;
			File.WriteAllText(Eclipse, "");
			// Stub for Cygwin's bash; Launch waits for the trace file it writes, and tests compare
			// that file's single line.
			File.WriteAllText(@"D:\cygwin\bin\bash.exe", "#!/bin/sh\necho \"$HOME $*\" > trace\n");
			// Without execute permission the stub could not be started.
			Mono.Unix.Native.Syscall.chmod(@"D:\cygwin\bin\bash.exe", Mono.Unix.Native.FilePermissions.ACCESSPERMS);
			Directory.CreateDirectory(@"D:\esp\idf");
		}

		[TearDown]
		public void TearDown()
		{
			// The list is copied first because disposing a form removes it from OpenForms during
			// the loop.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				form.Dispose();
			Environment.CurrentDirectory = oldDir;
			Directory.Delete(work, true);
			if (savedCfg != null)
				File.WriteAllText(CfgPath, savedCfg);
			else
				File.Delete(CfgPath);
		}

		static MainForm Start()
		{
			// Show plus DoEvents lets the form run its load logic, which may already launch or
			// show a message box.
			MainForm form = new MainForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		static T Get<T>(MainForm form, string name)
		{
			// Reads a private instance field; an unknown name makes GetField return null, so the
			// test fails with NullReferenceException.
			return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static string Text(MainForm form, string name)
		{
			return Get<Control>(form, name).Text;
		}

		static Dictionary<string, string> Settings()
		{
			// An add element with no value attribute maps to ""; a repeated key makes ToDictionary
			// throw.
			return XDocument.Load(CfgPath).Descendants("add").ToDictionary(a => (string)a.Attribute("key"), a => (string)a.Attribute("value") ?? "");
		}

		/// <summary>
		/// Depth-first walk that yields each control before its descendants, so dialogs can be
		/// searched at any nesting depth.
		/// </summary>
		static IEnumerable<Control> All(Control parent)
		{
			foreach (Control child in parent.Controls) {
				yield return child;
				foreach (Control grandchild in All(child))
					yield return grandchild;
			}
		}

		/// <summary>Presses OK and waits for the launch through cmd.exe to leave the trace of bash.exe.</summary>
		static string Launch(MainForm form)
		{
			// A form that already launched on its own is disposed, so only the waiting is done.
			if (!form.IsDisposed)
				Get<Button>(form, "btn_OK").PerformClick();
			// Waits at most 50 × 100 ms = 5 s; if trace never appears ReadAllText throws.
			for (int i = 0; i < 50 && !File.Exists("trace"); i++)
				Thread.Sleep(100);
			return File.ReadAllText("trace");
		}

		[Test]
		public void FirstStartShowsTheFormAndWritesTheDefaults()
		{
			MainForm form = Start();
			Assert.AreEqual("ESP SDK Development Environment Configuration Tool V0.2", form.Text);
			string[] names = { "lbl_EclipsePath", "lbl_CygwinPath", "lbl_IDFPath", "btn_SelectEclipse", "btn_SelectCygwin", "btn_SelectIDF", "cbx_tip", "btn_OK", "lbl_commpany" };
			string[] texts = { "Eclipse Path:", "Cygwin Path:", "IDF Path:", "Select", "Select", "Select", "Not Ask", "OK", "Shenzhen SolreNex Technology Co. Ltd" };
			Assert.AreEqual(texts, names.Select(n => Text(form, n)).ToArray());
			Assert.AreEqual(Eclipse, Text(form, "tbx_EclipsePath"));
			Assert.AreEqual(@"D:\cygwin", Text(form, "tbx_CygwinPath"));
			// The saved paths stay empty even though the text boxes show the detected defaults.
			Assert.AreEqual(new Dictionary<string, string> { { "eclipse_path", "" }, { "cygwin_path", "" }, { "idf_path", "" }, { "hide", "0" } }, Settings());

			// Where config/ cannot be written the defaults are still filled and closing does not fail.
			form.Dispose();
			// config/ is replaced by a plain file of the same name, so cfg.xml cannot be created;
			// the directory must be empty before the non-recursive delete.
			File.Delete(CfgPath);
			Directory.Delete(AppBase + "config");
			File.WriteAllText(AppBase + "config", "");
			try {
				form = Start();
				Assert.AreEqual(Eclipse, Text(form, "tbx_EclipsePath"));
				form.Close();
				Assert.IsTrue(form.IsDisposed);
			} finally {
				File.Delete(AppBase + "config");
				Directory.CreateDirectory(AppBase + "config");
			}
		}

		[Test]
		public void FirstStartLooksForEclipseAndCygwinBesideTheExe()
		{
			Directory.CreateDirectory(AppBase + "eclipse");
			Directory.CreateDirectory("cygwin");
			try {
				MainForm form = Start();
				// An eclipse folder beside the exe wins over the default path, while a cygwin
				// folder in the working folder leaves D:\cygwin in place.
				Assert.AreEqual(AppBase + @"eclipse\eclipse.exe", Text(form, "tbx_EclipsePath"));
				Assert.AreEqual(@"D:\cygwin", Text(form, "tbx_CygwinPath"));
			} finally {
				Directory.Delete(AppBase + "eclipse");
			}
		}

		[Test]
		public void SelectFillsThePickedFolder()
		{
			MainForm form = Start();
			string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			Assert.AreEqual("Select The Eclipse Installation Directory", Pick(form, "btn_SelectEclipse"));
			// The Eclipse box gets the picked folder plus \eclipse.exe, while the Cygwin box gets
			// the folder alone.
			Assert.AreEqual(home + @"\eclipse.exe", Text(form, "tbx_EclipsePath"));
			Assert.AreEqual("Select The Cygwin Installation Directory", Pick(form, "btn_SelectCygwin"));
			Assert.AreEqual(home, Text(form, "tbx_CygwinPath"));
		}

		/// <summary>Presses a Select button, picks the Personal folder in the dialog and returns its description.</summary>
		static string Pick(MainForm form, string button)
		{
			string description = null;
			// The timer is armed before the click because the dialog is modal: PerformClick does
			// not return until the dialog closes, and the timer ticks while the dialog runs.
			OnDialog(dialog => {
				description = All(dialog).OfType<Label>().Single().Text;
				TreeView tree = All(dialog).OfType<TreeView>().Single();
				// Picks the child named Personal under the first root node.
				tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Personal");
				All(dialog).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
			});
			Get<Button>(form, button).PerformClick();
			return description;
		}

		/// <summary>Runs the action on the first dialog that opens over the MainForm.</summary>
		static void OnDialog(Action<Form> action)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate {
				// Keeps polling every 100 ms until some form other than MainForm is open; stopping
				// before the action makes it run only once.
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is MainForm));
				if (dialog == null)
					return;
				timer.Stop();
				action(dialog);
			};
			timer.Start();
		}

		[Test]
		public void ClosingSavesTheSettingsAndTheNextStartAsksAgainOnAWrongPath()
		{
			MainForm form = Start();
			Get<TextBox>(form, "tbx_EclipsePath").Text = @"D:\eclipse\eclipse.exe";
			Get<TextBox>(form, "tbx_CygwinPath").Text = @"D:\cygwin";
			Get<TextBox>(form, "tbx_IDF").Text = @"D:\esp\idf";
			Get<CheckBox>(form, "cbx_tip").Checked = true;
			// Ticking Not Ask shows this hint right away.
			Assert.AreEqual("delete cfg.xml or modify hide value to 0,if you want show this", Text(form, "lbl_Error"));
			form.Close();
			Assert.AreEqual(new Dictionary<string, string> { { "eclipse_path", @"D:\eclipse\eclipse.exe" }, { "cygwin_path", @"D:\cygwin" }, { "idf_path", @"D:\esp\idf" }, { "hide", "1" } }, Settings());

			form = Start();
			Assert.AreEqual(@"D:\eclipse\eclipse.exe", Text(form, "tbx_EclipsePath"));
			Assert.AreEqual(@"D:\cygwin", Text(form, "tbx_CygwinPath"));
			Assert.AreEqual(@"D:\esp\idf", Text(form, "tbx_IDF"));
			Assert.IsTrue(Get<CheckBox>(form, "cbx_tip").Checked);
			// With hide saved as 1 the next start checks the saved paths; D:\eclipse\eclipse.exe
			// does not exist, so the form stays open with an error.
			Assert.AreEqual("Eclipse path error", Text(form, "lbl_Error"));
			Assert.IsTrue(form.Visible);
		}

		[Test]
		public void AnOlderFileGetsIdfPathAndABrokenOneIsDeleted()
		{
			File.WriteAllText(CfgPath, "<configuration><appSettings><add key=\"eclipse_path\" value=\"\" /><add key=\"cygwin_path\" value=\"\" /><add key=\"hide\" value=\"0\" /></appSettings></configuration>");
			Start();
			// A file without idf_path is accepted and gains the key with an empty value.
			Assert.AreEqual("", Settings()["idf_path"]);

			// An appSettings element with no entries counts as broken: a message box appears,
			// OnDialog closes it, and the file is removed.
			File.WriteAllText(CfgPath, "<configuration><appSettings /></configuration>");
			bool reported = false;
			OnDialog(box => {
				reported = true;
				box.Close();
			});
			Start();
			Assert.IsTrue(reported);
			Assert.IsFalse(File.Exists(CfgPath));
		}

		[Test]
		public void OkWritesTheScriptsAndLaunchesEclipseThroughCygwin()
		{
			MainForm form = Start();
			Get<TextBox>(form, "tbx_IDF").Text = @"D:\esp\idf";
			// Bash is started with HOME set to the Cygwin home folder and asked to run eclipse.sh
			// there.
			Assert.AreEqual("/home/solrenex --login -i -c /home/solrenex/eclipse.sh\n", Launch(form));
			Assert.IsTrue(Directory.Exists(@"D:\cygwin\home\solrenex"));
			// D:\esp\idf becomes /cygdrive/d/esp/idf, and the toolchain PATH line follows.
			Assert.AreEqual("#!/bin/sh\nexport IDF_PATH=/cygdrive/d/esp/idf\n" + PathLine, File.ReadAllText(@"D:\cygwin\etc\profile.d\esp_path.sh"));
			// The space in Program Files is escaped with a backslash so the shell reads one path.
			Assert.AreEqual("#!/bin/sh\nexec /cygdrive/d/Program\\ Files/eclipse/eclipse.exe &\n", File.ReadAllText(@"D:\cygwin\home\solrenex\eclipse.sh"));
			Assert.IsTrue(form.IsDisposed);
		}

		[Test]
		public void NotAskLaunchesByItselfWithoutAnIdfFolder()
		{
			MainForm form = Start();
			Get<CheckBox>(form, "cbx_tip").Checked = true;
			form.Close();
			form = Start();
			Assert.AreEqual("/home/solrenex --login -i -c /home/solrenex/eclipse.sh\n", Launch(form));
			// An empty IDF box leaves out the IDF_PATH line.
			Assert.AreEqual("#!/bin/sh\n" + PathLine, File.ReadAllText(@"D:\cygwin\etc\profile.d\esp_path.sh"));
			Assert.IsTrue(form.IsDisposed);
		}

		[Test]
		public void OkReportsAWrongPathAndWritesNothing()
		{
			MainForm form = Start();
			// Each row holds Eclipse, Cygwin and IDF text and the error expected after OK; the
			// first row, with an empty Cygwin path, expects no message at all.
			string[][] cases = {
				new[] { Eclipse, "", "", "" },
				new[] { Eclipse, @"D:\cyg win", "", "Cygwin Path can't have spaces" },
				new[] { Eclipse, @"D:\cygwin", @"D:\esp idf", "IDF Path can't have spaces" },
				new[] { @"D:\eclipse.exe", @"D:\cygwin", "", "Eclipse path error" },
				new[] { Eclipse, @"E:\cygwin", "", "Cygwin path error" },
				new[] { Eclipse, @"D:\cygwin", @"D:\idf", "esp idf path error" },
				new[] { Eclipse, work + "/cygwin", "", "Cygwin path error" },
			};
			foreach (string[] c in cases) {
				Get<TextBox>(form, "tbx_EclipsePath").Text = c[0];
				Get<TextBox>(form, "tbx_CygwinPath").Text = c[1];
				Get<TextBox>(form, "tbx_IDF").Text = c[2];
				Get<Button>(form, "btn_OK").PerformClick();
				// The Cygwin value is passed as the failure message to tell which row failed.
				Assert.AreEqual(c[3], Text(form, "lbl_Error"), c[1]);
				// SetUp made exactly three entries in the working folder, so any other count means
				// OK wrote or created something.
				Assert.AreEqual(3, Directory.GetFileSystemEntries(".").Length, c[3]);
			}
			Assert.IsTrue(form.Visible);
		}
	}
}
