using System;
using System.Drawing;
using System.Windows.Forms;
using AddinExpress.MSO;    


namespace CalneZa 
{ 
    public partial class AddinModule
    { 
        private System.ComponentModel.IContainer components;

        private AddinExpress.MSO.ADXRibbonTab ribbonTab;
        private AddinExpress.MSO.ADXRibbonGroup CalneZaGroup;
        private AddinExpress.MSO.ADXRibbonButton ribbonButtonCompose;
        private System.Windows.Forms.ImageList largeImages;
        private AddinExpress.MSO.ADXRibbonButton ribbonButtonTracking;
        private System.Windows.Forms.ImageList smallImages;
        private AddinExpress.MSO.ADXOlExplorerCommandBar explorerCommandBar;
        private AddinExpress.MSO.ADXCommandBarButton cbButtonCompose;
        private AddinExpress.MSO.ADXCommandBarButton cbButtonTracking;
        private AddinExpress.MSO.ADXRibbonButton ribbonButtonReply;
        private AddinExpress.MSO.ADXCommandBarButton cbButtonReply;
        private AddinExpress.MSO.ADXOlInspectorCommandBar inspectorCommandBar;
        private AddinExpress.MSO.ADXRibbonTab inspectorRibbonTab;
        private AddinExpress.MSO.ADXRibbonGroup inspectorCalneZaGroup;
        private AddinExpress.MSO.ADXRibbonButton inspectorRibbonButtonReply;
        private AddinExpress.MSO.ADXOutlookAppEvents outlookEvents;
        private AddinExpress.MSO.ADXRibbonTab ribbonTabCalneza;
        private AddinExpress.MSO.ADXRibbonGroup ribbonGroupCalnezaSettings;
        private AddinExpress.MSO.ADXRibbonButton ribbonButtonSignIn;
        private AddinExpress.MSO.ADXRibbonButton ribbonButtonCheckForUpdate;
        private AddinExpress.MSO.ADXRibbonSeparator ribbonSeparator;
        private AddinExpress.MSO.ADXRibbonButton ribbonButtonSignOut;
        private AddinExpress.MSO.ADXCommandBarButton cbInspectorButtonReply;
        private Timer updatesTimer;
        private AddinExpress.MSO.ADXCommandBarButton cbButtonCheckForUpdate;
        private AddinExpress.MSO.ADXCommandBarButton cbButtonSignin;
        private AddinExpress.MSO.ADXCommandBarButton cbButtonSignOut;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.ribbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.CalneZaGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.ribbonButtonCompose = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.largeImages = new System.Windows.Forms.ImageList(this.components);
            this.ribbonButtonTracking = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.ribbonButtonReply = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.smallImages = new System.Windows.Forms.ImageList(this.components);
            this.explorerCommandBar = new AddinExpress.MSO.ADXOlExplorerCommandBar(this.components);
            this.cbButtonCompose = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbButtonTracking = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbButtonReply = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbButtonCheckForUpdate = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbButtonSignin = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbButtonSignOut = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.inspectorCommandBar = new AddinExpress.MSO.ADXOlInspectorCommandBar(this.components);
            this.cbInspectorButtonReply = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.inspectorRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.inspectorCalneZaGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.inspectorRibbonButtonReply = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.outlookEvents = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
            this.ribbonTabCalneza = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.ribbonGroupCalnezaSettings = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.ribbonButtonCheckForUpdate = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.ribbonSeparator = new AddinExpress.MSO.ADXRibbonSeparator(this.components);
            this.ribbonButtonSignIn = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.ribbonButtonSignOut = new AddinExpress.MSO.ADXRibbonButton(this.components);
            // 
            // ribbonTab
            // 
            this.ribbonTab.Caption = "CalneZa";
            this.ribbonTab.Controls.Add(this.CalneZaGroup);
            this.ribbonTab.Id = "adxRibbonTab_ce811ab95aee4d0bb74334ee8ccb5dee";
            this.ribbonTab.IdMso = "TabMail";
            this.ribbonTab.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16803832));
            // 
            // CalneZaGroup
            // 
            this.CalneZaGroup.Caption = "CalneZa";
            this.CalneZaGroup.Controls.Add(this.ribbonButtonCompose);
            this.CalneZaGroup.Controls.Add(this.ribbonButtonTracking);
            this.CalneZaGroup.Controls.Add(this.ribbonButtonReply);
            this.CalneZaGroup.Id = "adxRibbonGroup_ef9feab4431944aa8176e41d5210596d";
            this.CalneZaGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.CalneZaGroup.InsertAfterIdMso = "GroupMailNew";
            this.CalneZaGroup.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16803832));
            // 
            // ribbonButtonCompose
            // 
            this.ribbonButtonCompose.Caption = "Compose";
            this.ribbonButtonCompose.Id = "adxRibbonButton_ad7b7753ee894c74b0b821dece44746d";
            this.ribbonButtonCompose.Image = 4;
            this.ribbonButtonCompose.ImageList = this.largeImages;
            this.ribbonButtonCompose.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonButtonCompose.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16803832));
            this.ribbonButtonCompose.ScreenTip = "Compose";
            this.ribbonButtonCompose.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.ribbonButtonCompose.SuperTip = "Compose new CalneZa";
            this.ribbonButtonCompose.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonComposeClick);
            // 
            // largeImages
            // 
            this.largeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("largeImages.ImageStream")));
            this.largeImages.TransparentColor = System.Drawing.Color.Transparent;
            this.largeImages.Images.SetKeyName(0, "tracking32x32.png");
            this.largeImages.Images.SetKeyName(1, "signin32.png");
            this.largeImages.Images.SetKeyName(2, "signout32.png");
            this.largeImages.Images.SetKeyName(3, "updates32.png");
            this.largeImages.Images.SetKeyName(4, "compose32x32.png");
            this.largeImages.Images.SetKeyName(5, "reply32x32.png");
            // 
            // ribbonButtonTracking
            // 
            this.ribbonButtonTracking.Caption = "Tracking Report";
            this.ribbonButtonTracking.Id = "adxRibbonButton_843577c89cfa40d09eb82abdfc9660ee";
            this.ribbonButtonTracking.Image = 0;
            this.ribbonButtonTracking.ImageList = this.largeImages;
            this.ribbonButtonTracking.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonButtonTracking.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16803832));
            this.ribbonButtonTracking.ScreenTip = "Tracking Report";
            this.ribbonButtonTracking.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.ribbonButtonTracking.SuperTip = "View who opened and clicked on your email";
            this.ribbonButtonTracking.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonTrackingClick);
            // 
            // ribbonButtonReply
            // 
            this.ribbonButtonReply.Caption = "Reply";
            this.ribbonButtonReply.Id = "adxRibbonButton_1fe8b66e5564411fbcd32a6ae762076b";
            this.ribbonButtonReply.Image = 5;
            this.ribbonButtonReply.ImageList = this.largeImages;
            this.ribbonButtonReply.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonButtonReply.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16803832));
            this.ribbonButtonReply.ScreenTip = "CalneZa Reply";
            this.ribbonButtonReply.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.ribbonButtonReply.SuperTip = "Reply to the sender with CalneZa";
            this.ribbonButtonReply.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonReplyClick);
            // 
            // smallImages
            // 
            this.smallImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImages.ImageStream")));
            this.smallImages.TransparentColor = System.Drawing.Color.Transparent;
            this.smallImages.Images.SetKeyName(0, "compose16x16.png");
            this.smallImages.Images.SetKeyName(1, "tracking16x16.png");
            this.smallImages.Images.SetKeyName(2, "reply16x16.png");
            this.smallImages.Images.SetKeyName(3, "signin16.png");
            this.smallImages.Images.SetKeyName(4, "signout16.png");
            this.smallImages.Images.SetKeyName(5, "updates16.png");
            // 
            // explorerCommandBar
            // 
            this.explorerCommandBar.CommandBarName = "CalneZa";
            this.explorerCommandBar.CommandBarTag = "d0c9a216-3253-4f1c-9564-323ef64409d0";
            this.explorerCommandBar.Controls.Add(this.cbButtonCompose);
            this.explorerCommandBar.Controls.Add(this.cbButtonTracking);
            this.explorerCommandBar.Controls.Add(this.cbButtonReply);
            this.explorerCommandBar.Controls.Add(this.cbButtonCheckForUpdate);
            this.explorerCommandBar.Controls.Add(this.cbButtonSignin);
            this.explorerCommandBar.Controls.Add(this.cbButtonSignOut);
            this.explorerCommandBar.ItemTypes = ((AddinExpress.MSO.ADXOlExplorerItemTypes)(255));
            this.explorerCommandBar.Temporary = true;
            this.explorerCommandBar.UpdateCounter = 11;
            // 
            // cbButtonCompose
            // 
            this.cbButtonCompose.Caption = "Compose";
            this.cbButtonCompose.ControlTag = "c496c6a4-5eb3-4b13-a056-4fc56e0047bb";
            this.cbButtonCompose.DescriptionText = "Compose new CalneZa";
            this.cbButtonCompose.Image = 0;
            this.cbButtonCompose.ImageList = this.smallImages;
            this.cbButtonCompose.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbButtonCompose.OlExplorerItemTypes = ((AddinExpress.MSO.ADXOlExplorerItemTypes)(255));
            this.cbButtonCompose.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbButtonCompose.Temporary = true;
            this.cbButtonCompose.UpdateCounter = 10;
            this.cbButtonCompose.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnCbButtonComposeClick);
            // 
            // cbButtonTracking
            // 
            this.cbButtonTracking.Caption = "Tracking Report";
            this.cbButtonTracking.ControlTag = "bd89cb73-440c-4526-874c-177bf2836479";
            this.cbButtonTracking.DescriptionText = "View who opened and clicked on your email";
            this.cbButtonTracking.Image = 1;
            this.cbButtonTracking.ImageList = this.smallImages;
            this.cbButtonTracking.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbButtonTracking.OlExplorerItemTypes = ((AddinExpress.MSO.ADXOlExplorerItemTypes)(255));
            this.cbButtonTracking.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbButtonTracking.Temporary = true;
            this.cbButtonTracking.UpdateCounter = 9;
            this.cbButtonTracking.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnCbButtonTrackingClick);
            // 
            // cbButtonReply
            // 
            this.cbButtonReply.Caption = "CalneZa Reply";
            this.cbButtonReply.ControlTag = "a251f2dc-cd67-4b30-9731-cee6fd6d31a7";
            this.cbButtonReply.DescriptionText = "Reply to the sender with CalneZa";
            this.cbButtonReply.Image = 2;
            this.cbButtonReply.ImageList = this.smallImages;
            this.cbButtonReply.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbButtonReply.OlExplorerItemTypes = ((AddinExpress.MSO.ADXOlExplorerItemTypes)(65));
            this.cbButtonReply.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbButtonReply.Temporary = true;
            this.cbButtonReply.UpdateCounter = 11;
            this.cbButtonReply.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnCbButtonReplyClick);
            // 
            // cbButtonCheckForUpdate
            // 
            this.cbButtonCheckForUpdate.BeginGroup = true;
            this.cbButtonCheckForUpdate.Caption = "Check for updates";
            this.cbButtonCheckForUpdate.ControlTag = "825f3f42-5e30-4155-82c4-e1658457f3b3";
            this.cbButtonCheckForUpdate.Image = 5;
            this.cbButtonCheckForUpdate.ImageList = this.smallImages;
            this.cbButtonCheckForUpdate.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbButtonCheckForUpdate.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbButtonCheckForUpdate.Temporary = true;
            this.cbButtonCheckForUpdate.UpdateCounter = 9;
            this.cbButtonCheckForUpdate.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnCbCheckForUpdateClick);
            // 
            // cbButtonSignin
            // 
            this.cbButtonSignin.Caption = "Sign-in";
            this.cbButtonSignin.ControlTag = "0836b1e3-f7b0-48c7-973f-c71415db8d54";
            this.cbButtonSignin.Image = 3;
            this.cbButtonSignin.ImageList = this.smallImages;
            this.cbButtonSignin.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbButtonSignin.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbButtonSignin.Temporary = true;
            this.cbButtonSignin.UpdateCounter = 7;
            this.cbButtonSignin.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnCbButtonSignInClick);
            // 
            // cbButtonSignOut
            // 
            this.cbButtonSignOut.Caption = "Sign-out";
            this.cbButtonSignOut.ControlTag = "6e6950d3-7524-48fe-96ef-8144a807ee59";
            this.cbButtonSignOut.Image = 4;
            this.cbButtonSignOut.ImageList = this.smallImages;
            this.cbButtonSignOut.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbButtonSignOut.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbButtonSignOut.Temporary = true;
            this.cbButtonSignOut.UpdateCounter = 7;
            this.cbButtonSignOut.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnCbButtonSignOutClick);
            // 
            // inspectorCommandBar
            // 
            this.inspectorCommandBar.CommandBarName = "CalneZa";
            this.inspectorCommandBar.CommandBarTag = "dd8cfc7a-776f-4263-b308-7b149e211936";
            this.inspectorCommandBar.Controls.Add(this.cbInspectorButtonReply);
            this.inspectorCommandBar.ItemTypes = ((AddinExpress.MSO.ADXOlInspectorItemTypes)(1024));
            this.inspectorCommandBar.Temporary = true;
            this.inspectorCommandBar.UpdateCounter = 10;
            // 
            // cbInspectorButtonReply
            // 
            this.cbInspectorButtonReply.Caption = "CalneZa Reply";
            this.cbInspectorButtonReply.ControlTag = "deea6757-80e1-4065-a77c-1415896add80";
            this.cbInspectorButtonReply.DescriptionText = "Reply to the sender with CalneZa";
            this.cbInspectorButtonReply.Image = 2;
            this.cbInspectorButtonReply.ImageList = this.smallImages;
            this.cbInspectorButtonReply.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbInspectorButtonReply.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbInspectorButtonReply.Temporary = true;
            this.cbInspectorButtonReply.UpdateCounter = 9;
            this.cbInspectorButtonReply.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnCbInspectorButtonReplyClick);
            // 
            // inspectorRibbonTab
            // 
            this.inspectorRibbonTab.Caption = "CalneZa";
            this.inspectorRibbonTab.Controls.Add(this.inspectorCalneZaGroup);
            this.inspectorRibbonTab.Id = "ribbonTab_1C3C72B01CFC492D8AAAF2BB1600E9D3";
            this.inspectorRibbonTab.IdMso = "TabReadMessage";
            this.inspectorRibbonTab.Ribbons = ((AddinExpress.MSO.ADXRibbons)(503814151));
            // 
            // inspectorCalneZaGroup
            // 
            this.inspectorCalneZaGroup.Caption = "CalneZa";
            this.inspectorCalneZaGroup.Controls.Add(this.inspectorRibbonButtonReply);
            this.inspectorCalneZaGroup.Id = "ribbonGroup_7186D836EE804966A853A802A8C7D705";
            this.inspectorCalneZaGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.inspectorCalneZaGroup.InsertAfterIdMso = "GroupRespond";
            this.inspectorCalneZaGroup.Ribbons = ((AddinExpress.MSO.ADXRibbons)(503814151));
            // 
            // inspectorRibbonButtonReply
            // 
            this.inspectorRibbonButtonReply.Caption = "Reply";
            this.inspectorRibbonButtonReply.Id = "ribbonButton_91551743EDAF460CB9777436C0E4A121";
            this.inspectorRibbonButtonReply.Image = 5;
            this.inspectorRibbonButtonReply.ImageList = this.largeImages;
            this.inspectorRibbonButtonReply.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.inspectorRibbonButtonReply.Ribbons = ((AddinExpress.MSO.ADXRibbons)(167938053));
            this.inspectorRibbonButtonReply.ScreenTip = "CalneZa Reply";
            this.inspectorRibbonButtonReply.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.inspectorRibbonButtonReply.SuperTip = "Reply to the sender with CalneZa";
            this.inspectorRibbonButtonReply.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonReplyClick);
            // 
            // outlookEvents
            // 
            this.outlookEvents.Quit += new System.EventHandler(this.OnApplicationQuit);
            // 
            // ribbonTabCalneza
            // 
            this.ribbonTabCalneza.Caption = "CalneZa";
            this.ribbonTabCalneza.Controls.Add(this.ribbonGroupCalnezaSettings);
            this.ribbonTabCalneza.Id = "adxRibbonTab_d800c6c8a85f468d971439453e57df93";
            this.ribbonTabCalneza.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16777216));
            // 
            // ribbonGroupCalnezaSettings
            // 
            this.ribbonGroupCalnezaSettings.Caption = "Settings";
            this.ribbonGroupCalnezaSettings.Controls.Add(this.ribbonButtonCheckForUpdate);
            this.ribbonGroupCalnezaSettings.Controls.Add(this.ribbonSeparator);
            this.ribbonGroupCalnezaSettings.Controls.Add(this.ribbonButtonSignIn);
            this.ribbonGroupCalnezaSettings.Controls.Add(this.ribbonButtonSignOut);
            this.ribbonGroupCalnezaSettings.Id = "adxRibbonGroup_b4ff1aae3714432095e01c3a1495036e";
            this.ribbonGroupCalnezaSettings.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonGroupCalnezaSettings.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16777216));
            // 
            // ribbonButtonCheckForUpdate
            // 
            this.ribbonButtonCheckForUpdate.Caption = "Check for Updates";
            this.ribbonButtonCheckForUpdate.Id = "adxRibbonButton_9b7406b24cdb445fafd426de0aeab92b";
            this.ribbonButtonCheckForUpdate.Image = 3;
            this.ribbonButtonCheckForUpdate.ImageList = this.largeImages;
            this.ribbonButtonCheckForUpdate.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonButtonCheckForUpdate.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16777216));
            this.ribbonButtonCheckForUpdate.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.ribbonButtonCheckForUpdate.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.OnCheckForUpdateClick);
            // 
            // ribbonSeparator
            // 
            this.ribbonSeparator.Id = "adxRibbonSeparator_e6992284f8fe4f80a971aa8184a28f52";
            this.ribbonSeparator.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16777216));
            // 
            // ribbonButtonSignIn
            // 
            this.ribbonButtonSignIn.Caption = "Sign in";
            this.ribbonButtonSignIn.Id = "adxRibbonButton_a10dc9bdf8bf43c5b0655031c49d23c8";
            this.ribbonButtonSignIn.Image = 1;
            this.ribbonButtonSignIn.ImageList = this.largeImages;
            this.ribbonButtonSignIn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonButtonSignIn.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16777216));
            this.ribbonButtonSignIn.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.ribbonButtonSignIn.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonSignInClick);
            // 
            // ribbonButtonSignOut
            // 
            this.ribbonButtonSignOut.Caption = "Sign out";
            this.ribbonButtonSignOut.Id = "adxRibbonButton_dfe955c959a643fe914a6e293be35716";
            this.ribbonButtonSignOut.Image = 2;
            this.ribbonButtonSignOut.ImageList = this.largeImages;
            this.ribbonButtonSignOut.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonButtonSignOut.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16777216));
            this.ribbonButtonSignOut.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.ribbonButtonSignOut.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonSignOutClick);
            // 
            // AddinModule
            // 
            this.AddinName = "CalneZa Outlook Addin";
            this.Description = "The CalneZa toolbar addin and contract integration";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.OnAddinInitialize);
            this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.OnAddinFinalize);

        }
        #endregion
    }
}
