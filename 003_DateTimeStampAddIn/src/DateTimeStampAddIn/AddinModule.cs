using System;
using Outlook = Microsoft.Office.Interop.Outlook;
using AddinExpress.MSO;

namespace DateTimeStampAddIn
{
  [System.Runtime.InteropServices.ProgId("DateTimeStampAddIn.AddinModule")]
  [System.Runtime.InteropServices.Guid("A90EDD20-5216-4B3D-9F29-06983A54E5C5")]
  public partial class AddinModule : ADXAddinModule
  {
    private bool m_bManuallyInsert = false;
    public AddinModule()
    {
      InitializeComponent();
      LicenseControl.Reg.RegStart("DAA12F5E-7EF5-41D7-AA83-C5D3B1196CF3", 1);
    }

    #region Add-in Express automatic code
    [System.Runtime.InteropServices.ComRegisterFunction]
    public static void AddinRegister(Type t) { ADXRegister(t); }

    [System.Runtime.InteropServices.ComUnregisterFunction]
    public static void AddinUnregister(Type t) { ADXUnregister(t); }

    // Required by Add-in Express - do not modify
    // the method should be overridden to return the Add-in Express module instance
    public override System.ComponentModel.IContainer GetContainer() {
      if (this.components == null)
        this.components = new System.ComponentModel.Container();
      return this.components;
    }

    // Required by Add-in Express - do not modify
    // the method should be overridden to free resources
    public override void UninstallControls() {
      base.UninstallControls();
    }

    #endregion
    public Outlook._Application OutlookApp { get { return (HostApplication as Outlook._Application); } }


    private void btnDateTimeTemplateSetup_Click(System.Object sender){
      DateStampAddIn.frmDateStampTemplate dateStampForm = new DateStampAddIn.frmDateStampTemplate();
      dateStampForm.ShowDialog();
      dateStampForm.Dispose();

    }

    /// <summary>
    /// Sets the flag even when the insert fails, so the next send skips the automatic stamp and the
    /// text is not added twice.
    /// </summary>
    private void btnManuallyInsert_Click(System.Object sender){
      try{
        XMLWorker oConfigFile = new XMLWorker();
        FormatTemplateText oFormat = new FormatTemplateText();
        XMLWorker.DateStampConfig dateTimeStampConfig = new XMLWorker.DateStampConfig();
        dateTimeStampConfig = oConfigFile.LoadXMLConfig();
        // Tags are resolved into plain text before insertion; the stored config keeps the tagged
        // template.
        dateTimeStampConfig.sTemplateText = oFormat.GetTemplateTextWithoutTags(dateTimeStampConfig.sTemplateText);
        // Throws if no inspector is open or the current item is not a mail item; the catch below
        // reports it to the user.
        Outlook.MailItem m = (Outlook.MailItem)((Outlook._Inspector)OutlookApp.ActiveInspector()).CurrentItem;
        if (dateTimeStampConfig.bInsertBody)
          AppendToBody(m, dateTimeStampConfig.sTemplateText);

        if (dateTimeStampConfig.bInsertSubject)
          m.Subject = m.Subject + " " + dateTimeStampConfig.sTemplateText;
      }catch{
        System.Windows.Forms.MessageBox.Show("Can't insert template manually","Date Time Stamp", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
      }finally{
        m_bManuallyInsert = true;
      }
    }

    /// <summary>
    /// Runs for every item Outlook sends. The stamp is added only when no manual insert happened
    /// since the last send and automatic insertion is enabled.
    /// </summary>
    private void adxOutlookEvents_ItemSend(System.Object sender, AddinExpress.MSO.ADXOlItemSendEventArgs e){
      try{
        if (!m_bManuallyInsert)
        {
          XMLWorker oConfigFile = new XMLWorker();
          FormatTemplateText oFormat = new FormatTemplateText();
          XMLWorker.DateStampConfig dateTimeStampConfig = new XMLWorker.DateStampConfig();
          dateTimeStampConfig = oConfigFile.LoadXMLConfig();
          dateTimeStampConfig.sTemplateText = oFormat.GetTemplateTextWithoutTags(dateTimeStampConfig.sTemplateText);
          // The item being sent, which need not be the one open in the active window (a reply
          // sent from the reading pane, say).
          Outlook.MailItem m = (Outlook.MailItem)e.Item;
          if (dateTimeStampConfig.bInsertAutomaticly)
          {
            if (dateTimeStampConfig.bInsertBody)
              AppendToBody(m, dateTimeStampConfig.sTemplateText);

            if (dateTimeStampConfig.bInsertSubject)
              m.Subject = m.Subject + " " + dateTimeStampConfig.sTemplateText;
          }
        }
      }catch{
      }finally{
        // Clears the manual flag after every send, so one manual insert suppresses only one
        // automatic stamp.
        m_bManuallyInsert = false;
      }
    }

    /// <summary>
    /// Appends the text to the body in the mail's own format. An HTML mail gets it, encoded, before
    /// its closing body tag, because setting Body would replace the HTML and lose its formatting.
    /// </summary>
    private static void AppendToBody(Outlook.MailItem m, string sText)
    {
      if (m.BodyFormat == Outlook.OlBodyFormat.olFormatHTML)
      {
        string sHtml = m.HTMLBody;
        int iEnd = sHtml.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
        m.HTMLBody = sHtml.Insert(iEnd < 0 ? sHtml.Length : iEnd, System.Net.WebUtility.HtmlEncode(sText));
      }
      else
        m.Body += sText;
    }
  }
}
