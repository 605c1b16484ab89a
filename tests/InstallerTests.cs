/*
 * The install wizard (GarveTra) under Xvfb, with the data files it ships beside it: its pages
 * walked in order to the details page, where the product key is refused; behind that check, the
 * install progress page installing the setup source's listed files and the pages after it; and the
 * uninstall, reached from the first page with the product installed, removing what Uninstall.lst
 * lists. A timer on the UI thread acts once on each new top window, as a user would: it fills the
 * page's fields and calls the handler of the button the user would press.
 * The wizard reads some files from Application.StartupPath, which in a test is the runner's folder:
 * they are put there for the walk and taken away after it. The service manager stand-in keeps its
 * state in a temporary folder, and so does Mono's registry unless another test reached it first;
 * the product's key is removed after use either way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.SafariGUILib;
using GarveTra;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
	public class InstallerTests
	{
		static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
		static readonly string State = Path.Combine(Path.GetTempPath(), "garvetra-tests-" + Process.GetCurrentProcess().Id);

		static InstallerTests()
		{
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(State, "registry"));
			Environment.SetEnvironmentVariable("ZAFARI_SERVICES", Path.Combine(State, "services"));
			// As Main does once the language is chosen and its gates have passed, with the setup
			// source shipped beside the program.
			GUIContext.strSetupSource = Path.Combine(Bin, "ZafariTemp");
			InstallStart.strLanguageCulture = "en";
			new GUIContext();
			GUIContext.objDefaultValues = new DefaultValues();
		}

		[Fact]
		public void WizardWalksItsPagesToTheDetailsPageAndRefusesTheKey()
		{
			string root = NewRoot();
			Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Zafari", false);		// the product not installed
			bool back = false;
			var seen = Drive(() =>
			{
				new frmLanguageSelection().ShowDialog();
				DisplayMessage.Show(GallaRia.DotNet.Safari.Language.LanguageManager.getLanguageManager().getString("CardRemoval"), GUIContext.objDefaultValues.InstallerVersionString);
				ShowFirstPage();
			}, (form, name) =>
			{
				switch (name)
				{
					case "frmLanguageSelection": Press(form, "cmdYes_Click"); break;
					case "FrmInstall": Press(form, "imgButtonInstall_Click"); break;
					case "FrmMobileOperator":
						var operators = Field<ComboBox>(form, "flexComboBoxMobile");
						operators.SelectedIndex = operators.FindStringExact("Orange");		// the first in the sorted list
						Press(form, "imgButtonNext_Click"); break;
					case "FrmInstallFolder":
						if (!back)
						{
							// back to the operator page once, where another operator is chosen
							back = true;
							Press(form, "imgButtonBack_Click");
							Form page = Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == "FrmMobileOperator");
							var again = Field<ComboBox>(page, "flexComboBoxMobile");
							again.SelectedIndex = again.FindStringExact("T-Mobile");
							Press(page, "imgButtonNext_Click"); break;
						}
						Field<RadioButton>(form, "rdbOther").Checked = true;
						Field<TextBox>(form, "txtOther").Text = root;
						Press(form, "imgButtonNext_Click"); break;
					case "FrmSystemCheck": Press(form, "imgButtonNext_Click"); break;
					case "FrmDetails":
						Field<TextBox>(form, "txtK1").Text = "ABCDE";
						Field<TextBox>(form, "txtK2").Text = "FGHIJ";
						Field<TextBox>(form, "txtK3").Text = "KLMNO";
						Field<TextBox>(form, "txtK4").Text = "PQRS";
						Field<TextBox>(form, "txtEmail").Text = "user@example.com";
						Press(form, "imgButtonNext_Click"); break;
					default:
						// Messages: the screen check may report a non-critical issue, accepted with Ok.
						Answer(form, "Ok");
						return !name.EndsWith("Invalid key");
				}
				return true;
			});
			Assert.Equal(new[] { "frmLanguageSelection", "FrmInstall", "FrmMobileOperator", "FrmInstallFolder", "FrmInstallFolder", "FrmSystemCheck", "FrmDetails", "Message: Invalid key" },
				seen.Where(s => !s.StartsWith("Message") || s.EndsWith("key")).ToArray());
			Assert.Equal("T-Mobile", GUIContext.objInstallerConfig[4].PropertyValue);
			Assert.Equal(root, GUIContext.objInstallerConfig[9].PropertyValue);
			Assert.False(Directory.Exists(Path.Combine(root, "Zafari")));
		}

		[Fact]
		public void FolderPageOffersANonEmptyDefaultFolderAndTakesIt()
		{
			new FrmInstall().Dispose();		// reads DefaultValues.XML into the installer config: no folder chosen yet
			string offered = null;
			var seen = Drive(() => new FrmInstallFolder().ShowDialog(), (form, name) =>
			{
				if (name != "FrmInstallFolder")
					return false;
				offered = Field<TextBox>(form, "txtDefault").Text;
				Press(form, "imgButtonNext_Click");		// with Default checked
				return true;
			});
			Assert.Equal(new[] { "FrmInstallFolder", "FrmSystemCheck" }, seen.Take(2).ToArray());
			Assert.NotEqual("", offered);
			Assert.Equal(offered, GUIContext.objInstallerConfig[9].PropertyValue);
		}

		[Fact]
		public void InstallCopiesTheListedFilesAndWritesTheLogAndStandardProfiles()
		{
			string root = NewRoot();
			string zafari = Install(root);
			foreach (string file in new[] { "AppData.xml", "profiles/StdProfiles.xml", "profiles/predefined/GPRS/Vodafone.xml", "Skins/default/Images.xml", "Uninstall.bat" })
				Assert.True(File.Exists(Path.Combine(zafari, file)), file);
			string[] log = File.ReadAllLines(Path.Combine(zafari, "Uninstall.lst"));
			Assert.Equal(new[] { root + "\\Zafari\\", "Professional", "[ROOT]", "[DIR]" }, log.Skip(1).Take(4).ToArray());
			Assert.Contains(root + "\\Zafari\\profiles\\predefined\\GPRS", log);
			Assert.Contains(root + "\\Zafari\\AppData.xml", log);
			Assert.DoesNotContain(root + "\\Zafari\\Uninstall.bat", log);
			Assert.Equal("[END]", log.Last());
			// FrmConfigDone.SetProfile: the chosen operator's profile becomes the standard GPRS profile.
			string std = File.ReadAllText(Path.Combine(zafari, "profiles/StdProfiles.xml"));
			Assert.Contains("Bearer=\"GPRS\"", std);
			Assert.Contains("Vodafone.xml", std);
			Assert.Contains("Zafari\\ZPopSrv.exe", File.ReadAllText(Path.Combine(State, "services", "ZPopSrv")));
		}

		[Fact]
		public void UninstallFromTheFirstPageRemovesWhatUninstallListLists()
		{
			string root = NewRoot();
			string zafari = Install(root);
			// FrmRestart's registry write, which ends the install.
			GUIContext.WriteRegEntries("Zafari Mobile", root, "Professional", "", 1);
			List<string> seen;
			bool productKeyLeft;
			try
			{
				seen = Drive(ShowFirstPage, (form, name) =>
				{
					switch (name)
					{
						case "FrmInstall": Press(form, "imgButtonInstall_Click"); break;
						case "frmNewUninstall": Press(form, "imgButtonNext_Click"); break;
						case "FrmMobileOperator": return false;		// the install goes on after the removal
						default: Answer(form, "Yes"); break;		// removal confirmed
					}
					return true;
				});
			}
			finally
			{
				// The registry may be this machine's, shared with other runs: nothing is left in it.
				productKeyLeft = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Zafari") != null;
				Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Zafari", false);
			}
			Assert.Equal(new[] { "FrmInstall", "Message: Uninstall confirm", "frmNewUninstall", "FrmMobileOperator" }, seen.ToArray());
			Assert.False(Directory.Exists(zafari), string.Join(", ", Directory.Exists(zafari) ? Directory.GetFileSystemEntries(zafari, "*", SearchOption.AllDirectories) : new string[0]));
			Assert.False(productKeyLeft);
			Assert.False(File.Exists(Path.Combine(State, "services", "ZPopSrv")));
		}

		[Fact]
		public void UninstallRunsItsScriptWhenTheInstallRootIsNamedLikeTheProduct()
		{
			string root = Path.Combine(NewRoot(), "Zafari");
			string zafari = Install(root);
			GUIContext.WriteRegEntries("Zafari Mobile", root, "Professional", "", 1);
			List<string> seen;
			try
			{
				seen = Drive(ShowFirstPage, (form, name) =>
				{
					switch (name)
					{
						case "FrmInstall": Press(form, "imgButtonInstall_Click"); break;
						case "frmNewUninstall": Press(form, "imgButtonNext_Click"); break;
						case "FrmMobileOperator": return false;
						default: Answer(form, "Yes"); break;
					}
					return true;
				});
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Zafari", false);
			}
			// frmNewUninstall: the script lies in the install folder's parent, here the root itself.
			Assert.Equal(new[] { "FrmInstall", "Message: Uninstall confirm", "frmNewUninstall", "FrmMobileOperator" }, seen.ToArray());
			Assert.False(Directory.Exists(zafari));
		}

		static string NewRoot()
		{
			string root = Path.Combine(State, Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(root);
			return root;
		}

		/// <summary>
		/// The pages after the key check, as the licence page's Install leaves them: the install
		/// progress page, then no e-mail set-up, Finish, and the last page closed without a restart.
		/// </summary>
		static string Install(string root)
		{
			new FrmInstall().Dispose();		// reads DefaultValues.XML into the installer config
			GUIContext.objInstallerConfig[4].PropertyValue = "Vodafone";
			GUIContext.objInstallerConfig[9].PropertyValue = root;
			GUIContext.objInstallerConfig[11].PropertyValue = "user";
			GUIContext.objInstallerConfig[16].PropertyValue = "user@example.com";
			Drive(() => new FrmInstallProgress().ShowDialog(), (form, name) =>
			{
				if (name == "FrmComplete") Press(form, "imgButtonNo_Click");
				else if (name == "FrmConfigDone") Press(form, "imgButtonFinish_Click");
				else if (name == "FrmInstallProgress")		// the user's click on the page activates it
					typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
				else return false;
				return true;
			});
			return Path.Combine(root, "Zafari");
		}

		static void ShowFirstPage()
		{
			new FrmInstall().ShowDialog();
		}

		/// <summary>
		/// Shows the first window and, every 100 ms, hands each new top visible window once to act,
		/// which returns false when the walk is over: every open window is then closed. Returns the
		/// windows seen, messages as "Message: text".
		/// </summary>
		static List<string> Drive(Action show, Func<Form, string, bool> act)
		{
			var seen = new List<string>();
			var handled = new HashSet<Form>();
			var deadline = DateTime.Now.AddSeconds(90);
			var startupFiles = new[] { "Predefined.Xml", "qMark.gif" }.Select(f => Path.Combine(Application.StartupPath, f)).Where(f => !File.Exists(f)).ToList();
			foreach (string file in startupFiles)
				File.Copy(Path.Combine(Bin, Path.GetFileName(file)), file);
			InstallStart.frmMdi = new frmBackGround();
			var timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f != InstallStart.frmMdi);
				if (DateTime.Now > deadline)
				{
					seen.Add("Timeout");
					CloseAll();
				}
				if (top == null || !handled.Add(top))
					return;
				string name = top.GetType() == typeof(RoundForm) ? "Message: " + top.Controls.OfType<TextBox>().First().Text
					: top.GetType().Name == "MessageBoxForm" ? "MessageBox: " + top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(top)
					: top.GetType().Name;
				seen.Add(name);
				top.BeginInvoke((MethodInvoker)(() =>
				{
					bool goOn;
					try { goOn = act(top, name); }
					catch (Exception ex) { seen.Add("Error: " + ex); goOn = false; }
					if (!goOn)
						CloseAll();
				}));
			};
			try
			{
				timer.Start();
				show();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
				InstallStart.frmMdi.Dispose();
				foreach (string file in startupFiles)
					File.Delete(file);
			}
			return seen;
		}

		static void CloseAll()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().Where(f => f != InstallStart.frmMdi).ToList())
				form.Close();
		}

		static void Press(Form form, string handler)
		{
			form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
		}

		/// <summary>
		/// Presses the message's button with this caption.
		/// </summary>
		static void Answer(Form message, string caption)
		{
			ImgButton button = message.Controls.OfType<ImgButton>().First(b => b.Caption == caption);
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
		}

		static T Field<T>(Form form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}
	}
}
