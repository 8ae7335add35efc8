/*
 * Defines the add-in's ribbon tab, which has one group of three export buttons, and routes each
 * click to the matching public export method on Globals.ThisAddIn, which handles its own errors.
 * When the ribbon loads, the button and group labels set in the designer are replaced with
 * resource strings.
 */
using System;
using System.ComponentModel;
using Microsoft.Office.Tools.Ribbon;

namespace TonCutExcelAddIn
{
    public class rbTonCut : OfficeRibbon
    {
        private System.ComponentModel.IContainer components;
        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabTonCut;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpExportToTonCut;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton bExportAll;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton bExportSheet;
        /// <summary>
        /// Created disabled; ThisAddIn.CheckSelection enables it whenever the selection is a Range
        /// of more than one cell.
        /// </summary>
        internal Microsoft.Office.Tools.Ribbon.RibbonButton bExportSelection;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator1;

        public rbTonCut()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the ribbon loads and overrides the labels assigned in InitializeComponent; the
        /// tab label keeps its designer value.
        /// </summary>
        private void rbTonCutLoad(object sender, RibbonUIEventArgs e)
        {
            bExportAll.Label = Properties.Resources.ExportAll;
            bExportSheet.Label = Properties.Resources.ExportSheet;
            bExportSelection.Label = Properties.Resources.ExportSelection;
            grpExportToTonCut.Label = Properties.Resources.ExportToTonCut;
        }

        /// <summary>
        /// Each click handler only forwards to Globals.ThisAddIn, which ThisAddIn.Initialize sets
        /// before startup.
        /// </summary>
        private void bExportAllClick(object sender, RibbonControlEventArgs e)
        {
            Globals.ThisAddIn.ExportAll();
        }

        private void bExportSheet_Click(object sender, RibbonControlEventArgs e)
        {
            Globals.ThisAddIn.ExportSheet();
        }

        private void bExportSelection_Click(object sender, RibbonControlEventArgs e)
        {
            Globals.ThisAddIn.ExportSelection();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(rbTonCut));
            this.tabTonCut = new Microsoft.Office.Tools.Ribbon.RibbonTab();
            this.grpExportToTonCut = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.bExportAll = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.bExportSheet = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.bExportSelection = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.separator1 = new Microsoft.Office.Tools.Ribbon.RibbonSeparator();
            this.tabTonCut.SuspendLayout();
            this.grpExportToTonCut.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabTonCut
            // 
            this.tabTonCut.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tabTonCut.Groups.Add(this.grpExportToTonCut);
            this.tabTonCut.Label = "TonCut";
            this.tabTonCut.Name = "tabTonCut";
            // 
            // grpExportToTonCut
            // 
            this.grpExportToTonCut.Items.Add(this.bExportSheet);
            this.grpExportToTonCut.Items.Add(this.separator1);
            this.grpExportToTonCut.Items.Add(this.bExportSelection);
            this.grpExportToTonCut.Items.Add(this.bExportAll);
            this.grpExportToTonCut.Label = "Export to TonCut";
            this.grpExportToTonCut.Name = "grpExportToTonCut";
            // 
            // bExportAll
            // 
            this.bExportAll.Image = ((System.Drawing.Image)(resources.GetObject("bExportAll.Image")));
            this.bExportAll.Label = "Export All";
            this.bExportAll.Name = "bExportAll";
            this.bExportAll.ShowImage = true;
            this.bExportAll.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.bExportAllClick);
            // 
            // bExportSheet
            // 
            this.bExportSheet.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.bExportSheet.Image = ((System.Drawing.Image)(resources.GetObject("bExportSheet.Image")));
            this.bExportSheet.Label = "Export Sheet";
            this.bExportSheet.Name = "bExportSheet";
            this.bExportSheet.ShowImage = true;
            this.bExportSheet.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.bExportSheet_Click);
            // 
            // bExportSelection
            // 
            this.bExportSelection.Enabled = false;
            this.bExportSelection.Image = ((System.Drawing.Image)(resources.GetObject("bExportSelection.Image")));
            this.bExportSelection.Label = "Export Selection";
            this.bExportSelection.Name = "bExportSelection";
            this.bExportSelection.ShowImage = true;
            this.bExportSelection.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.bExportSelection_Click);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            // 
            // rbTonCut
            // 
            this.Name = "rbTonCut";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.tabTonCut);
            this.Load += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs>(this.rbTonCutLoad);
            this.tabTonCut.ResumeLayout(false);
            this.tabTonCut.PerformLayout();
            this.grpExportToTonCut.ResumeLayout(false);
            this.grpExportToTonCut.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
