using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using Siemens.Automation.UI.Controls;
using CommonRes = Siemens.Welrator.Hmi.WinCCIDB.Common.Resources;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    public class LinkSelector : DialogWindow
    {
        /// <summary>
        /// list of the links that can be selected
        /// </summary>
        private System.Windows.Forms.CheckedListBox m_ImportLinkList;

        /// <summary>
        /// checkbox to check or uncheck all links
        /// </summary>
        private System.Windows.Forms.CheckBox m_CheckAllCheckBox;

        /// <summary>
        /// component container
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Returns the list's live checked-items collection, holding the checked strings in list
        /// order.
        /// </summary>
        public System.Collections.IList SelectedLinks
        {
            get
            {
                if (m_ImportLinkList.CheckedItems != null)
                {
                    //return the linkpaths
                    return m_ImportLinkList.CheckedItems;
                }
                return new List<string>();
            }
        }
        #region cTor
        /// <summary>
        /// linkNames must not be null. Entries appear in the given order, and duplicates are shown
        /// as separate items.
        /// </summary>
        public LinkSelector(IList<string> linkNames)
        {
            InitializeComponent();

            #region place controls

            /*************************/
            /**** Link selection  ****/
            /*************************/

            //The link selection shall be located in the top left edge
            m_ImportLinkList = new System.Windows.Forms.CheckedListBox();
            m_ImportLinkList.Margin = new Padding(12, 48, 12, 12);          //MarginTop of 48 for everything seems to be good...
            m_ImportLinkList.Location = new Point(12, 48);
            //checked entry changes are recorded immediatly
            m_ImportLinkList.CheckOnClick = true;
            m_ImportLinkList.ItemCheck += ImportLinkList_ItemCheck;
            m_ImportLinkList.Items.AddRange(linkNames.ToArray());

            m_CheckAllCheckBox = new System.Windows.Forms.CheckBox();
            m_CheckAllCheckBox.Text = CommonRes.MM_CheckAllResX;
            m_CheckAllCheckBox.ThreeState = false;
            m_CheckAllCheckBox.Location = new Point(12,24);
            m_CheckAllCheckBox.CheckStateChanged += CheckAllCheckBox_CheckStateChanged;

            /*************************/
            /***** Window sizing *****/
            /*************************/

            Width = 358;
            Height = 400;

            ShowAcknowledgeArea = true;
            // OK stays disabled until at least one link is checked.
            OkButton.Enabled = false;
            //key press events are handled by these buttons as well
            AcceptButton = RejectButton;
            MaximumSize = new System.Drawing.Size(790, 666);
            MinimumSize = new Size(358, 232);

            #endregion    

            //set header dialog window
            Text = CommonRes.MM_SelectLinksHeaderResX;

            /*************************/
            /*** Register functions ***/
            /*************************/
            Controls.Add(m_ImportLinkList);
            Controls.Add(m_CheckAllCheckBox);

            OkButton.Click += OkButton_Click;
            RejectButton.Click += RejectButton_Click;

            //handle resizing to adjust the link list to new window size
            SizeChanged += LinkSelector_SizeChanged;
        }
     
        #endregion

        #region Delegates

        /// <summary>
        /// Adjusts the link list to the window size
        /// </summary>
        /// <param name="sender">is the window that sends this event</param>
        /// <param name="e">event arguments</param>
        void LinkSelector_SizeChanged(object sender, EventArgs e)
        {
            // Leaves room for the check-all box above and the acknowledge area below. A 358 x 400
            // window gives a 334 x 250 list, which is 12 px on each side.
            m_ImportLinkList.Height = this.Height - 150;
            m_ImportLinkList.Width = this.Width - 24;
        }

        void CheckAllCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            // Only Checked and Unchecked change the items. Indeterminate is set by code to show a
            // partial selection and must not alter it.
            if(m_CheckAllCheckBox.CheckState == CheckState.Checked)
            {
                ChangeCheckState(true);
                return;
            }
            if(m_CheckAllCheckBox.CheckState == CheckState.Unchecked)
            {
                ChangeCheckState(false);
            }
        }

        /// <summary>
        /// enable ok button when links are checked
        /// </summary>
        /// <param name="sender">is the link list that sends this event</param>
        /// <param name="e">may contain information about the checked item</param>
        void ImportLinkList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the item's state changes, so CheckedItems does not yet
            // include the new state. Deferring the update until after the change lets the count
            // reflect the click.
            this.BeginInvoke(new MethodInvoker(
                () =>
                {
                    if (m_ImportLinkList.CheckedItems.Count > 0)
                    {
                        OkButton.Enabled = true;

                        AcceptButton = OkButton;
                        if(m_ImportLinkList.CheckedItems.Count == m_ImportLinkList.Items.Count)
                        {
                            // Setting Checked raises CheckStateChanged, which checks every item
                            // again. Since they are already checked, this changes nothing.
                            m_CheckAllCheckBox.CheckState = CheckState.Checked;
                            return;
                        }
                        // Some but not all links are checked. The CheckStateChanged handler
                        // ignores Indeterminate, so setting it here leaves the individual checks
                        // untouched.
                        m_CheckAllCheckBox.CheckState = CheckState.Indeterminate;
                    }
                    else
                    {
                        AcceptButton = RejectButton;
                        OkButton.Enabled = false;
                        m_CheckAllCheckBox.CheckState = CheckState.Unchecked;
                    }
                }));


        }
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void RejectButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Each SetItemChecked raises ItemCheck, so every item queues its own deferred update of
        /// the OK button and the check-all box.
        /// </summary>
        private void ChangeCheckState(bool checkState)
        {
            for (int i = 0; i < m_ImportLinkList.Items.Count; i++)
            {
                m_ImportLinkList.SetItemChecked(i, checkState);
            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Dispose method to clean up resources
        /// </summary>
        /// <param name="disposing">If true, the object is currently being disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LinkSelector";
            this.Size = new System.Drawing.Size(706, 547);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
