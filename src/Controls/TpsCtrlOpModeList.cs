/*
 * Shows a list of caller-supplied list view items for an operating-mode change and lets the user
 * activate one. The constructor turns the mode index into a label text, then builds and sorts the
 * list, leaving OK disabled until an item is activated. After activation, the chosen item is
 * available through SelectedItem.
 */
using System;
using System.Collections;
using DRAVEVIO.Robotics.Dcl;
using DRAVEVIO.Robotics.Tps.Resources;
using TpsWinForms = DRAVEVIO.Robotics.Tps.Windows.Forms;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Tps.Controls {
	internal class TpsCtrlOpModeList : TpsWinForms.GTPUMasterDialog_Input1 {
		private TpsResourceManager _tpsRM = null;
		private ArrayList _lvItems = null;
		private TpsWinForms.ListView _listView = null;
		private TpsWinForms.ColumnHeader _ch1 = null;
		private TpsWinForms.ColumnHeader _ch2 = null;
		private TpsWinForms.ListViewItem	_selItem = null;

		public TpsWinForms.ListViewItem SelectedItem { get { return _selItem; } }

		/// <summary>
		/// Index 0, 1 and 2 each pick one of three resource texts; any other index leaves _selMode,
		/// and so the label, empty.
		/// </summary>
		public TpsCtrlOpModeList(int index, System.Collections.ArrayList items) {
			_selMode = string.Empty;
			try {
				_lvItems = items;
				_tpsRM = new TpsResourceManager();
				if(index == 0) {
					_selMode = _tpsRM.GetString("COMMON_TXT_OPMODEAUTO");
				}
				else if(index == 1) {
					_selMode = _tpsRM.GetString("COMMON_TXT_OPMODEMAN");
				}
				else if(index == 2) {
					_selMode = _tpsRM.GetString("COMMON_TXT_OPMODEMANFULL");
				}
				Text = _tpsRM.GetString("VIEWFPSYS_TXT_VIEWONOPMODECHANGETITLE");
				LabelItemType.Text = _tpsRM.GetString("VIEWFPSYS_TXT_VIEWOPMODESELMODE");
				LabelItem.Text = _selMode;
				LabelDescription.Text = string.Empty;
				LabelAction.Text = _tpsRM.GetString("VIEWFPSYS_TXT_VIEWOPMODELISTACTION");
				InitializeComponent();
				// Runs after InitializeComponent because it names _listView, which is created
				// there.
				ABBinit();
				Name = "ConPanSysOPMList";
			}
			catch(GeneralException ge) {
				ExceptionHelp.ReThrowException(this,"TpsCtrlOpModeList",ge);
			}
			catch(Exception assertException) {
				ExceptionHelp.GenerateException(this,"TpsCtrlOpModeList",assertException);
			}
		}

		string _selMode;

		private void InitializeComponent() {
			try {
				Menu = new TpsWinForms.MainMenu();
				_listView = new TpsWinForms.ListView();
				_ch1 = new TpsWinForms.ColumnHeader();
				_ch2 = new TpsWinForms.ColumnHeader();
				ActionItemEnabled = true;
				CancelItemEnabled = true;
				ActionItem.Enabled = false;
				CancelItem.Enabled = true;

				_listView.View = View.SmallIcon;
				_listView.Location = new System.Drawing.Point(0,0);
				_listView.Size = new System.Drawing.Size(640,225);
				_listView.ItemHeigth = 30;
				_listView.ForeColor = System.Drawing.Color.Green;
				_listView.ShowNumberOfItems = true;
				_listView.ShowSelection = true;
				_listView.ItemActivate += new EventHandler(_listView_ItemActivate);
				_listView.Scrollable = true;
				_ch1.Width = _listView.Width/2;
				_ch2.Width = _listView.Width/2;
				_listView.Columns.Add(_ch1);
				_listView.Columns.Add(_ch2);
				MainPanel.Controls.Add(_listView);
				if(_lvItems.Count > 0) {
					foreach(TpsWinForms.ListViewItem lvi in _lvItems) {
						_listView.Items.Add(lvi);
					}
				}
				_listView.Sorting = TpsWinForms.SortOrder.Ascending;
				_listView.Sort();
			}
			catch(GeneralException ge) {
				ExceptionHelp.ReThrowException(this,"InitializeComponent",ge);
			}
			catch(Exception assertException) {
				ExceptionHelp.GenerateException(this,"InitializeComponent",assertException);
			}
		}

		private void ABBinit() {
			_listView.Name = "ConPanSysOPMListLst";
		}

		/// <summary>
		/// Records the activated item and enables OK; SelectedItem stays null until this runs.
		/// </summary>
		private void _listView_ItemActivate(object sender,EventArgs e) {
			try {
				_selItem = _listView.SelectedItem;
				ActionItem.Enabled = true;
			}
			catch(GeneralException ge) {
				ExceptionHelp.HandleException(this,"_listView_ItemActivate",ge);
			}
			catch(Exception assertException) {
				ExceptionHelp.HandleException(this,"_listView_ItemActivate",assertException);
			}
		}

		/// <summary>
		/// The IsDisposed guard skips cleanup on a repeated call. Every item in the list is
		/// disposed here, including those taken from the caller's list, and the handler is detached
		/// before the list view itself is disposed.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try {
				if(!this.IsDisposed) {
					if(disposing) {
						if(_tpsRM != null) {
							_tpsRM = null;
						}
						if(_listView != null) {
							foreach(TpsWinForms.ListViewItem lvi in _listView.Items) {
								lvi.Dispose();
							}
							_listView.ItemActivate -= new EventHandler(_listView_ItemActivate);
							_listView.Dispose();
							_listView = null;
						}
					}
				}
				base.Dispose(disposing);
			}
			catch(Exception assertException) {
				ExceptionHelp.HandleException(this,"Dispose",assertException);
			}
		}
	}
}
