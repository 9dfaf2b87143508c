/*
 * Edits three default folder paths: RAPID programs, RAPID modules and configuration data, held in
 * an FPDefPathSysSettings object. Each path is loaded into a DefaultPathItem in the combo box, and
 * selecting an item shows its path in the text box. Browse and Clear change only the selected
 * item's in-memory Path. ActionItem_Click copies the three item paths back by combo index and
 * calls StoreDefaultPaths, so nothing is persisted before Action. The folder dialog is created per
 * browse and disposed in its Closed handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Tps.Settings;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using DRAVEVIO.Robotics.Dcl;

namespace DRAVEVIO.Robotics.Tps.Controls

{
	/// <summary>
	/// UserControl representing the FlexPendant System > Default Path subitem in the TPU 
	/// ControlPanel. 
	/// </summary>
	internal class TpsCtrlDefaultPath: DRAVEVIO.Robotics.Tps.Controls.FPSystemMasterDialog
	{
		private System.Windows.Forms.Label						_lblOperation;
		private System.Windows.Forms.Label						_lblDefPath;
		private System.Windows.Forms.Label						_lblClear;
		private DRAVEVIO.Robotics.Tps.Windows.Forms.ComboBox			_cbOperation;
		private System.Windows.Forms.TextBox					_tbPath;
		private DRAVEVIO.Robotics.Tps.Windows.Forms.Button			_btBrowse;
		private DRAVEVIO.Robotics.Tps.Windows.Forms.Button			_btClear;
		private FPDefPathSysSettings		_fpSysSettings;
		private GTPUFolderBrowserDialog		_browseDlg;


		/// <summary>
		/// Holds one operation's path while it is being edited; ToString supplies the text the
		/// combo box shows.
		/// </summary>
		private class DefaultPathItem
		{
			

			public DefaultPaths Operation;
			/// <summary>
			/// Edited directly by Browse and Clear; this, not _tbPath.Text, is what
			/// ActionItem_Click saves.
			/// </summary>
			public string Path;

			private string _name;

			public DefaultPathItem(string name, DefaultPaths op, string path)
			{
				_name = name;
				Operation = op;
				Path = path;
			}

			override public string ToString()
			{
				return _name;
			}
		}



		public TpsCtrlDefaultPath(): base()
		{
			try
			{
				// Created before InitComboAndTextBoxes, which reads the current paths from it.
				_fpSysSettings = new FPDefPathSysSettings();
			
				//set the FPSystemMasterDialog properties
				this.Text = TpsRM.GetString("VIEWFPSYS_TXT_DEFPATHTITLE");
				this.LabelDescription.Text = TpsRM.GetString("VIEWFPSYS_TXT_DEFPATHLBLDESC");
				this.LabelAction.Text =  TpsRM.GetString("VIEWFPSYS_TXT_DEFPATHLBLACTION");

				InitializeComponent();
				InitComboAndTextBoxes();
				ABBinit();
				
				this.Name = "ConPanSysDefPath";
			}
			catch(GeneralException ex)
			{
				ExceptionHelp.ReThrowException( this, "TpsCtrlDefaultPath", ex );
			}
			catch (Exception ex)
			{
				ExceptionHelp.GenerateException(this,"TpsCtrlDefaultPath", ex);
			}
		}


		protected override void Dispose(bool disposing)
		{
			// The IsDisposed guard makes a second Dispose call do nothing.
			if(IsDisposed == false) 
			{
				if(disposing)
				{
					if(_fpSysSettings != null) 
					{
						_fpSysSettings.Dispose();
						_fpSysSettings = null;
					}
					if(_lblOperation != null) 
					{
						_lblOperation.Dispose();
						_lblOperation = null;
					}
					if(_lblDefPath != null) 
					{
						_lblDefPath.Dispose();
						_lblDefPath = null;
					}
					if(_lblClear != null) 
					{
						_lblClear.Dispose();
						_lblClear = null;
					}
					if(_cbOperation != null) 
					{
						_cbOperation.Dispose();
						_cbOperation = null;
					}
					if(_tbPath != null) 
					{
						_tbPath.Dispose();
						_tbPath = null;
					}
					if(_btBrowse != null) 
					{
						_btBrowse.Dispose();
						_btBrowse = null;
					}
					if(_btClear != null) 
					{
						_btClear.Dispose();
						_btClear = null;
					}
					if (_browseDlg != null) 
					{
						_browseDlg.Dispose();
						_browseDlg = null;
					}
				}//end disposing
				base.Dispose(disposing);
			}
		}


		/// <summary>Message 'Action' is clicked</summary>
		///<param name="sender">Object sent the 'Action' message</param>
		///<param name="e">Event arguments</param>
		protected override void ActionItem_Click(Object sender, EventArgs e)
		{
			try
			{
				//store the default paths
				_fpSysSettings.RapidProgramsPath = ((TpsCtrlDefaultPath.DefaultPathItem)_cbOperation.Items[0]).Path;
				_fpSysSettings.RapidModulePath = ((TpsCtrlDefaultPath.DefaultPathItem)_cbOperation.Items[1]).Path;
				_fpSysSettings.ConfigurationPath = ((TpsCtrlDefaultPath.DefaultPathItem)_cbOperation.Items[2]).Path;
				_fpSysSettings.StoreDefaultPaths();

				base.ActionItem_Click(sender, e);
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException( this, "ActionItem_Click", ex );
			}
		}

	
		/// <summary>
		/// Each control is placed from the previous one's Bottom or Right, so moving one shifts
		/// those below it; the combo width is MainPanel.Width - 40 - MainPanel.Width/2, which is
		/// 280 for a 640-wide panel.
		/// </summary>
		private void InitializeComponent()
		{	
			try
			{
				int		labelx = 40;
				_lblOperation = new System.Windows.Forms.Label();
				_lblDefPath = new System.Windows.Forms.Label();
				_lblClear = new System.Windows.Forms.Label();
				_cbOperation = new DRAVEVIO.Robotics.Tps.Windows.Forms.ComboBox();
				_tbPath = new System.Windows.Forms.TextBox();
				_btBrowse = new DRAVEVIO.Robotics.Tps.Windows.Forms.Button();
				_btClear = new DRAVEVIO.Robotics.Tps.Windows.Forms.Button();

				_lblOperation.Size = new Size(MainPanel.Width - labelx - 30, 24);
				_lblOperation.Location = new Point(labelx, 30);
				_lblOperation.Font = TpsFont.Font10b;
				_lblOperation.Text = TpsRM.GetString("VIEWFPSYS_TXT_DP_LBLOPERATION");
		
				_cbOperation.Size = new Size(MainPanel.Width - labelx - MainPanel.Width/2,27);
				_cbOperation.Location = new Point(labelx, _lblOperation.Bottom);
				_cbOperation.Font = TpsFont.Font13;
				_cbOperation.SelectedIndexChanged += new EventHandler(_cbOperation_SelectedIndexChanged);

				_lblDefPath.Size = new Size(MainPanel.Width - labelx - 30, 24);
				_lblDefPath.Location = new Point(labelx, _cbOperation.Bottom + 25);
				_lblDefPath.Font = TpsFont.Font10b;
				_lblDefPath.Text = TpsRM.GetString("VIEWFPSYS_TXT_DP_LBLDEFPATH");

				_tbPath.Size = new Size(455, 24);
				_tbPath.Location = new Point(labelx, _lblDefPath.Bottom);
				_tbPath.Font = TpsFont.Font12;
	
				_btBrowse.Size = new Size(100, _tbPath.Height);
				_btBrowse.Location = new Point(_tbPath.Right, _tbPath.Top);
				_btBrowse.Text = TpsRM.GetString("VIEWFPSYS_TXT_DP_BTBROWSEDOT");
				_btBrowse.Click += new EventHandler(_btBrowse_Click);
	
				_lblClear.Size = new Size(_tbPath.Width, 48);
				_lblClear.Location = new Point(labelx, _tbPath.Bottom + 20);
				_lblClear.Font = TpsFont.Font10;
				_lblClear.Text = TpsRM.GetString("VIEWFPSYS_TXT_DP_LBLCLEAR");

				_btClear.Size =_btBrowse.Size;
				_btClear.Location = new Point(_lblClear.Right, _lblClear.Top);
				_btClear.Text = TpsRM.GetString("VIEWFPSYS_TXT_DP_BTCLEAR");
				_btClear.Click += new EventHandler(_btClear_Click);

				MainPanel.Controls.Add(_lblOperation);
				MainPanel.Controls.Add(_lblDefPath);
				MainPanel.Controls.Add(_lblClear);
				MainPanel.Controls.Add(_cbOperation);
				MainPanel.Controls.Add(_tbPath);
				MainPanel.Controls.Add(_btBrowse);
				MainPanel.Controls.Add(_btClear);

			}

			catch(GeneralException ex)
			{
				ExceptionHelp.ReThrowException( this, "InitializeComponent", ex );
			}
			catch (Exception ex)
			{
				ExceptionHelp.GenerateException(this,"InitializeComponent", ex);
			}
		}


		/// <summary>
		/// Assigns the fixed Name values to the combo box and the two buttons.
		/// </summary>
		private void ABBinit()
		{
			_cbOperation.Name = "ConPanSysDefPathCbox";
			_btBrowse.Name = "ConPanSysDefPathBrowseBtn";
			_btClear.Name = "ConPanSysDefPathClearBtn";
		}

		private void InitComboAndTextBoxes()
		{
			try
			{
				// Items must keep this order, because ActionItem_Click reads them back by index.
				_cbOperation.Items.Add(new DefaultPathItem(
					TpsRM.GetString("VIEWFPSYS_TXT_DP_CBRAPIDPROGS"),
					DefaultPaths.RapidPrograms,
					_fpSysSettings.RapidProgramsPath));

				_cbOperation.Items.Add(new DefaultPathItem(
					TpsRM.GetString("VIEWFPSYS_TXT_DP_CBRAPIDMODULES"),
					DefaultPaths.RapidModules,
					_fpSysSettings.RapidModulePath));

				_cbOperation.Items.Add(new DefaultPathItem(
					TpsRM.GetString("VIEWFPSYS_TXT_DP_CBCONFDATA"),
					DefaultPaths.ConfigData,
					_fpSysSettings.ConfigurationPath));

				// Setting the index raises SelectedIndexChanged, and the next line sets the text
				// box explicitly as well.
				_cbOperation.SelectedIndex = 0;
				_tbPath.Text = ((TpsCtrlDefaultPath.DefaultPathItem)_cbOperation.SelectedItem).Path;
			}
			catch(GeneralException ex)
			{
				ExceptionHelp.ReThrowException( this, "InitComboAndTextBoxes", ex );
			}
			catch (Exception ex)
			{
				ExceptionHelp.GenerateException(this,"InitComboAndTextBoxes", ex);
			}

		}

		private void UpdatePathTextBox()
		{	
			try
			{
				_tbPath.Text = ((TpsCtrlDefaultPath.DefaultPathItem)_cbOperation.SelectedItem).Path;
			}
			catch(GeneralException ex)
			{
				ExceptionHelp.ReThrowException( this, "UpdatePathTextBox", ex );
			}
			catch (Exception ex)
			{
				ExceptionHelp.GenerateException(this,"UpdatePathTextBox", ex);
			}
		}

		private void _cbOperation_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				UpdatePathTextBox();
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException( this, "_cbOperation_SelectedIndexChanged", ex );
			}
		}

		private void _btClear_Click(object sender, EventArgs e)
		{
			try
			{
				((TpsCtrlDefaultPath.DefaultPathItem)_cbOperation.SelectedItem).Path = string.Empty;
				UpdatePathTextBox();
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException( this, "_btClear_Click", ex );
			}
		}


		private void _btBrowse_Click(object sender, EventArgs e)
		{
			try
			{
				// Normally null here, since OnBrowseDlg_Closed disposes the dialog and clears the
				// field after each use.
				if (_browseDlg == null) 
				{
					_browseDlg = new GTPUFolderBrowserDialog();
				}

				// An empty path opens the dialog at the controller's HOME environment variable,
				// read through a Controller that is disposed right away.
				if( ((TpsCtrlDefaultPath.DefaultPathItem)_cbOperation.SelectedItem).Path == string.Empty )
				{
					//first time, the HOME folder should be opened
					string home = string.Empty;
					using (Controller controller = new Controller())
					{
						controller.GetEnvVariable("HOME", ref home);
					}
					_browseDlg.InitialDirectory = home;
				}
				else
					_browseDlg.InitialDirectory = ((TpsCtrlDefaultPath.DefaultPathItem)_cbOperation.SelectedItem).Path;
			
				_browseDlg.Title = TpsRM.GetString("VIEWFPSYS_TXT_DP_BROWSEDLGTITLE");
				
				// Each new dialog gets one subscription; the handler's finally block disposes the
				// dialog.
				_browseDlg.Closed += new EventHandler(this.OnBrowseDlg_Closed);
                _browseDlg.ShowMe(this);
			}
			catch (Exception ex)
			{
				// If showing fails, the dialog is dropped so the next click builds a new one.
				if (_browseDlg != null) 
				{
					_browseDlg.Dispose();
					_browseDlg = null;
				}
				ExceptionHelp.HandleException( this, "_btBrowse_Click", ex );
			}
		}

		private void OnBrowseDlg_Closed(object sender, EventArgs e)
		{			
			try
			{			
				// Only OK changes the selected item; either way the finally block disposes the
				// dialog and clears the field.
				if (_browseDlg.DialogResult == System.Windows.Forms.DialogResult.OK)
				{
					((TpsCtrlDefaultPath.DefaultPathItem)_cbOperation.SelectedItem).Path = _browseDlg.SelectedPath;
					UpdatePathTextBox();
				}
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException( this, "OnBrowseDlg_Closed", ex );
			}
			finally
			{
				_browseDlg.Dispose();
				_browseDlg = null;
			}

		}
	}
}
