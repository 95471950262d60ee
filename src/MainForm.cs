/*
 * Collects three locations (an Eclipse executable, a Cygwin root and an optional ESP IDF folder),
 * checks them, writes two shell scripts into the Cygwin tree and starts Eclipse through Cygwin's
 * login bash from a hidden cmd.exe. cfgRead fills the text boxes from config/cfg.xml when the form
 * loads, and cfgSave writes them back when it closes. If the stored hide flag is 1, loading hides
 * the form and runs the OK handler at once. Btn_OKClick drives the whole sequence: input checks,
 * isFileExist, home folder creation, CreatShell, DoDos and then Close.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Configuration;
namespace esp_tool
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Relative to the Cygwin root and starting with a backslash, so it can be appended to the
		/// root for Windows or turned into an absolute bash path.
		/// </summary>
		private string shell_Path;           //脚本BASH.sh文件路径
		/// <summary>
		/// Relative to the Cygwin root; used both for the script location and for HOME.
		/// </summary>
		private string home_Path = "home\\solrenex";            //主文件路径
		private string cygwin_Path = "";     //cygwin文件路径
		/// <summary>
		/// Sent to cmd.exe as a line of its own, e.g. "D:" for "D:\cygwin", so the shell changes to
		/// that drive before bash runs.
		/// </summary>
		private string cygwinDrive ;        //cygwin文件盘符
		private string eclipse_Path = "";	  //eclipse文件路径
		
		/// <summary>
		/// ApplicationBase ends with a separator, so plain concatenation yields the config folder
		/// under the program folder.
		/// </summary>
		string cfgpath = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "config/cfg.xml"; 
		
		enum Lang{English,Chinese}//语言类型
		Lang lang = Lang.English;
		public MainForm()
		{
			
			InitializeComponent();			
		
		}
		
		//窗体加载
		void MainFormLoad(object sender, EventArgs e)
		{			
			// Cleared before cfgRead, because cfgRead may run the OK handler, which writes errors
			// here.
			lbl_Error.Text = "";
			cfgRead();//读取配置
			//语言
			lbl_CygwinPath.Text ="Cygwin Path:";
			lbl_EclipsePath.Text ="Eclipse Path:";
			lbl_IDFPath.Text="IDF Path:";
			btn_OK.Text = "OK";
			btn_SelectCygwin.Text = "Select";
			btn_SelectEclipse.Text = "Select";
			btn_SelectIDF.Text = "Select";
			cbx_tip.Text="Not Ask";
			lbl_commpany.Text = "Shenzhen SolreNex Technology Co. Ltd";
			this.Text="ESP SDK Development Environment Configuration Tool V0.2";
		}
		//目录选择按钮
		void Button_SelectClick(object sender, EventArgs e)
		{
			
			// All three Select buttons share this handler; the sender's Name picks both the prompt
			// and the target box.
			Button btn = (Button)sender;
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.ShowNewFolderButton = false;
			dialog.RootFolder = Environment.SpecialFolder.MyComputer;
			if(btn.Name == "btn_SelectEclipse")
			{
				dialog.Description = "Select The Eclipse Installation Directory";
			}else if(btn.Name == "btn_SelectCygwin")
			{
				dialog.Description = "Select The Cygwin Installation Directory";
			}else if(btn.Name == "btn_SelectIDF")
			{
				dialog.Description = "Select The ESP IDF Directory";
			}
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				//得到安装目录
				string path = dialog.SelectedPath;
				// An empty selection leaves the box unchanged.
				if(path != "")
				{
					// For Eclipse a folder is picked but the executable inside it is stored:
					// "D:\eclipse" becomes "D:\eclipse\eclipse.exe", which isFileExist checks with
					// File.Exists.
					if(btn.Name == "btn_SelectEclipse")
					{
						//显示到输入框
						tbx_EclipsePath.Text = path + "\\eclipse.exe";
					}else if(btn.Name == "btn_SelectCygwin")
					{
						tbx_CygwinPath.Text = path;
					}else if(btn.Name == "btn_SelectIDF")
					{
						tbx_IDF.Text = path;
					}
				}
			}
		}

		//确定按钮

		void Btn_OKClick(object sender, EventArgs e)
		{
			// An empty Cygwin or Eclipse box returns with no message. Spaces are rejected only for
			// Cygwin and IDF, and they are checked before Trim, so a trailing space also fails.
			lbl_Error.Text = "";
			if (tbx_CygwinPath.Text.Length <= 0)
				return;
			if (tbx_EclipsePath.Text.Length <= 0)
				return;
			if(tbx_CygwinPath.Text.IndexOf(' ')!=-1)
			{
				lbl_Error.Text="Cygwin Path can't have spaces";
				return;
			}
			if(tbx_IDF.Text.IndexOf(' ')!=-1)
			{
				lbl_Error.Text="IDF Path can't have spaces";
				return;
			}
			//获取两个安装目录
			cygwin_Path = tbx_CygwinPath.Text.Trim();
			// isFileExist reads these fields, so they must be set before it runs.
			eclipse_Path = tbx_EclipsePath.Text.Trim();
			

			//部分有效性验证
			//判断是不是有效
			shell_Path = "\\" + home_Path + "\\eclipse.sh";
			// Keeps everything up to and including the last colon as the drive; a path with no
			// colon gives an empty drive line.
			cygwinDrive= cygwin_Path.Substring(0,cygwin_Path.LastIndexOf(":")+1); 

			// On any failed check the error text stays and the method stops before anything is
			// written.
			if(!isFileExist()){return;}
			//如果目录不存在就创建
			if(!System.IO.Directory.Exists(cygwin_Path+"\\"+home_Path))
			{
				// Directory.CreateDirectory also creates any missing parent folders.
				try{
                    System.IO.Directory.CreateDirectory(cygwin_Path+"\\"+home_Path);
			 		}catch(Exception ex)
			 	{
			 		MessageBox.Show("Home Directory Creat Error !"+ex.Message,"Error"); return;
			 	}
			}
			// An empty IDF box passes "", so CreatShell leaves out IDF_PATH. The PATH script goes
			// under etc\profile.d, which a Cygwin login shell sources.
			try{
			if(tbx_IDF.Text=="")
				CreatShell(eclipse_Path,cygwin_Path+shell_Path,"",cygwin_Path+"\\etc\\profile.d\\esp_path.sh");
			else
				CreatShell(eclipse_Path,cygwin_Path+shell_Path,tbx_IDF.Text,cygwin_Path+"\\etc\\profile.d\\esp_path.sh");
			}catch(Exception ex)
			{MessageBox.Show("Script creat error !"+ex.Message,"Error"); return;}
			//部分环境变量设置
			string EnvFirst = "set HOME=/" + home_Path.Replace("\\", "/");
			string EnvSecond = cygwinDrive;		
			// shell_Path begins with a backslash, so the script runs as an absolute path from the
			// root of the login shell, e.g. /home/solrenex/eclipse.sh.
			string EnvThird = "\"" + cygwin_Path + "\\bin\\bash.exe\" --login -i  -c "+ shell_Path.Replace("\\", "/");
			// Hidden before DoDos, which can block for up to three seconds. Close then raises both
			// closing events, and each one saves the config.
			this.Hide();//先隐藏

			//直接启动cygwin
			DoDos(EnvFirst,EnvSecond,EnvThird);		
			Close();
		}
		
		//判断文件是否存在
		//验证有效
		private bool isFileExist()
		{
			//eclipse文件
			if(!File.Exists(eclipse_Path))
			{
				// Checks run in order (Eclipse, bash.exe, IDF), and the first failure sets its
				// message and returns false.
				lbl_Error.Text="Eclipse path error";
				return false;
			}
			//cygwin文件
			if(!File.Exists(cygwin_Path + @"\bin\bash.exe"))
			{
				// A Cygwin root counts as valid only if bin\bash.exe exists under it.
				lbl_Error.Text ="Cygwin path error";
				return false;
			}
			//idf
			if(tbx_IDF.Text!="")
			{
				// The IDF folder is optional, but when given it must exist. It is read from the
				// box, not from a field.
				if(!System.IO.Directory.Exists(tbx_IDF.Text))
				{
					lbl_Error.Text ="esp idf path error";
					return false;
				}
			}
			return true;
		}
		///创建脚本文件
		/// <summary>
		/// idfpath esp idf path
		/// path_filename export the PATH to file
		/// </summary>
		private void CreatShell(string eclipse, string filename,string idfpath,string path_filename)
		{
			//路径
			FileStream fs;
			StreamWriter sw;
			// The profile script is written first. FileMode.Create replaces any old content, and
			// lines end in \n alone so that sh reads them.
			fs = new FileStream(path_filename,FileMode.Create,FileAccess.Write);
			sw = new StreamWriter(fs);
			sw.Flush();
			sw.BaseStream.Seek(0,SeekOrigin.Begin);			
			sw.Write("#!/bin/sh\n");
			
			if(idfpath!="")
			{
				// "E:\esp\esp-idf" gives drive "E" and dir "/esp/esp-idf", so the line is
				// IDF_PATH=/cygdrive/e/esp/esp-idf. With no colon, Substring gets length -1 and
				// throws, which Btn_OKClick shows as a script error.
				string idfDrive = idfpath.Substring(0,idfpath.LastIndexOf(":"));
				string idfDir = idfpath.Replace(idfDrive+":","").Replace("\\","/").Replace(" ","\\ ");
				idfpath = "/cygdrive/"+idfDrive.ToLower() + idfDir;
				sw.Write("export IDF_PATH=" + idfpath+"\n");	
			}			
			// Appends three toolchain bin folders to PATH in every login shell.
			sw.Write("export PATH=$PATH:/opt/xtensa-lx106-elf/bin:/opt/xtensa-esp108-elf/bin:/opt/xtensa-esp32-elf/bin\n");
			sw.Flush();
			sw.Close();
			fs.Close();
			
			//脚本
			fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
			// The second script is the launcher that bash runs with -c.
			sw = new StreamWriter(fs);
			sw.Flush();
			sw.BaseStream.Seek(0, SeekOrigin.Begin);
			sw.Write("#!/bin/sh\n");

			// "D:\Program Files\eclipse\eclipse.exe" becomes exec /cygdrive/d/Program\
			// Files/eclipse/eclipse.exe &, with the space escaped for sh. The trailing & runs
			// Eclipse in the background.
			string eclipseDrive = eclipse.Substring(0,eclipse.LastIndexOf(":"));
			string eclipseFile = eclipse.Replace(eclipseDrive+":","").Replace("\\","/").Replace(" ","\\ ");
			sw.Write("exec /cygdrive/"+eclipseDrive.ToLower()+eclipseFile+" &\n");

			sw.Flush();
			sw.Close();
			fs.Close();
		}
	
		//使用doc命令行
		private void DoDos(string comd1, string comd2, string comd3)
		{
			// The three lines are fed to a windowless cmd.exe as if typed: set HOME, change drive,
			// then run bash. The redirected output is never read.
			Process p = new Process();
			p.StartInfo.FileName = "cmd.exe";
			p.StartInfo.UseShellExecute = false;
			p.StartInfo.RedirectStandardInput = true;
			p.StartInfo.RedirectStandardOutput = true;
			p.StartInfo.RedirectStandardError = true;
			p.StartInfo.CreateNoWindow = true;
			p.Start();
            p.StandardInput.WriteLine(comd1);
			p.StandardInput.WriteLine(comd2);
			p.StandardInput.WriteLine(comd3);
			// Waits at most 3000 ms; Close only frees the handle and leaves cmd.exe and Eclipse
			// running.
			p.WaitForExit(3000);
			if(p != null)
			{
				p.Close();
			}
		}
		
		//读取设置
		public void cfgRead()
		{			
			//判断是不是xml文件存在
			AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE",cfgpath);  
			// OpenMappedExeConfiguration returns an empty configuration when the file is missing,
			// and Save then creates the file.
			Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap{ExeConfigFilename=cfgpath},ConfigurationUserLevel.None);  
			// On first run four keys are added and saved with hide 0. The boxes get defaults: an
			// eclipse or cygwin folder beside the program if one exists, otherwise fixed D: paths.
			if(!File.Exists(cfgpath))
			{
				try{
					config.AppSettings.Settings.Add("eclipse_path","");	
					config.AppSettings.Settings.Add("cygwin_path","");	
					config.AppSettings.Settings.Add("idf_path","");	
					config.AppSettings.Settings.Add("hide","0");
					if(Directory.Exists(AppDomain.CurrentDomain.SetupInformation.ApplicationBase+"eclipse"))
					tbx_EclipsePath.Text=AppDomain.CurrentDomain.SetupInformation.ApplicationBase+"eclipse\\eclipse.exe";
					else
					tbx_EclipsePath.Text="D:\\Program Files\\eclipse\\eclipse.exe";
					if(Directory.Exists(AppDomain.CurrentDomain.SetupInformation.ApplicationBase+"cygwin"))
            		tbx_CygwinPath.Text=AppDomain.CurrentDomain.SetupInformation.ApplicationBase+ "cygwin";	
					else
					tbx_CygwinPath.Text="D:\\cygwin";
					config.Save(ConfigurationSaveMode.Minimal);
				}catch(Exception e)
				{
					Console.Write(e.Message);
				}
			}
			else
			{
				try{
					// If eclipse_path, cygwin_path or hide is missing, the indexer gives null and
					// the outer catch handles it.
					tbx_EclipsePath.Text=config.AppSettings.Settings["eclipse_path"].Value;
					tbx_CygwinPath.Text=config.AppSettings.Settings["cygwin_path"].Value;
					// A file without idf_path gets the key added and saved, and the IDF box stays
					// empty.
					try{
						tbx_IDF.Text=config.AppSettings.Settings["idf_path"].Value;
					}catch(Exception)
					{
						config.AppSettings.Settings.Add("idf_path","");
						config.Save(ConfigurationSaveMode.Minimal);
					}
					// Only the exact value "1" ticks the box.
					cbx_tip.Checked=config.AppSettings.Settings["hide"].Value=="1";
				}catch(Exception e)
				{
					// The message says the config is faulty, defaults will be restored and the
					// program must be restarted. Deleting the file makes the next start take the
					// first-run branch.
					MessageBox.Show("配置文件出错:"+e.Message+"\r\n将恢复默认值！\r\n 请重新启动软件！");
					//直接删除文件
					System.IO.File.Delete(cfgpath);
					Application.ExitThread();
				}
			}
			// Sender and args are null here; Btn_OKClick never reads them.
			if(cbx_tip.Checked)
			{
				this.Hide();
				Btn_OKClick(null,null);//直接启动
			}
			
		}
		private void cfgSave()
		{
			// The file is reopened from disk on each save.
			AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE",cfgpath);  
			Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap{ExeConfigFilename=cfgpath},ConfigurationUserLevel.None);  
			// The indexers assume all four keys exist; a missing key, as after a failed first save,
			// gives null and is written to the console like a failed save.
			try{
				config.AppSettings.Settings["eclipse_path"].Value=tbx_EclipsePath.Text;
				config.AppSettings.Settings["cygwin_path"].Value=tbx_CygwinPath.Text;
				config.AppSettings.Settings["idf_path"].Value=tbx_IDF.Text;	
				config.AppSettings.Settings["hide"].Value=cbx_tip.Checked?"1":"0";	
				// Modified mode writes only the settings that changed.
				config.Save(ConfigurationSaveMode.Modified);
			}catch(Exception e)
			{
				Console.Write(e.Message);
			}
			
		}
		/// <summary>
		/// Saves the current box values on every close, including the Close at the end of
		/// Btn_OKClick.
		/// </summary>
		void MainFormFormClosing(object sender, FormClosingEventArgs e)
		{
			cfgSave();
		}
		/// <summary>
		/// Runs cfgSave a second time, after the form has closed, with the same box values.
		/// </summary>
		void MainFormFormClosed(object sender, FormClosedEventArgs e)
		{
			cfgSave();
		}
		void Cbx_tipCheckedChanged(object sender, EventArgs e)
		{			
			// Once hide is saved as 1, later starts skip the form, so the label tells how to bring
			// it back.
			if(cbx_tip.Checked)
			{
				lbl_Error.Text="delete cfg.xml or modify hide value to 0,if you want show this";
			}else
			{
				lbl_Error.Text="";
			}
		}
		void Lbl_commpanyClick(object sender, EventArgs e)
		{
			// Opens a fixed web address in the default browser through the shell.
			Process.Start("http://www.solrenex.example/");
		}
	}
}
