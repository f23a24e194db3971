using AddinExpress.MSO;
namespace DateTimeStampAddIn
{
  partial class AddinModule
  {
    #region Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
        this.adxOlExplorerCommandBar1 = new AddinExpress.MSO.ADXOlExplorerCommandBar(this.components);
        this.btnDateTimeTemplateSetup = new AddinExpress.MSO.ADXCommandBarButton(this.components);
        this.imageList1 = new System.Windows.Forms.ImageList(this.components);
        this.adxOlInspectorCommandBar1 = new AddinExpress.MSO.ADXOlInspectorCommandBar(this.components);
        this.btnManuallyInsert = new AddinExpress.MSO.ADXCommandBarButton(this.components);
        this.adxOutlookEvents = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
        // 
        // adxOlExplorerCommandBar1
        // 
        this.adxOlExplorerCommandBar1.CommandBarName = "Date Time Stamp";
        this.adxOlExplorerCommandBar1.CommandBarTag = "57926fef-da4f-4711-b2ec-07ac25bbb9a0";
        this.adxOlExplorerCommandBar1.Controls.Add(this.btnDateTimeTemplateSetup);
        this.adxOlExplorerCommandBar1.Temporary = true;
        this.adxOlExplorerCommandBar1.UpdateCounter = 22;
        // 
        // btnDateTimeTemplateSetup
        // 
        this.btnDateTimeTemplateSetup.ControlTag = "a1e7c77b-f066-4775-943e-4fa4aa5b7a26";
        this.btnDateTimeTemplateSetup.Image = 2;
        this.btnDateTimeTemplateSetup.ImageList = this.imageList1;
        this.btnDateTimeTemplateSetup.ImageTransparentColor = System.Drawing.Color.Black;
        this.btnDateTimeTemplateSetup.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
        this.btnDateTimeTemplateSetup.Temporary = true;
        this.btnDateTimeTemplateSetup.TooltipText = "Setup";
        this.btnDateTimeTemplateSetup.UpdateCounter = 10;
        this.btnDateTimeTemplateSetup.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnDateTimeTemplateSetup_Click);
        // 
        // imageList1
        // 
        this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
        this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
        this.imageList1.Images.SetKeyName(0, "about.bmp");
        this.imageList1.Images.SetKeyName(1, "date-time.bmp");
        this.imageList1.Images.SetKeyName(2, "date-time_preferences.bmp");
        // 
        // adxOlInspectorCommandBar1
        // 
        this.adxOlInspectorCommandBar1.CommandBarName = "Date Time Stamp";
        this.adxOlInspectorCommandBar1.CommandBarTag = "d03aa3a7-38d8-49de-acad-5e58c2f56f0c";
        this.adxOlInspectorCommandBar1.Controls.Add(this.btnManuallyInsert);
        this.adxOlInspectorCommandBar1.Temporary = true;
        this.adxOlInspectorCommandBar1.UpdateCounter = 6;
        this.adxOlInspectorCommandBar1.UseForRibbon = true;
        // 
        // btnManuallyInsert
        // 
        this.btnManuallyInsert.ControlTag = "19a770eb-b778-47f9-bb24-7cd3b9402ae3";
        this.btnManuallyInsert.Image = 1;
        this.btnManuallyInsert.ImageList = this.imageList1;
        this.btnManuallyInsert.ImageTransparentColor = System.Drawing.Color.Black;
        this.btnManuallyInsert.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
        this.btnManuallyInsert.Temporary = true;
        this.btnManuallyInsert.TooltipText = "Manually Insert";
        this.btnManuallyInsert.UpdateCounter = 9;
        this.btnManuallyInsert.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnManuallyInsert_Click);
        // 
        // adxOutlookEvents
        // 
        this.adxOutlookEvents.ItemSend += new AddinExpress.MSO.ADXOlItemSend_EventHandler(this.adxOutlookEvents_ItemSend);
        // 
        // AddinModule
        // 
        this.AddinName = "DateTimeStampAddIn";
        this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;

    }
    #endregion

    private ADXOlExplorerCommandBar adxOlExplorerCommandBar1;
    private ADXCommandBarButton btnDateTimeTemplateSetup;
    private System.Windows.Forms.ImageList imageList1;
    private ADXOlInspectorCommandBar adxOlInspectorCommandBar1;
    private ADXCommandBarButton btnManuallyInsert;
    private ADXOutlookAppEvents adxOutlookEvents;
    private System.ComponentModel.IContainer components;
  }
}
