/*
 * Lets the user move the VPN terminals of one subdomain between a list of unassigned terminals and
 * a list of groups, then submits the resulting grouping. On load, terminals with no group number
 * go into the left list. The rest go into vpnTermDic, keyed by group number, and
 * ClsGroupCommon.treeListView turns that dictionary into the right list's rows. Each move builds
 * new copies of the lists, rebinds both list boxes and stores the copies back into the fields. OK
 * turns vpnTermDic into clsGroupInfo objects and sends them through AllocGroup; m_OKClicked and
 * m_FormClose, together with the FormClosing handler, keep the dialog open when that call fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MimeTra;
using VPNManagementTool.Context;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;
namespace VPNManagementTool
{
	public class frmGroupAlloc : BaseForm
	{
		/// <summary>
		/// Values for m_mode: Load sets SECOND_MODE once the lists are built, Cancel sets
		/// FIRST_MODE, and OK refuses to run unless m_mode is SECOND_MODE.
		/// </summary>
		public const int INIT_MODE = 0;
		public const int FIRST_MODE = 1;
		public const int SECOND_MODE = 2;
		public const int THIRD_MODE = 3;
		public const int NORMAL_EXEMODE = 0;
		public const int CHANGE_EXEMODE = 1;
		/// <summary>
		/// Result of the last AllocGroup call; OK reads its response code to decide whether to
		/// close the form.
		/// </summary>
		private AllocGroupResponse m_allocGroupResponseAPI;
		private clsSubDomainInfo m_subDomainInfo;
		/// <summary>
		/// Set true only when the form may really close; FormClosing cancels a close that follows
		/// an OK click while this is false.
		/// </summary>
		private bool m_FormClose;
		private bool m_OKClicked;
		private int m_mode;
		private string subDomainId;
		/// <summary>
		/// A separate object from m_subDomainInfo that is sent to AllocGroup; only its SubDomainId
		/// is filled in before the call.
		/// </summary>
		private clsSubDomainInfo subDomainInfo;
		private List<clsGroupInfo> groupInfoList;
		private List<ClsGroupCommon.clsGroupVpnTermInfo> vtermInfoList;
		/// <summary>
		/// Group number mapped to the terminals assigned to it; it is the only input to
		/// treeListView and the only source of the data OK submits.
		/// </summary>
		private Dictionary<string, List<ClsGroupCommon.VpnTermData>> vpnTermDic;
		/// <summary>
		/// Terminals shown in the left list, which have no group; this is the list bound to
		/// lstVpnTerm.
		/// </summary>
		private List<ClsGroupCommon.VpnTermData> listVpnBoxItem;
		private List<ClsGroupCommon.GroupItem> listGroupBoxItem;
		private IContainer components = null;
		private ListBox lstVpnTerm;
		private Button btnCancel;
		private Button btnOK;
		private Button btnRightDirection;
		private Button btnLeftDirection;
		private ListBox lstGroupAlloc;
		private Label lblVpnTermList;
		private Label lblGroupList;
		public clsSubDomainInfo SubDomainInfo
		{
			get
			{
				return m_subDomainInfo;
			}
			set
			{
				m_subDomainInfo = value;
			}
		}
		public frmGroupAlloc(clsSubDomainInfo SubDomainInfo)
		{
			InitializeComponent();
			m_subDomainInfo = SubDomainInfo;
			m_FormClose = false;
			m_OKClicked = false;
			m_mode = 0;
			subDomainInfo = new clsSubDomainInfo();
			groupInfoList = new List<clsGroupInfo>();
			vpnTermDic = new Dictionary<string, List<ClsGroupCommon.VpnTermData>>();
			listVpnBoxItem = new List<ClsGroupCommon.VpnTermData>();
			listGroupBoxItem = new List<ClsGroupCommon.GroupItem>();
		}
		/// <summary>
		/// Because btnOK's DialogResult is Cancel, clicking OK also closes the dialog after its
		/// Click handler returns. When that handler left m_FormClose false, this close is cancelled
		/// and m_OKClicked is cleared, so a later close goes through.
		/// </summary>
		private void frmGroupAlloc_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (m_OKClicked && !m_FormClose)
			{
				m_OKClicked = false;
				e.Cancel = true;
			}
		}
		private void frmGroupAlloc_Load(object sender, EventArgs e)
		{
			try
			{
				// If anything in this block throws, m_mode stays 0 and OK will show the selection
				// error instead of submitting.
				subDomainId = m_subDomainInfo.SubDomainId;
				vtermInfoList = ClsGroupCommon.getVtermInfoList(UserContext.DomainName, subDomainId);
				foreach (ClsGroupCommon.clsGroupVpnTermInfo termInfo in vtermInfoList)
				{
					ClsGroupCommon.VpnTermData item = new ClsGroupCommon.VpnTermData(termInfo.ActiveId, termInfo.GroupNo, termInfo.TermName, 0);
					// A null or empty GroupNo means the terminal belongs to no group, so it goes
					// to the left list rather than into the dictionary.
					if (termInfo.GroupNo == null || termInfo.GroupNo == "")
					{
						listVpnBoxItem.Add(item);
					}
					else
					{
						if (vpnTermDic.ContainsKey(termInfo.GroupNo))
						{
							vpnTermDic[termInfo.GroupNo].Add(item);
						}
						else
						{
							List<ClsGroupCommon.VpnTermData> groupTerms = new List<ClsGroupCommon.VpnTermData>();
							groupTerms.Add(item);
							vpnTermDic[termInfo.GroupNo] = groupTerms;
						}
					}
				}
				// Marks the lists as built, which is the state btnOK_Click requires.
				m_mode = 2;
				listGroupBoxItem = ClsGroupCommon.treeListView(UserContext.DomainName, subDomainId, vpnTermDic);
				lstVpnTerm.DataSource = listVpnBoxItem;
				lstVpnTerm.DisplayMember = "TermName";
				lstVpnTerm.ValueMember = "ActiveId";
				lstGroupAlloc.DataSource = listGroupBoxItem;
				lstGroupAlloc.DisplayMember = "Name";
				lstGroupAlloc.ValueMember = "ActiveId";
			}
			catch (Exception ex)
			{
				HandleLog4Net.WriteError("[ERROR]]GroupAlloc_Load", ex);
			}
		}

		private void lstGroupAlloc_SelectedIndexChanged(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Moves the selected left-list terminals into the group selected on the right. The target
		/// must be a group row, meaning a row with a TargetGroupNo and an empty ActiveId. Terminal
		/// rows carry an ActiveId and are rejected here.
		/// </summary>
		private void btnRightDirection_Click(object sender, EventArgs e)
		{
			ClsGroupCommon.GroupItem groupItem = (ClsGroupCommon.GroupItem)lstGroupAlloc.SelectedItem;
			try
			{
				if (groupItem == null)
				{
					MessageBox.Show(ErrorResource.Message_NewGroup_AllocItemSelectError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					m_FormClose = false;
				}
				else
				{
					if (groupItem.TargetGroupNo == null || (groupItem.ActiveId != null && groupItem.ActiveId != ""))
					{
						MessageBox.Show(ErrorResource.Message_NewGroup_AllocItemSelectError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						m_FormClose = false;
					}
					else
					{
						string targetGroupNo = groupItem.TargetGroupNo;
						// Shadows the field; treeListView is rebuilt with the subdomain id carried
						// by the selected group row.
						string subDomainId = groupItem.SubDomainId;
						if (lstVpnTerm.SelectedItems.Count == 0)
						{
							MessageBox.Show(ErrorResource.Message_NewGroup_AllocVpnItemSelectError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							m_FormClose = false;
						}
						else
						{
							// The removals are made on a copy, not on the list still bound to
							// lstVpnTerm, because SelectedItems is read from that bound list
							// inside the loop.
							List<ClsGroupCommon.VpnTermData> vpnBoxItems = new List<ClsGroupCommon.VpnTermData>(listVpnBoxItem);
							for (int i = 0; i < lstVpnTerm.SelectedItems.Count; i++)
							{
								ClsGroupCommon.VpnTermData vpnTermData = (ClsGroupCommon.VpnTermData)lstVpnTerm.SelectedItems[i];
								// The same VpnTermData object now lives in the dictionary with its
								// parent set, so the rebuilt right list shows it under the target
								// group.
								vpnTermData.ParentGroupNo = targetGroupNo;
								if (vpnTermDic.ContainsKey(targetGroupNo))
								{
									vpnTermDic[targetGroupNo].Add(vpnTermData);
								}
								else
								{
									List<ClsGroupCommon.VpnTermData> groupTerms = new List<ClsGroupCommon.VpnTermData>();
									groupTerms.Add(vpnTermData);
									vpnTermDic[targetGroupNo] = groupTerms;
								}
								string activeId = vpnTermData.ActiveId;
								int index = vpnBoxItems.FindIndex((ClsGroupCommon.VpnTermData x) => x.ActiveId == activeId);
								vpnBoxItems.RemoveAt(index);
							}
							// Both lists are rebuilt and rebound. The fields are replaced only
							// afterwards, so they always refer to the lists currently shown.
							List<ClsGroupCommon.GroupItem> groupBoxItems = ClsGroupCommon.treeListView(UserContext.DomainName, subDomainId, vpnTermDic);
							lstGroupAlloc.DataSource = groupBoxItems;
							lstGroupAlloc.DisplayMember = "Name";
							lstGroupAlloc.ValueMember = "ActiveId";
							lstVpnTerm.DataSource = vpnBoxItems;
							lstVpnTerm.DisplayMember = "TermName";
							lstVpnTerm.ValueMember = "ActiveId";
							listGroupBoxItem = groupBoxItems;
							listVpnBoxItem = vpnBoxItems;
						}
					}
				}
			}
			catch (Exception ex)
			{
				HandleLog4Net.WriteError("[ERROR]]GroupAlloc_btnRightDirection", ex);
			}
		}
		/// <summary>
		/// Moves one terminal row selected on the right back to the unassigned list. The row must
		/// have a non-empty ActiveId; a group row is rejected with the terminal-selection message.
		/// </summary>
		private void btnLeftDirection_Click(object sender, EventArgs e)
		{
			ClsGroupCommon.GroupItem groupItem = (ClsGroupCommon.GroupItem)lstGroupAlloc.SelectedItem;
			try
			{
				if (groupItem == null)
				{
					MessageBox.Show(ErrorResource.Message_NewGroup_AllocItemSelectError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					m_FormClose = false;
				}
				else
				{
					if (groupItem.ActiveId == null || groupItem.ActiveId == "")
					{
						MessageBox.Show(ErrorResource.Message_NewGroup_AllocVpnItemSelectError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						m_FormClose = false;
					}
					else
					{
						ClsGroupCommon.VpnTermData item = new ClsGroupCommon.VpnTermData();
						string subDomainId = groupItem.SubDomainId;
						string activeId = groupItem.ActiveId;
						item.ActiveId = activeId;
						// The new left-list entry is built from the row's trimmed Name and its
						// ActiveId; its ParentGroupNo is cleared.
						item.TermName = groupItem.Name.Trim();
						string targetGroupNo = groupItem.TargetGroupNo;
						item.ParentGroupNo = null;
						List<ClsGroupCommon.VpnTermData> vpnBoxItems = new List<ClsGroupCommon.VpnTermData>(listVpnBoxItem);
						vpnBoxItems.Add(item);
						// The left list is re-sorted by TermName using string.Compare, so a
						// returned terminal takes its alphabetical place rather than going to the
						// end.
						vpnBoxItems.Sort((ClsGroupCommon.VpnTermData a, ClsGroupCommon.VpnTermData b) => string.Compare(a.TermName, b.TermName));
						if (vpnTermDic.ContainsKey(targetGroupNo))
						{
							List<ClsGroupCommon.VpnTermData> groupTerms = vpnTermDic[targetGroupNo];
							// The terminal is matched by ActiveId, because the row holds a
							// different object from the one in the dictionary; a missing match
							// (-1) is skipped.
							int index = groupTerms.FindIndex((ClsGroupCommon.VpnTermData x) => x.ActiveId == activeId);
							if (index >= 0)
							{
								groupTerms.RemoveAt(index);
							}
							if (vtermInfoList.Count == 0)
							{
								vpnTermDic.Remove(targetGroupNo);
							}
						}
						List<ClsGroupCommon.GroupItem> groupBoxItems = ClsGroupCommon.treeListView(UserContext.DomainName, subDomainId, vpnTermDic);
						lstGroupAlloc.DataSource = groupBoxItems;
						lstGroupAlloc.DisplayMember = "Name";
						lstGroupAlloc.ValueMember = "ActiveId";
						lstVpnTerm.DataSource = vpnBoxItems;
						lstVpnTerm.DisplayMember = "TermName";
						lstVpnTerm.ValueMember = "ActiveId";
						listGroupBoxItem = groupBoxItems;
						listVpnBoxItem = vpnBoxItems;
					}
				}
			}
			catch (Exception ex)
			{
				HandleLog4Net.WriteError("[ERROR]]GroupAlloc_btnLeftDirection", ex);
			}
		}
		/// <summary>
		/// Both flags are set first. Every failure path below then clears m_FormClose, so the close
		/// triggered by the button's Cancel DialogResult is blocked by FormClosing.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			this.m_OKClicked = true;
			this.m_FormClose = true;
			try
			{
				// Also rejects submitting when no terminal has a group, since there would be
				// nothing to send.
				if (this.m_mode != 2 || this.vpnTermDic.Count == 0)
				{
					System.Windows.Forms.MessageBox.Show(ErrorResource.Message_NewGroup_AllocItemSelectError, Resources.SystemName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					this.m_FormClose = false;
					return;
				}
				if (System.Windows.Forms.MessageBox.Show(this, Resources.Message_GroupAlloc, Resources.SystemName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
				{
					this.m_FormClose = false;
					return;
				}
				Exception ex = null;
				this.subDomainInfo.SubDomainId = this.subDomainId;
				// The list is cleared because OK can be clicked again after a failed attempt. Each
				// dictionary key becomes one clsGroupInfo holding only the ActiveId of each of its
				// terminals.
				this.groupInfoList.Clear();
				using (Dictionary<string, List<ClsGroupCommon.VpnTermData>>.Enumerator enumerator = this.vpnTermDic.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						KeyValuePair<string, List<ClsGroupCommon.VpnTermData>> current = enumerator.Current;
						string key = current.Key;
						List<ClsGroupCommon.VpnTermData> value = current.Value;
						clsGroupInfo groupInfo = new clsGroupInfo();
						groupInfo.GroupNo = key;
						List<clsVpnTermInfo> vpnTermInfoList = new List<clsVpnTermInfo>();
						foreach (ClsGroupCommon.VpnTermData vpnTermData in value)
						{
							clsVpnTermInfo vpnTermInfo = new clsVpnTermInfo();
							vpnTermInfo.ActiveId = vpnTermData.ActiveId;
							vpnTermInfoList.Add(vpnTermInfo);
						}
						groupInfo.VpnTermInfoList = vpnTermInfoList;
						this.groupInfoList.Add(groupInfo);
					}
				}
				using (WaitForm waitForm = new WaitForm(WaitForm.Fadein.Slow, WaitForm.Frame.Message))
				{
					// AllocGroup runs inside the wait form's delegate. Any exception is stored in
					// ex rather than thrown, and is examined once the wait form is disposed.
					waitForm.ShowWaitForm(this, Resources.ProcMsg_Begin, delegate
					{
						try
						{
							this.m_allocGroupResponseAPI = LibraryContext.Library.AllocGroup(UserContext.DomainName, this.subDomainInfo, this.groupInfoList);
						}
						catch (Exception allocException)
						{
							ex = allocException;
						}
					});
				}
				// Failure is either a stored exception or a response code other than the string
				// form of ResponseCommon.E0000000. Without an exception, the message shown is
				// looked up from the API URL and that code.
				if (ex != null || this.m_allocGroupResponseAPI.Response.ResponseCode != ResponseCommon.E0000000.ToString())
				{
					if (ex == null)
					{
						string messageValue = ResponseMessageDA.GetMessage(this.m_allocGroupResponseAPI.ApiURL, this.m_allocGroupResponseAPI.Response.ResponseCode);
						System.Windows.Forms.MessageBox.Show(messageValue, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						// Line breaks are replaced with spaces so the message fits on one log
						// line.
						HandleLog4Net.WriteError(string.Format("[ERROR]GroupAllocate Alloc message:{0}", messageValue.Replace("\r\n", " ")));
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(ErrorResource.Message_NewGroup_RegistError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						HandleLog4Net.WriteError("[ERROR]AllocGroup", ex);
					}
					this.m_FormClose = false;
					return;
				}
			}
			catch (Exception ex)
			{
				HandleLog4Net.WriteError("[ERROR]]GroupAlloc_btnOK[", ex);
				this.m_FormClose = false;
				return;
			}
			// Reached only after a successful response; the DialogResult is switched to OK and
			// FormClosing lets this close through.
			this.m_FormClose = true;
			base.DialogResult = System.Windows.Forms.DialogResult.OK;
			base.Close();
		}

		/// <summary>
		/// m_FormClose is set before Close so that FormClosing never cancels a cancel, even after a
		/// failed OK.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			m_FormClose = true;
			m_mode = 1;
			base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			base.Close();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// lstVpnTerm uses MultiSimple selection, so several terminals can be moved to a group in
		/// one click. btnOK's DialogResult is Cancel, which is the close that FormClosing blocks
		/// after a failed submission.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VPNManagementTool.frmGroupAlloc));
			this.lstVpnTerm = new System.Windows.Forms.ListBox();
			this.lstGroupAlloc = new System.Windows.Forms.ListBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnRightDirection = new System.Windows.Forms.Button();
			this.btnLeftDirection = new System.Windows.Forms.Button();
			this.lblVpnTermList = new System.Windows.Forms.Label();
			this.lblGroupList = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.lstVpnTerm.FormattingEnabled = true;
			resources.ApplyResources(this.lstVpnTerm, "lstVpnTerm");
			this.lstVpnTerm.Name = "lstVpnTerm";
			this.lstVpnTerm.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lstGroupAlloc.FormattingEnabled = true;
			resources.ApplyResources(this.lstGroupAlloc, "lstGroupAlloc");
			this.lstGroupAlloc.Name = "lstGroupAlloc";
			this.lstGroupAlloc.SelectedIndexChanged += new System.EventHandler(this.lstGroupAlloc_SelectedIndexChanged);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			resources.ApplyResources(this.btnRightDirection, "btnRightDirection");
			this.btnRightDirection.Name = "btnRightDirection";
			this.btnRightDirection.UseVisualStyleBackColor = true;
			this.btnRightDirection.Click += new System.EventHandler(this.btnRightDirection_Click);
			resources.ApplyResources(this.btnLeftDirection, "btnLeftDirection");
			this.btnLeftDirection.Name = "btnLeftDirection";
			this.btnLeftDirection.UseVisualStyleBackColor = true;
			this.btnLeftDirection.Click += new System.EventHandler(this.btnLeftDirection_Click);
			resources.ApplyResources(this.lblVpnTermList, "lblVpnTermList");
			this.lblVpnTermList.Name = "lblVpnTermList";
			resources.ApplyResources(this.lblGroupList, "lblGroupList");
			this.lblGroupList.Name = "lblGroupList";
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.lblGroupList);
			this.Controls.Add(this.lblVpnTermList);
			this.Controls.Add(this.btnLeftDirection);
			this.Controls.Add(this.btnRightDirection);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lstGroupAlloc);
			this.Controls.Add(this.lstVpnTerm);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmGroupAlloc";
			this.ShowIcon = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGroupAlloc_FormClosing);
			this.Load += new System.EventHandler(this.frmGroupAlloc_Load);
			this.Controls.SetChildIndex(this.lstVpnTerm, 0);
			this.Controls.SetChildIndex(this.lstGroupAlloc, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnRightDirection, 0);
			this.Controls.SetChildIndex(this.btnLeftDirection, 0);
			this.Controls.SetChildIndex(this.lblVpnTermList, 0);
			this.Controls.SetChildIndex(this.lblGroupList, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
