/*
 * Shows a read-only primary server name and a stack of editable failover server rows inside a
 * group box. Rows are built only by AddNewServer, either from a list given to SetFailOverServers
 * or one at a time from the plus image. Deleting a row rebuilds the whole stack so the rows stay
 * evenly spaced with no gaps. CheckMaxControls hides the plus image once four rows exist. Closing
 * runs Validate, and the control raises Confirmed and hides itself only when every row passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Net2ADSyncServerMgr.Resources;
using Net2MgrBase.Resources;
using StringTables;


namespace ADSync.Config
{
    public partial class FailOverServersControl : UserControl
    {

        public FailOverServersControl(ToolTip tt)
        {
            InitializeComponent();
            // The ToolTip is kept so that rows created later by AddNewServer share it.
            this.tt = tt;           
            this.SetStrings(tt);
        }
        public void SetPrimaryServer(string sServer)
        {
            this.txtPrimaryServer.Text = sServer;
        }
        public List<string> GetFailOverServers()
        {
            List<string> servers = new List<string>();
            foreach (Control con in this.FailOverServers.Controls)
            {
                // The cast holds because AddNewServer is the only code that adds children here;
                // names come back in the order the rows were added.
                servers.Add((con as FailOverServerRow).GetServerName());
            }
            return servers;
        }
        public void SetFailOverServers(List<string> servers)
        {
            this.FailOverServers.Controls.Clear();
            if (servers != null)
            {
                // Rows are placed top-down, each 42 pixels (40 height plus 2 spacing) below the
                // last, so four rows sit at y = 20, 62, 104 and 146.
                int iYpos = iServerRowStart;
                foreach (string sServer in servers)
                {
                    AddNewServer(sServer, iYpos);
                    iYpos += serverControlHeight + serverControlSpacing;
                }
            }
            this.CheckMaxControls();
        }
        private void SetStrings(ToolTip tt)
        {
            lblHdr.Text = ADGeneric_lang.adFailOverServersHdr;
            butClose.Text = Generic_lang.close;
            lblPrimaryServer.Text = ADGeneric_lang.adPrimaryServer;
            FailOverServers.Text = ADGeneric_lang.adFailOverServers;            
            // Add tooltips
            tt.SetToolTip(picPlus, ADGeneric_lang.adAddNewFailOverServer);
        }
        /// <summary>
        /// Names are collected from the remaining rows and passed to SetFailOverServers, which
        /// clears and recreates every row so the gap left by the removed row closes.
        /// </summary>
        private void AddedServer_cntr_deleted(object sender, EventArgs e)
        {
            // Remove the item from the group of controls.
            this.FailOverServers.Controls.Remove(sender as FailOverServerRow);
           
            //Move the gui around
            List<string> servers = new List<string>();
            foreach (Control con in this.FailOverServers.Controls)
            {
                servers.Add((con as FailOverServerRow).GetServerName());
            }
            SetFailOverServers(servers);
            this.CheckMaxControls();

        }
        private void Close_button_Click(object sender, EventArgs e)
        {
            // This calls the hiding Validate declared below, not the inherited Control.Validate.
            if (Validate())
            {
                if (this.Confirmed != null)
                {
                    this.Confirmed(this, EventArgs.Empty);
                }
                Hide();
            }
        }
        private void picPlus_Click(object sender, EventArgs e)
        {
            //Figure out here where to put the new control
            int iYpos = iServerRowStart + this.FailOverServers.Controls.Count * (serverControlHeight + serverControlSpacing);            
            //Load a new control and give it the next location
            AddNewServer(StringPool.GetString96(), iYpos);           
            //Check for max servers
            this.CheckMaxControls();
        }
        private void AddNewServer(string sStr, int iYpos)
        {
            FailOverServerRow cont = new FailOverServerRow(this.tt);
            cont.SetServerName(sStr);
            cont.Location = new System.Drawing.Point(5, iYpos);
            cont.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
            cont.Width = serverControlWidth;
            cont.Height = serverControlHeight;
            cont.Delete_handler = new System.EventHandler(this.AddedServer_cntr_deleted);
            this.FailOverServers.Controls.Add(cont);
        }
        private void CheckMaxControls()
        {
            // With four rows, 4 < 4 is false and the image hides; a delete rebuilds the stack,
            // which makes it visible again.
            picPlus.Visible = this.FailOverServers.Controls.Count < iMaxFailoverServers;
        }
        /// <summary>
        /// Declared with new, so it hides Control.Validate. Every row is checked rather than
        /// stopping at the first failure, so each bad row turns red. A row fails if it is empty or
        /// exactly equals the primary name or any earlier row name. Each name is still added to the
        /// list after it fails, so a third copy of a name is also caught.
        /// </summary>
        public new bool Validate()
        {
            bool bAllServersValid = true;
            //Create a list of server names
            List<string> serverNames = new List<string>();
            //add the primary one to the list
            if (!string.IsNullOrEmpty(this.txtPrimaryServer.Text))
                serverNames.Add(this.txtPrimaryServer.Text);
            foreach (Control con in this.FailOverServers.Controls)
            {
                FailOverServerRow failOverCtrl = con as FailOverServerRow;
                string sServerName = failOverCtrl.GetServerName();
                //Check if the list contains the entered string
                if (string.IsNullOrEmpty(sServerName) || serverNames.Contains(sServerName))
                {
                    //Mark the text red
                    failOverCtrl.SetServerNameRed();
                    bAllServersValid = false;
                }
                //Add the servername to the list.
                serverNames.Add(sServerName);
            }
            return bAllServersValid;
        }
    }
}
