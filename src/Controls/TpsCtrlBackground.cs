/*
 * Lets the user pick a GIF as the pendant background or revert to the default, and shows the
 * chosen path along with its stored form when the two differ. The constructor loads localized
 * texts, builds the labels and two menu items, then fills them from the settings through
 * _initSettings. Browse opens a file dialog whose Closed handler writes the choice into _target,
 * and Default restores the placeholder text. ActionItem_Click hands the label's path to the site
 * object cast to ITafMisc and writes the path to the settings only if that call succeeds; Cancel
 * reloads the labels from the settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Drawing.Drawing2D;

using DRAVEVIO.Robotics.Tps.Windows.Forms;
using DRAVEVIO.Robotics.Dcl;
using DRAVEVIO.Robotics.WinCore.TPAppFwk.Base;
using DRAVEVIO.Robotics.Tps.Settings;

namespace DRAVEVIO.Robotics.Tps.Controls
{
	/// <summary>
	/// UserControl representing the FlexPendant System > Background subitem in the TPU 
	/// ControlPanel. 
	/// </summary>
	internal class TpsCtrlBackground : DRAVEVIO.Robotics.Tps.Controls.FPSystemMasterDialog
	{
		/// <summary>
		/// Passed through ConvertFilePath to give the file dialog's start folder when the label
		/// holds no usable path.
		/// </summary>
		private const string BackgroundImageDefaultPath="(HOME$)/";

		private System.Windows.Forms.Label			_txtBackgroundImage;
		private System.Windows.Forms.Label			_lblBackgroundImage;
		private System.Windows.Forms.Label			_txtStoredAs;
		private System.Windows.Forms.Label			_lblStoredAs;
		private TpsFPSystemSettings					_tpsFPSystemSettings;
		/// <summary>
		/// Label the file dialog's Closed handler writes into; _browse_Click must set it before the
		/// dialog opens.
		/// </summary>
		private System.Windows.Forms.Label			_target;	
		private object								_tafSite;
	
		private DRAVEVIO.Robotics.Tps.Windows.Forms.MenuItem	_menuItmBrowse;
		private DRAVEVIO.Robotics.Tps.Windows.Forms.MenuItem	_menuItmDefault;
		private FileSystem							_fs;

	
		/// <summary>
		/// Placeholder shown when no image is configured, and the sentinel that _launchFileDlg and
		/// ActionItem_Click compare the label text against; the constructor replaces it with
		/// localized text.
		/// </summary>
		private string _default_string = "default";

		/// <summary>
		/// Constructor, initializes and prepares the instance
		/// </summary>
		public TpsCtrlBackground( object tafSite )
		{
			try
			{
				//prepare parameters first
				_tafSite = tafSite;

				_fs = new FileSystem();

				//set the FPSystemMasterDialog properties
				this.Text = TpsRM.GetString("VIEWFPSYS_TXT_BACKGROUND_TITLE");
				this.LabelDescription.Text = TpsRM.GetString("VIEWFPSYS_TXT_BACKGROUND_DESCRIPTION");
				this.LabelAction.Text = TpsRM.GetString("VIEWFPSYS_TXT_BACKGROUND_SELECT");
				// Loaded before _initSettings runs, because _initSettings writes this string into
				// the label when the setting is empty.
				_default_string = TpsRM.GetString("VIEWFPSYS_TXT_BACKGROUND_DEFAULT");

									
				//initialization
				_tpsFPSystemSettings = new TpsFPSystemSettings(string.Empty);
				// Builds the controls before _initSettings, which writes into those labels.
				InitializeComponent();
				_initSettings();
				this.Name = "ConPanSysBgr";
			}
			catch( GeneralException ex )
			{
				ExceptionHelp.ReThrowException( this, "TpsCtrlBackground", ex );
			}
			catch( Exception ex )
			{
				ExceptionHelp.GenerateException( this, "TpsCtrlBackground", ex );
			}
		}		

		/// <summary>
		/// Places the fixed-position labels in MainPanel and adds the Browse and Default items to
		/// the menu; the "stored as" caption starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
			try
			{
				this.ActionItem.Enabled = true;
				this.CancelItem.Enabled = true;

				_lblBackgroundImage = new System.Windows.Forms.Label();
				_lblBackgroundImage.Font = TpsFont.Font12b;
				_lblBackgroundImage.Location = new System.Drawing.Point(10, 40);
				_lblBackgroundImage.Size = new System.Drawing.Size(600, 20);
				_lblBackgroundImage.Text = TpsRM.GetString("VIEWFPSYS_TXT_BACKGROUND_IMAGE");
				MainPanel.Controls.Add(_lblBackgroundImage);
				
				_txtBackgroundImage = new System.Windows.Forms.Label();
				_txtBackgroundImage.Font = TpsFont.Font12;
				_txtBackgroundImage.Size = new System.Drawing.Size(600, 20);
				_txtBackgroundImage.Location = new System.Drawing.Point(30, 70); 
				MainPanel.Controls.Add(_txtBackgroundImage);

				_lblStoredAs = new System.Windows.Forms.Label();
				_lblStoredAs.Font = TpsFont.Font12b;
				_lblStoredAs.Location = new System.Drawing.Point(10, 100);
				_lblStoredAs.Size = new System.Drawing.Size(600, 20);
				_lblStoredAs.Text = TpsRM.GetString("VIEWFPSYS_TXT_BACKGROUND_STOREDAS");
				_lblStoredAs.Hide();
				MainPanel.Controls.Add(_lblStoredAs);
				
				_txtStoredAs = new System.Windows.Forms.Label();
				_txtStoredAs.Font = TpsFont.Font12;
				_txtStoredAs.Size = new System.Drawing.Size(600, 20);
				_txtStoredAs.Location = new System.Drawing.Point(30, 130); 
				MainPanel.Controls.Add(_txtStoredAs);

				
				_menuItmBrowse = new DRAVEVIO.Robotics.Tps.Windows.Forms.MenuItem();
				_menuItmBrowse.Text = TpsRM.GetString("VIEWFPSYS_TXT_BACKGROUND_BROWSE");
				_menuItmBrowse.Click +=new EventHandler(_browse_Click);
				Menu.MenuItems.Add(_menuItmBrowse);

				_menuItmDefault = new DRAVEVIO.Robotics.Tps.Windows.Forms.MenuItem();
				_menuItmDefault.Text = TpsRM.GetString("VIEWFPSYS_TXT_BACKGROUND_DEFAULT");
				_menuItmDefault.Click +=new EventHandler(_Default_Click);
				Menu.MenuItems.Add(_menuItmDefault);

				
			}
			catch( Exception ex )
			{
				ExceptionHelp.GenerateException( this, "InitializeComponent", ex );
			}
		}
		
		/// <summary>
		/// Initializes the GUI acording to the settings
		/// </summary>
		private void _initSettings()
		{
			try
			{
				// Reads the saved setting; a null or empty value means the default background.
				string path = _tpsFPSystemSettings.GetProperty("Display", "BackgroundImage");	
				
				if(path == null || path == string.Empty)
				{
					_txtBackgroundImage.Text = _default_string;
					_lblStoredAs.Hide();
					_txtStoredAs.Text = string.Empty;

				}
				else
				{
					// The label shows the converted path; if the conversion changes it, the raw
					// stored text is also shown under the "stored as" caption.
					_txtBackgroundImage.Text = _fs.ConvertFilePath(path);
					if( _txtBackgroundImage.Text != path)
					{
						_lblStoredAs.Show();
						_txtStoredAs.Text = path;
					}
					else
					{
						_lblStoredAs.Hide();
						_txtStoredAs.Text = string.Empty;
					}
				}

			}
			catch ( Exception ex )
			{
				ExceptionHelp.GenerateException( this, "_initSettings", ex );
			}
		}

		private void _browse_Click(object sender, EventArgs e)
		{
			try
			{
				// Points the shared Closed handler at the image label.
				_target = _txtBackgroundImage;
				try
				{
					// A GeneralException here is retried once with an empty name, which makes
					// _launchFileDlg fall back to the default folder.
					_launchFileDlg(_txtBackgroundImage.Text);
				}
				catch(GeneralException )
				{
					//give it another chance with empty browse folder because of possible bad path
					_launchFileDlg(string.Empty);
				}
			}
			catch( Exception ex )
			{
				ExceptionHelp.HandleException( this, "_browse_Click", ex );
			}
		}

		/// <summary>
		/// Only changes the display; nothing is stored until ActionItem_Click sees the placeholder
		/// text.
		/// </summary>
		private void _Default_Click(object sender, EventArgs e)
		{
			try
			{
				_txtBackgroundImage.Text = _default_string;
				_txtStoredAs.Text = string.Empty;
				_lblStoredAs.Hide();
			}
			catch( Exception ex )
			{
				ExceptionHelp.HandleException( this, "_Default_Click", ex );
			}
		}	
		
		private Control _getParentControl()
		{
			Control parent = this.Parent;

			while(parent.Width < 640 || parent.Height < 390)
				parent = parent.Parent;

			return parent;
		}

		private void _launchFileDlg(string filename)
		{
			try
			{
				GTPUOpenFileDialog fileDlg = new GTPUOpenFileDialog();

				// Start folder is the text before the last slash: "x/y/pic.gif" gives index 3 and
				// folder "x/y"; the placeholder, an empty string or a name without a slash uses
				// the default folder.
				int slash = filename.LastIndexOf("/");

				if(filename == _default_string || slash == -1)
					fileDlg.InitialDirectory = _fs.ConvertFilePath(BackgroundImageDefaultPath);
				else
					fileDlg.InitialDirectory = filename.Substring(0, slash);

				// Restricts the dialog to GIF files.
				fileDlg.Filter = "*.gif|*.gif";		
				fileDlg.Closed += new EventHandler(this._OnFileDlgClosed);
				fileDlg.ShowMe(this);
			}
			catch( GeneralException ex )
			{
				ExceptionHelp.ReThrowException( this, "_launchFileDlg", ex );
			}
			catch( Exception ex )
			{
				ExceptionHelp.GenerateException( this, "_launchFileDlg", ex );
			}	
		}

		private void _OnFileDlgClosed( Object sender, EventArgs e )
		{
			try
			{
				GTPUOpenFileDialog dlg = sender as GTPUOpenFileDialog;
				string storedPath = string.Empty;
				if (dlg != null ) 
				{
					if( dlg.DialogResult == DialogResult.OK )
					{
						// The picked file is turned into its stored form, and the label shows that
						// form converted back; the "stored as" line appears only when the two
						// differ.
						storedPath = _fs.ConvertFilePath2EnvironmentVariables(dlg.FileName);
						_target.Text = _fs.ConvertFilePath(storedPath);
						if(_target.Text != storedPath)
						{
							_txtStoredAs.Text = storedPath;
							_lblStoredAs.Show();
						}
						else
						{
							_txtStoredAs.Text = "";
							_lblStoredAs.Hide();
						}
						// The dialog is disposed on both OK and cancel paths once its result has
						// been read.
						dlg.Dispose();
					}
					else
					{
						try
						{
							dlg.Dispose();
							dlg = null;
						}
						catch( Exception ex )
						{
							ExceptionHelp.HandleException( this, "_OnFileDlgClosed", ex );
						}
					}
				}
			}
			catch( Exception ex )
			{
				ExceptionHelp.HandleException( this, "_OnFileDlgClosed", ex );
			}
		}

		/// <summary>
		/// Releases the labels and the file system helper; the menu items are only dereferenced
		/// here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if(disposing)
				{
					if(_txtBackgroundImage != null)
					{
						_txtBackgroundImage.Dispose();
						_txtBackgroundImage = null;
					}
					if(_lblBackgroundImage != null)
					{
						_lblBackgroundImage.Dispose();
						_lblBackgroundImage = null;
					}
					if(_txtStoredAs != null)
					{
						_txtStoredAs.Dispose();
						_txtStoredAs = null;
					}
					if(_lblStoredAs != null)
					{
						_lblStoredAs.Dispose();
						_lblStoredAs = null;
					}
					if(_fs != null)
					{
						_fs.Dispose();
						_fs = null;
					}

					_menuItmBrowse = null;
					_menuItmDefault = null;
				}
				base.Dispose(disposing);
			}
			catch( GeneralException ex )
			{
				ExceptionHelp.ReThrowException( this, "Dispose", ex );
			}
			catch( Exception ex )
			{
				ExceptionHelp.GenerateException( this, "Dispose", ex );
			}
		}

		protected override void ActionItem_Click(object sender, EventArgs e)
		{
			try
			{
				string file; 
				// The label text is the source of truth; the placeholder maps to an empty file,
				// meaning the default background.
				file = _txtBackgroundImage.Text;

				if(_txtBackgroundImage.Text == _default_string)
					file = string.Empty;

				// s keeps the user's path, because on Windows CE file is replaced below by the
				// copied location but the original path is what gets saved.
				string s = file;
				if(file != string.Empty)
				{
					#region WINCE
					// On Windows CE the chosen file is first fetched to the fixed path
					// "tps/NewBackground.gif", and that copy (with a leading slash) is what gets
					// applied.
					if (Environment.OSVersion.Platform == PlatformID.WinCE) 
					{
						string newBackground = "tps/NewBackground.gif";
						
						// check file exists
						try 
						{
							_fs.GetFileUsingPath(file, newBackground);
							file = "/"+newBackground;
						}
						catch (GeneralException) 
						{
							GTPUMessageBox.Show(this, null, TpsRM.GetString("COMMON_TXT_FDLGERRFOLDER"),
								TpsRM.GetString("VIEWFPSYS_TXT_BACKGROUND"), System.Windows.Forms.MessageBoxIcon.Exclamation,
								System.Windows.Forms.MessageBoxButtons.OK);
							// A failed fetch shows a message and returns without saving settings
							// or closing.
							return;
						}
						catch (Exception ex)
						{
							ExceptionHelp.HandleException( this, "ActionItem_Click", ex, "Failed to load background image file " + file);
							GTPUMessageBox.Show(this, null, TpsRM.GetString("COMMON_TXT_FDLGOPERATIONERROR"),
								TpsRM.GetString("VIEWFPSYS_TXT_BACKGROUND"), System.Windows.Forms.MessageBoxIcon.Exclamation,
								System.Windows.Forms.MessageBoxButtons.OK);
							return;
						}
						
					}
					#endregion
					// check GIF file is okay
					try
					{
						((ITafMisc)_tafSite).SetNewBackgroundImage(file);
					}
					catch(GeneralException) 
					{
						// If the site rejects the image, the user is told and nothing is
						// persisted.
						GTPUMessageBox.Show(this, null, TpsRM.GetString("VIEWFPSYS_TXT_BACKGROUND_INVALID_IMAGE"),
							TpsRM.GetString("VIEWFPSYS_TXT_BACKGROUND"), System.Windows.Forms.MessageBoxIcon.Exclamation,
							System.Windows.Forms.MessageBoxButtons.OK);
						return;
					}				
				}
				else
				{
					((ITafMisc)_tafSite).SetNewBackgroundImage(string.Empty);
				}


				// Saved only after the image has been applied; an empty s stores the default.
				_tpsFPSystemSettings.SetProperty("Display", "BackgroundImage", _fs.ConvertFilePath2EnvironmentVariables(s));
				_tpsFPSystemSettings.StoreSettings();
				
				base.ActionItem_Click (sender, e);
			}
			catch(Exception ex)
			{
				ExceptionHelp.HandleException( this, "ActionItem_Click" , ex);
			}
		}

		protected override void CancelItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Restores the labels from the stored setting, discarding any browse or default
				// choice not yet applied.
				_initSettings();
				base.CancelItem_Click (sender, e);
			}
			catch(Exception ex)
			{
				ExceptionHelp.HandleException( this, "CancelItem_Click" , ex);
			}
		}
	}
}
