/*
 * Lets the user pick a device address, connect to list its sites, choose a site and a local
 * folder, then check that folder against the device and start the sync. The caller supplies a
 * SyncState in m_syncstate, and every handler reads and updates it. Each device step opens its own
 * G3Client, sends its commands and disconnects, so the connected flag only drives the UI.
 * m_Canceled tells the caller whether a sync finished.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Microsoft.Win32;

using G3Live;

namespace SiteAnalyzer
{
	public partial class SyncDialog : Form
	{
		/// <summary>
		/// Must be assigned before the form loads, because the Load handler reads its fields
		/// straight away.
		/// </summary>
		public SyncState m_syncstate;
		/// <summary>
		/// Stays true unless the sync status dialog reports that it was not cancelled.
		/// </summary>
		public bool m_Canceled = true;
		/// <summary>
		/// Recent addresses, newest first, read on load and saved on each connect.
		/// </summary>
		List<string> m_IPAddrList = new List<string>();

		public SyncDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// If the site list request fails, the client is disconnected and the combo is left empty;
		/// otherwise every returned name is added, and the sorted combo orders them.
		/// </summary>
		private void UpdateSites(ref G3Client g3c)
		{
			cmbSites.Items.Clear();

			G3Commands g3cmd = new G3Commands();

			string[] Sitelist = null;
			if (g3cmd.GetSiteList(g3c, ref Sitelist) != G3Commands.ReturnCodes.Code_OK)
			{
				g3c.Disconnect();
				return;
			}

			if (Sitelist != null)
			{
				for (int i = 0; i < Sitelist.Length; i++)
				{
					cmbSites.Items.Add(Sitelist[i]);
				}
			}		    
		}

		private void butConnect_Click(object sender, EventArgs e)
		{
			string IPAddr = cmbSystemID.Text.Trim();
			if (IPAddr == "")
			{
				MessageBox.Show("The IP address must be non-blank.", "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// save the ip addr
			m_IPAddrList.Insert(0, IPAddr);
			// Starts at 1 so the entry just inserted is kept. For example, [A, B] plus a connect
			// to B gives [B, A, B], index 2 matches, and [B, A] is saved.
			for (int i = 1; i < m_IPAddrList.Count; i++)
			{
				if (m_IPAddrList[i] == IPAddr)
				{
					// remove duplicate at bottom
					m_IPAddrList.RemoveAt(i);
				}
			}
			Utils.SaveIPAddrList(m_IPAddrList);

			// disconnect if connected
			m_syncstate.ipaddress = IPAddr;
			// When not connected, this click connects; otherwise it only clears the flag, which
			// acts as "Disconnect".
			if (m_syncstate.connected == false)
			{
				// connect, updates gui
				G3Client g3c = new G3Client(m_syncstate.ipaddress);
				if (g3c.Connect() < 0)
				{
					MessageBox.Show("Connect Failed", "Error",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				int version = 0;
				G3Commands g3cmd = new G3Commands();
				G3Commands.ReturnCodes ret = g3cmd.GetSysConfigVer(g3c, ref version);

				m_syncstate.connected = true;
				// A blank siteid is filled from the device's current site, but only when the
				// device reported at least one site.
				UpdateSites(ref g3c);

				// if siteid is blank, set it to the Current SiteID
				if (m_syncstate.siteid == "")
				{
					string siteid = "";
					ret = g3cmd.GetCurrSiteID(g3c, ref siteid);

					if (ret != G3Commands.ReturnCodes.Code_OK)
					{
						MessageBox.Show(G3Commands.GetErrString(ret), "Error",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						g3c.Disconnect();
						return;
					}

					// only if the site list is not empty
					if (cmbSites.Items.Count > 0)
						m_syncstate.siteid = siteid;
				}

				// The client is released after reading the sites; later steps reconnect as needed.
				cmbSites.Text = m_syncstate.siteid;
				g3c.Disconnect();
			}
			else
			{
				m_syncstate.connected = false;
			}

			// reset these on connect
			MainForm.m_FNAlways = false;
			MainForm.m_FNAlwaysMerge = false;

			DrawForm();
		}

		/// <summary>
		/// The site, folder and sync controls are enabled only while connected, and the address box
		/// is locked then so it can't change.
		/// </summary>
		private void DrawForm()
		{
			if (m_syncstate.connected == false)
			{
				butConnect.Text = "Connect";
				cmbSystemID.Enabled = true;
				cmbSites.Enabled = false;
				butBrowse.Enabled = false;
				edDestination.Enabled = false;
				butSync.Enabled = false;
			}
			else
			{
				butConnect.Text = "Disconnect";
				cmbSystemID.Enabled = false;
				cmbSites.Enabled = true;
				butBrowse.Enabled = true;
				edDestination.Enabled = true;
				butSync.Enabled = true;
			}
		}

		private void txtSystemID_Leave(object sender, EventArgs e)
		{
			string ipaddr = cmbSystemID.Text.Trim();
			cmbSystemID.Text = ipaddr;
			m_syncstate.ipaddress = ipaddr;
		}

		/// <summary>
		/// Writes the trimmed path back to the box and the state, so Browse and Sync both see it.
		/// </summary>
		private void edDestination_Leave(object sender, EventArgs e)
		{
			string dest = edDestination.Text.Trim();
			edDestination.Text = dest;
			m_syncstate.sitepath = dest;
		}

		private void butBrowse_Click(object sender, EventArgs e)
		{
			string path = m_syncstate.sitepath;

			FolderSelect.FolderSelectDialog folderBrowser = new FolderSelect.FolderSelectDialog();
			folderBrowser.InitialDirectory = path;
			// The state and the text box change only when the user confirms a folder.
			if (folderBrowser.ShowDialog(Handle))
			{
				string selpath = folderBrowser.FileName;

				m_syncstate.sitepath = selpath;
				edDestination.Text = selpath;
			}
		}

		/// <summary>
		/// The address shown is the state's address, or the most recent saved one when that is
		/// blank.
		/// </summary>
		private void SyncDialog_Load(object sender, EventArgs e)
		{
			Utils.GetIPAddrList(ref m_IPAddrList);
			for (int i = 0; i < m_IPAddrList.Count; i++)
			{
				cmbSystemID.Items.Add(m_IPAddrList[i]);
			}

			cmbSystemID.Text = m_syncstate.ipaddress;
			if ((cmbSystemID.Text == "") && (m_IPAddrList.Count > 0))
			{
				cmbSystemID.Text = m_IPAddrList[0];
			}

			// An empty path is loaded from the registry. If the value is missing, an empty one is
			// written first so the later read returns a string.
			if (m_syncstate.sitepath.Equals(""))
			{
				// retrieve previous sync location from registry 
				if (Registry.GetValue(MainForm.ProgKey, "SitePath", "") == null)
				{
					// create new 
					Registry.SetValue(MainForm.ProgKey, "SitePath", "");
				}

				m_syncstate.sitepath = (String)Registry.GetValue(MainForm.ProgKey, "SitePath", "");
			}
			edDestination.Text = m_syncstate.sitepath;


			// A state already marked connected gets a brief reconnect to refresh the site list.
			if (m_syncstate.connected == true)
			{
				G3Client g3c = new G3Client(m_syncstate.ipaddress);
				if (g3c.Connect() < 0)
				{
					MessageBox.Show("Connect Failed", "Error",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				UpdateSites(ref g3c);
				g3c.Disconnect();
			}

			cmbSites.Text = m_syncstate.siteid;

			DrawForm();
		}

		private void butCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void cmbSites_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_syncstate.siteid = cmbSites.Text;
		}

		private void butSync_Click(object sender, EventArgs e)
		{
			// safety, don't allow empty syncs (G3 eth service would break dlg)
			if (m_syncstate.connected == false)
				return;

			MainForm.Get().UserControls.ResetForNewSite();
				
			// first we want to do the security check
			G3Client g3c = new G3Client(m_syncstate.ipaddress);
			if (g3c.Connect() < 0)
			{
				MessageBox.Show("Connect Failed", "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// now call the Validate command
			if (Directory.Exists(m_syncstate.sitepath))
			{
				int exists = 0;
				G3Commands g3cmd = new G3Commands();
				G3Commands.ReturnCodes ret = g3cmd.ValidateSync(g3c, m_syncstate.siteid,
					"RMSV1.lgd", m_syncstate.sitepath,
					1024, ref exists);
				g3c.Disconnect();

				if (ret != G3Commands.ReturnCodes.Code_OK)
				{
					MessageBox.Show(G3Commands.GetErrString(ret), "Error",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				if (exists == 1)
				{
					MessageBox.Show("This is not the Site or Monitor that was originally downloaded.", "Invalid Sync",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			else
				g3c.Disconnect();

			// save the site path
			Registry.SetValue(MainForm.ProgKey, "SitePath", m_syncstate.sitepath);

			// set what the next dialog to do
			SyncStatusDialog dlg = new SyncStatusDialog();

			// fire it off
			dlg.Launch(m_syncstate.ipaddress, m_syncstate.siteid, m_syncstate.sitepath);
			dlg.ShowDialog(this);
			// If the status dialog was cancelled, this dialog stays open so the user can retry.
			m_Canceled = dlg.m_Canceled;

			// if the last dialog was not cancelled, then we're done
			// otherwise, go back to this dialog
			if (dlg.m_Canceled == false)
				Close();
		}
	}

	/* generic copy of base state */
	public class SyncState
	{
		/// <summary>
		/// Empty-string defaults matter, since the dialog tests sitepath and siteid against "".
		/// </summary>
		public bool connected = false;
		public string ipaddress = "";
		public string siteid = "";
		public string sitepath = "";
	};
}
