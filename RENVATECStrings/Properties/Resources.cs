namespace RENVATECStrings.Properties {

    /// <summary>
    /// Strongly typed accessors for the interface strings embedded in this assembly. Every property
    /// is static and reads its text by key at call time. The file is produced from the matching
    /// .resx by the resource generator, so hand edits here are overwritten when the resources are
    /// regenerated. Add or rename strings in the .resx instead.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        /// <summary>
        /// Created on first use of ResourceManager and then reused for every lookup. It loads and
        /// caches resource sets per culture.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null until a caller assigns Culture. While it stays null, every lookup uses the calling
        /// thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Internal, so no code outside this assembly can create an instance. An instance would
        /// carry no state anyway, because every member is static.
        /// </summary>
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built only once, on the first read. Later reads return the cached
                // instance, so its per-culture resource sets are loaded only once.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the manifest name of the embedded .resources file,
                    // which is the default namespace plus the folder and file name. If the
                    // namespace or file moves without the name changing here, every lookup in this
                    // class fails. It then throws MissingManifestResourceException when no neutral
                    // resources can be found.
                    resourceMan = new global::System.Resources.ResourceManager("RENVATECStrings.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        ///   Looks up a localized string similar to 1hr.
        public static string Client_1hr {
            get {
                // GetString walks the fallback chain, for example de-DE, then de, then the neutral
                // resources. It returns null when no level defines the key, so a key removed from
                // the .resx makes the property return null rather than throw.
                return ResourceManager.GetString("Client_1hr", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to 24hr.
        public static string Client_24hr {
            get {
                return ResourceManager.GetString("Client_24hr", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to About.
        public static string Client_About {
            get {
                return ResourceManager.GetString("Client_About", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Accounts.
        public static string Client_Accounts {
            get {
                return ResourceManager.GetString("Client_Accounts", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Action.
        public static string Client_Action {
            get {
                return ResourceManager.GetString("Client_Action", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Add department.
        public static string Client_AddDepartment {
            get {
                return ResourceManager.GetString("Client_AddDepartment", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Add factory.
        public static string Client_AddFactory {
            get {
                return ResourceManager.GetString("Client_AddFactory", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Add machine.
        public static string Client_AddMachine {
            get {
                return ResourceManager.GetString("Client_AddMachine", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Address.
        public static string Client_Address {
            get {
                return ResourceManager.GetString("Client_Address", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Add routine.
        public static string Client_AddRoutine {
            get {
                return ResourceManager.GetString("Client_AddRoutine", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Administrator.
        public static string Client_Administrator {
            get {
                return ResourceManager.GetString("Client_Administrator", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to The account will not be allowed to access into web application. The power user can not create or delete any accounts..
        public static string Client_AdminMessageWarning {
            get {
                return ResourceManager.GetString("Client_AdminMessageWarning", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to All devices performance.
        public static string Client_AllDevicePerformance {
            get {
                return ResourceManager.GetString("Client_AllDevicePerformance", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to All factories.
        public static string Client_AllFactories {
            get {
                return ResourceManager.GetString("Client_AllFactories", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to All factories - Dashboard.
        public static string Client_AllFactoriesDashboard {
            get {
                return ResourceManager.GetString("Client_AllFactoriesDashboard", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to All measurement quality.
        public static string Client_AllMeasurementQuality {
            get {
                return ResourceManager.GetString("Client_AllMeasurementQuality", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to All operator performance.
        public static string Client_AllOperatorPerformance {
            get {
                return ResourceManager.GetString("Client_AllOperatorPerformance", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Apply changes.
        public static string Client_ApplyChanges {
            get {
                return ResourceManager.GetString("Client_ApplyChanges", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Apply texture.
        public static string Client_ApplyTexture {
            get {
                return ResourceManager.GetString("Client_ApplyTexture", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Assign.
        public static string Client_Assign {
            get {
                return ResourceManager.GetString("Client_Assign", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Assign to.
        public static string Client_AssignTo {
            get {
                return ResourceManager.GetString("Client_AssignTo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Assign to factory.
        public static string Client_AssignToFactoryString {
            get {
                return ResourceManager.GetString("Client_AssignToFactoryString", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Available hubs.
        public static string Client_AvailableHubs {
            get {
                return ResourceManager.GetString("Client_AvailableHubs", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Back.
        public static string Client_Back {
            get {
                return ResourceManager.GetString("Client_Back", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Loading part from CAD file failed with parameter.
        public static string Client_BadCadFile {
            get {
                return ResourceManager.GetString("Client_BadCadFile", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to The boundary crosses over!.
        public static string Client_BoundaryCrossOverMessage {
            get {
                return ResourceManager.GetString("Client_BoundaryCrossOverMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to The boundary values are the same!.
        public static string Client_BoundarySameMessage {
            get {
                return ResourceManager.GetString("Client_BoundarySameMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Build date.
        public static string Client_BuildDate {
            get {
                return ResourceManager.GetString("Client_BuildDate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Build number.
        public static string Client_BuildNumber {
            get {
                return ResourceManager.GetString("Client_BuildNumber", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Busy.
        public static string Client_Busy {
            get {
                return ResourceManager.GetString("Client_Busy", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to CAD display error.
        public static string Client_CADDisplayError {
            get {
                return ResourceManager.GetString("Client_CADDisplayError", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Cad menu.
        public static string Client_CadMenu {
            get {
                return ResourceManager.GetString("Client_CadMenu", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Cad snapshot.
        public static string Client_CadSnapshot {
            get {
                return ResourceManager.GetString("Client_CadSnapshot", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Cancel.
        public static string Client_Cancel {
            get {
                return ResourceManager.GetString("Client_Cancel", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Change password.
        public static string Client_ChangePassword {
            get {
                return ResourceManager.GetString("Client_ChangePassword", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Charts.
        public static string Client_Charts {
            get {
                return ResourceManager.GetString("Client_Charts", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Chart type.
        public static string Client_ChartType {
            get {
                return ResourceManager.GetString("Client_ChartType", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Custom name.
        public static string Client_ClientName {
            get {
                return ResourceManager.GetString("Client_ClientName", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Clipboard copy is not supported for this browser. Please use key combination &apos;Ctrl-C&apos; instead..
        public static string Client_ClipboardCopyNotSupported {
            get {
                return ResourceManager.GetString("Client_ClipboardCopyNotSupported", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Close.
        public static string Client_Close {
            get {
                return ResourceManager.GetString("Client_Close", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Color map.
        public static string Client_ColorMap {
            get {
                return ResourceManager.GetString("Client_ColorMap", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Data loading is in process..
        public static string Client_ColorMapDataLoading {
            get {
                return ResourceManager.GetString("Client_ColorMapDataLoading", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Color map link is generated.
        public static string Client_ColorMapLinkGenerated {
            get {
                return ResourceManager.GetString("Client_ColorMapLinkGenerated", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Color map settings.
        public static string Client_ColorMapSettings {
            get {
                return ResourceManager.GetString("Client_ColorMapSettings", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Color theme.
        public static string Client_ColorTheme {
            get {
                return ResourceManager.GetString("Client_ColorTheme", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Comma.
        public static string Client_Comma {
            get {
                return ResourceManager.GetString("Client_Comma", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Comments for next step.
        public static string Client_CommentsForNextStep {
            get {
                return ResourceManager.GetString("Client_CommentsForNextStep", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Configuration.
        public static string Client_Configuration {
            get {
                return ResourceManager.GetString("Client_Configuration", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Configurations.
        public static string Client_Configurations {
            get {
                return ResourceManager.GetString("Client_Configurations", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Confirm delete.
        public static string Client_ConfirmDelete {
            get {
                return ResourceManager.GetString("Client_ConfirmDelete", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Confirm password must be in accordance with new password.
        public static string Client_ConfirmPasswordInfo {
            get {
                return ResourceManager.GetString("Client_ConfirmPasswordInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Confirm save.
        public static string Client_ConfirmSave {
            get {
                return ResourceManager.GetString("Client_ConfirmSave", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Please ask someone with administrator level account of the machine to add you into account list..
        public static string Client_ContactAdmin {
            get {
                return ResourceManager.GetString("Client_ContactAdmin", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Contact name.
        public static string Client_ContactName {
            get {
                return ResourceManager.GetString("Client_ContactName", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Copy color map link to clipboard.
        public static string Client_CopyColorMapLinkToClipboard {
            get {
                return ResourceManager.GetString("Client_CopyColorMapLinkToClipboard", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Count.
        public static string Client_Count {
            get {
                return ResourceManager.GetString("Client_Count", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Create.
        public static string Client_Create {
            get {
                return ResourceManager.GetString("Client_Create", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Created by.
        public static string Client_CreatedBy {
            get {
                return ResourceManager.GetString("Client_CreatedBy", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Creation date.
        public static string Client_CreationDate {
            get {
                return ResourceManager.GetString("Client_CreationDate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Critical.
        public static string Client_Critical {
            get {
                return ResourceManager.GetString("Client_Critical", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Dark.
        public static string Client_Dark {
            get {
                return ResourceManager.GetString("Client_Dark", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Dashboard.
        public static string Client_Dashboard {
            get {
                return ResourceManager.GetString("Client_Dashboard", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to DRF.
        public static string Client_DashboardRF {
            get {
                return ResourceManager.GetString("Client_DashboardRF", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Data compression.
        public static string Client_DataCompression {
            get {
                return ResourceManager.GetString("Client_DataCompression", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Model data is compressed on server for reducing data size..
        public static string Client_DataCompressionTip {
            get {
                return ResourceManager.GetString("Client_DataCompressionTip", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Date range.
        public static string Client_DateRange {
            get {
                return ResourceManager.GetString("Client_DateRange", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Date/time.
        public static string Client_DateTime {
            get {
                return ResourceManager.GetString("Client_DateTime", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Day.
        public static string Client_Day {
            get {
                return ResourceManager.GetString("Client_Day", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Friday.
        public static string Client_DayFriday {
            get {
                return ResourceManager.GetString("Client_DayFriday", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Fri.
        public static string Client_DayFriday_Abbreviation {
            get {
                return ResourceManager.GetString("Client_DayFriday_Abbreviation", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Monday.
        public static string Client_DayMonday {
            get {
                return ResourceManager.GetString("Client_DayMonday", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Mon.
        public static string Client_DayMonday_Abbreviation {
            get {
                return ResourceManager.GetString("Client_DayMonday_Abbreviation", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Days.
        public static string Client_Days {
            get {
                return ResourceManager.GetString("Client_Days", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Saturday.
        public static string Client_DaySaturday {
            get {
                return ResourceManager.GetString("Client_DaySaturday", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Sat.
        public static string Client_DaySaturday_Abbreviation {
            get {
                return ResourceManager.GetString("Client_DaySaturday_Abbreviation", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Sunday.
        public static string Client_DaySunday {
            get {
                return ResourceManager.GetString("Client_DaySunday", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Sun.
        public static string Client_DaySunday_Abbreviation {
            get {
                return ResourceManager.GetString("Client_DaySunday_Abbreviation", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Thursday.
        public static string Client_DayThursday {
            get {
                return ResourceManager.GetString("Client_DayThursday", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Thu.
        public static string Client_DayThursday_Abbreviation {
            get {
                return ResourceManager.GetString("Client_DayThursday_Abbreviation", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Tuesday.
        public static string Client_DayTuesday {
            get {
                return ResourceManager.GetString("Client_DayTuesday", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Tue.
        public static string Client_DayTuesday_Abbreviation {
            get {
                return ResourceManager.GetString("Client_DayTuesday_Abbreviation", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Wednesday.
        public static string Client_DayWednesday {
            get {
                return ResourceManager.GetString("Client_DayWednesday", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Wed.
        public static string Client_DayWednesday_Abbreviation {
            get {
                return ResourceManager.GetString("Client_DayWednesday_Abbreviation", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Warning days.
        public static string Client_DefaultWarningDays {
            get {
                return ResourceManager.GetString("Client_DefaultWarningDays", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Delete.
        public static string Client_Delete {
            get {
                return ResourceManager.GetString("Client_Delete", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Delete department.
        public static string Client_DeleteDepartment {
            get {
                return ResourceManager.GetString("Client_DeleteDepartment", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Delete factory.
        public static string Client_DeleteFactory {
            get {
                return ResourceManager.GetString("Client_DeleteFactory", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Delete file.
        public static string Client_DeleteFile {
            get {
                return ResourceManager.GetString("Client_DeleteFile", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Delete machine.
        public static string Client_DeleteMachine {
            get {
                return ResourceManager.GetString("Client_DeleteMachine", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Delete program.
        public static string Client_DeleteProgram {
            get {
                return ResourceManager.GetString("Client_DeleteProgram", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Delete user.
        public static string Client_DeleteUser {
            get {
                return ResourceManager.GetString("Client_DeleteUser", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to All the departments will be deleted! &lt;br/&gt; And all machine assigned to the department will remain the same!.
        public static string Client_DepartmentDeleteInfo {
            get {
                return ResourceManager.GetString("Client_DepartmentDeleteInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Allowed: English characters,Digits,Hypen,Underscore,Space.
        public static string Client_DepartmentNameValidInfo {
            get {
                return ResourceManager.GetString("Client_DepartmentNameValidInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Description.
        public static string Client_Description {
            get {
                return ResourceManager.GetString("Client_Description", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Disabled.
        public static string Client_Disabled {
            get {
                return ResourceManager.GetString("Client_Disabled", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Disable an account will automatically log out the account. The user can not login the application anymore..
        public static string Client_DisabledInfo {
            get {
                return ResourceManager.GetString("Client_DisabledInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Disconnected.
        public static string Client_Disconnected {
            get {
                return ResourceManager.GetString("Client_Disconnected", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Display count.
        public static string Client_DisplayCount {
            get {
                return ResourceManager.GetString("Client_DisplayCount", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Domain account.
        public static string Client_DomainAccount {
            get {
                return ResourceManager.GetString("Client_DomainAccount", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Download path.
        public static string Client_DownloadPath {
            get {
                return ResourceManager.GetString("Client_DownloadPath", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to If used a single backslash &apos;\&apos; in previous defined saving path,the this backslash will be replaced by &apos;\\&apos; -&gt; &apos;\\\\&apos; automatically.
        public static string Client_DownloadPathInfo {
            get {
                return ResourceManager.GetString("Client_DownloadPathInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Duration.
        public static string Client_Duration {
            get {
                return ResourceManager.GetString("Client_Duration", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Edge lines.
        public static string Client_EdgeLines {
            get {
                return ResourceManager.GetString("Client_EdgeLines", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Edit.
        public static string Client_Edit {
            get {
                return ResourceManager.GetString("Client_Edit", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Edit account.
        public static string Client_EditAccount {
            get {
                return ResourceManager.GetString("Client_EditAccount", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Edit department.
        public static string Client_EditDepartment {
            get {
                return ResourceManager.GetString("Client_EditDepartment", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Edit factory.
        public static string Client_EditFactory {
            get {
                return ResourceManager.GetString("Client_EditFactory", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Edit machine.
        public static string Client_EditMachine {
            get {
                return ResourceManager.GetString("Client_EditMachine", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Edit program.
        public static string Client_EditProgram {
            get {
                return ResourceManager.GetString("Client_EditProgram", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Edit schedule.
        public static string Client_EditScheduler {
            get {
                return ResourceManager.GetString("Client_EditScheduler", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Edit sensor settings.
        public static string Client_EditSensorSettings {
            get {
                return ResourceManager.GetString("Client_EditSensorSettings", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Edit workflow.
        public static string Client_EditWorkflow {
            get {
                return ResourceManager.GetString("Client_EditWorkflow", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Elapsed time.
        public static string Client_ElapsedTime {
            get {
                return ResourceManager.GetString("Client_ElapsedTime", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Email.
        public static string Client_Email {
            get {
                return ResourceManager.GetString("Client_Email", resourceCulture);
            }
        }
        
        /// <summary>
        /// No summary is generated for this key. Read the .resx for its text, including any format
        /// placeholders, before using it with string.Format.
        /// </summary>
        public static string Client_EmailMessage {
            get {
                return ResourceManager.GetString("Client_EmailMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// No summary is generated for this key. Check the .resx for its text before relying on its
        /// wording.
        /// </summary>
        public static string Client_EmailWarning {
            get {
                return ResourceManager.GetString("Client_EmailWarning", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to End.
        public static string Client_End {
            get {
                return ResourceManager.GetString("Client_End", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to End after.
        public static string Client_EndAfter {
            get {
                return ResourceManager.GetString("Client_EndAfter", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to End date.
        public static string Client_EndDate {
            get {
                return ResourceManager.GetString("Client_EndDate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to End date/time.
        public static string Client_EndDatetime {
            get {
                return ResourceManager.GetString("Client_EndDatetime", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Count:.
        public static string Client_EnterCount {
            get {
                return ResourceManager.GetString("Client_EnterCount", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Warning days:.
        public static string Client_EnterDays {
            get {
                return ResourceManager.GetString("Client_EnterDays", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Enter dashboard report folder.
        public static string Client_EnterDRFInfo {
            get {
                return ResourceManager.GetString("Client_EnterDRFInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Email:.
        public static string Client_EnterEmailInfo {
            get {
                return ResourceManager.GetString("Client_EnterEmailInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Name:.
        public static string Client_EnterNameInfo {
            get {
                return ResourceManager.GetString("Client_EnterNameInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Password:.
        public static string Client_EnterPasswordInfo {
            get {
                return ResourceManager.GetString("Client_EnterPasswordInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to New password:.
        public static string Client_EnterPasswordNew {
            get {
                return ResourceManager.GetString("Client_EnterPasswordNew", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Confirm password:.
        public static string Client_EnterPasswordNewRepeat {
            get {
                return ResourceManager.GetString("Client_EnterPasswordNewRepeat", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Old password.
        public static string Client_EnterPasswordOld {
            get {
                return ResourceManager.GetString("Client_EnterPasswordOld", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Enter worklfow report folder.
        public static string Client_EnterWRFInfo {
            get {
                return ResourceManager.GetString("Client_EnterWRFInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Environment report.
        public static string Client_EnvironmentReport {
            get {
                return ResourceManager.GetString("Client_EnvironmentReport", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Event.
        public static string Client_Event {
            get {
                return ResourceManager.GetString("Client_Event", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Events.
        public static string Client_Events {
            get {
                return ResourceManager.GetString("Client_Events", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to All Events.
        public static string Client_EventsPlaceholder {
            get {
                return ResourceManager.GetString("Client_EventsPlaceholder", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Event type.
        public static string Client_EventType {
            get {
                return ResourceManager.GetString("Client_EventType", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to New exception occurred on server.
        public static string Client_Exception {
            get {
                return ResourceManager.GetString("Client_Exception", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to HttpStatusCode:{0}StackTrace:{1}data:{2}.
        public static string Client_ExceptionContent {
            get {
                return ResourceManager.GetString("Client_ExceptionContent", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Existing programs.
        public static string Client_ExistingPrograms {
            get {
                return ResourceManager.GetString("Client_ExistingPrograms", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Expiring date.
        public static string Client_ExpiringDate {
            get {
                return ResourceManager.GetString("Client_ExpiringDate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Export to Excel.
        public static string Client_ExportToExcel {
            get {
                return ResourceManager.GetString("Client_ExportToExcel", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Factories.
        public static string Client_Factories {
            get {
                return ResourceManager.GetString("Client_Factories", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Factory.
        public static string Client_Factory {
            get {
                return ResourceManager.GetString("Client_Factory", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Factory dashboard.
        public static string Client_FactoryDashboard {
            get {
                return ResourceManager.GetString("Client_FactoryDashboard", resourceCulture);
            }
        }
        
        /// <summary>
        /// No summary is generated for this key. Check the .resx for its text and any markup before
        /// rendering it.
        /// </summary>
        public static string Client_FactoryDeleteInfo {
            get {
                return ResourceManager.GetString("Client_FactoryDeleteInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Allowed: English characters,Chinese characters,Digits,Hypen,Underscore,Space.
        public static string Client_FactoryNameValidInfo {
            get {
                return ResourceManager.GetString("Client_FactoryNameValidInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Factory selection.
        public static string Client_FactorySelection {
            get {
                return ResourceManager.GetString("Client_FactorySelection", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Fail.
        public static string Client_FailInfo {
            get {
                return ResourceManager.GetString("Client_FailInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Feature.
        public static string Client_Feature {
            get {
                return ResourceManager.GetString("Client_Feature", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Features.
        public static string Client_Features {
            get {
                return ResourceManager.GetString("Client_Features", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Feature type.
        public static string Client_FeatureType {
            get {
                return ResourceManager.GetString("Client_FeatureType", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to File.
        public static string Client_File {
            get {
                return ResourceManager.GetString("Client_File", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to File name.
        public static string Client_FileName {
            get {
                return ResourceManager.GetString("Client_FileName", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Found.
        public static string Client_Found {
            get {
                return ResourceManager.GetString("Client_Found", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Fps.
        public static string Client_Fps {
            get {
                return ResourceManager.GetString("Client_Fps", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to From date.
        public static string Client_FromDate {
            get {
                return ResourceManager.GetString("Client_FromDate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Global.
        public static string Client_Global {
            get {
                return ResourceManager.GetString("Client_Global", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Go.
        public static string Client_Go {
            get {
                return ResourceManager.GetString("Client_Go", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Go to program detail.
        public static string Client_GoToProgramDetails {
            get {
                return ResourceManager.GetString("Client_GoToProgramDetails", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to High.
        public static string Client_High {
            get {
                return ResourceManager.GetString("Client_High", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Hour.
        public static string Client_Hour {
            get {
                return ResourceManager.GetString("Client_Hour", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Hours.
        public static string Client_Hours {
            get {
                return ResourceManager.GetString("Client_Hours", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Hr.
        public static string Client_HourShort {
            get {
                return ResourceManager.GetString("Client_HourShort", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Hours per day.
        public static string Client_HoursPerDay {
            get {
                return ResourceManager.GetString("Client_HoursPerDay", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Hubs.
        public static string Client_HubMgmt {
            get {
                return ResourceManager.GetString("Client_HubMgmt", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Hubs.
        public static string Client_Hubs {
            get {
                return ResourceManager.GetString("Client_Hubs", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Idle.
        public static string Client_Idle {
            get {
                return ResourceManager.GetString("Client_Idle", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Image upload.
        public static string Client_ImageUpload {
            get {
                return ResourceManager.GetString("Client_ImageUpload", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Please drag and drop an image file here to upload.
        public static string Client_ImageUploadMessage {
            get {
                return ResourceManager.GetString("Client_ImageUploadMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to File must be within size limitation.
        public static string Client_ImageUploadMessageFile {
            get {
                return ResourceManager.GetString("Client_ImageUploadMessageFile", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Supported file types are .png, .jpg, .gif.
        public static string Client_ImageUploadMessageFileType {
            get {
                return ResourceManager.GetString("Client_ImageUploadMessageFileType", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Initiate workflow.
        public static string Client_Initiateworkflow {
            get {
                return ResourceManager.GetString("Client_Initiateworkflow", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Input path.
        public static string Client_InputPath {
            get {
                return ResourceManager.GetString("Client_InputPath", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Please input user name and password.
        public static string Client_InputUserNamePassword {
            get {
                return ResourceManager.GetString("Client_InputUserNamePassword", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Inspection and Planning.
        public static string Client_InspectionPlan {
            get {
                return ResourceManager.GetString("Client_InspectionPlan", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Inspect role.
        public static string Client_InspectRole {
            get {
                return ResourceManager.GetString("Client_InspectRole", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Installed programs.
        public static string Client_InstalledPrograms {
            get {
                return ResourceManager.GetString("Client_InstalledPrograms", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to The negative boundary values are not reasonable according to the step values!.
        public static string Client_InvalidNegativeBoundaryMessage {
            get {
                return ResourceManager.GetString("Client_InvalidNegativeBoundaryMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to The positive boundary values are not reasonable according to the step values!.
        public static string Client_InvalidPositiveBoundaryMessage {
            get {
                return ResourceManager.GetString("Client_InvalidPositiveBoundaryMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Only positive integer is accepted!.
        public static string Client_InvalidStepMessage {
            get {
                return ResourceManager.GetString("Client_InvalidStepMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Invalid user name or password!.
        public static string Client_InvalidUserOrPsd {
            get {
                return ResourceManager.GetString("Client_InvalidUserOrPsd", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Input path must end with backslash(\).
        public static string Client_IsFilePathInputValidateInfo {
            get {
                return ResourceManager.GetString("Client_IsFilePathInputValidateInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Please enter a numberical value between 0 and 8760.
        public static string Client_IsHourInputValidateInfo {
            get {
                return ResourceManager.GetString("Client_IsHourInputValidateInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Isometric view.
        public static string Client_IsometricView {
            get {
                return ResourceManager.GetString("Client_IsometricView", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Allowed:English characters,Digits,Dot,Hypen.
        public static string Client_IsVersionInputValidateInfo {
            get {
                return ResourceManager.GetString("Client_IsVersionInputValidateInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Keyword.
        public static string Client_Keyword {
            get {
                return ResourceManager.GetString("Client_Keyword", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Part number, Serial number, Measurement number.
        public static string Client_KeywordPlaceholder {
            get {
                return ResourceManager.GetString("Client_KeywordPlaceholder", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Last report count.
        public static string Client_LastNumReport {
            get {
                return ResourceManager.GetString("Client_LastNumReport", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Last number of reports.
        public static string Client_LastReportCount {
            get {
                return ResourceManager.GetString("Client_LastReportCount", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Last updated.
        public static string Client_LastUpdated {
            get {
                return ResourceManager.GetString("Client_LastUpdated", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to If you leave before saving, your changes will be lost..
        public static string Client_LeaveWarning {
            get {
                return ResourceManager.GetString("Client_LeaveWarning", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Light.
        public static string Client_Light {
            get {
                return ResourceManager.GetString("Client_Light", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Link.
        public static string Client_Link {
            get {
                return ResourceManager.GetString("Client_Link", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Linked hubs.
        public static string Client_LinkedHubs {
            get {
                return ResourceManager.GetString("Client_LinkedHubs", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Linked sensors.
        public static string Client_LinkedSensors {
            get {
                return ResourceManager.GetString("Client_LinkedSensors", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Link machines.
        public static string Client_LinkMachines {
            get {
                return ResourceManager.GetString("Client_LinkMachines", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Links.
        public static string Client_Links {
            get {
                return ResourceManager.GetString("Client_Links", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Live.
        public static string Client_Live {
            get {
                return ResourceManager.GetString("Client_Live", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Load.
        public static string Client_Load {
            get {
                return ResourceManager.GetString("Client_Load", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Loading part from CAD file....
        public static string Client_LoadingCadFile {
            get {
                return ResourceManager.GetString("Client_LoadingCadFile", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Loading part from CAD file and QDAS data....
        public static string Client_LoadingCadFileAndQdasData {
            get {
                return ResourceManager.GetString("Client_LoadingCadFileAndQdasData", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Loading part from QDAS data....
        public static string Client_LoadingQdasData {
            get {
                return ResourceManager.GetString("Client_LoadingQdasData", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Loading part, parameters, features and routine from svn file....
        public static string Client_LoadingSpfData {
            get {
                return ResourceManager.GetString("Client_LoadingSpfData", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Local.
        public static string Client_Local {
            get {
                return ResourceManager.GetString("Client_Local", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Location.
        public static string Client_Location {
            get {
                return ResourceManager.GetString("Client_Location", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Log.
        public static string Client_Log {
            get {
                return ResourceManager.GetString("Client_Log", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Log in.
        public static string Client_Login {
            get {
                return ResourceManager.GetString("Client_Login", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Low.
        public static string Client_Low {
            get {
                return ResourceManager.GetString("Client_Low", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Lower boundary.
        public static string Client_LowerBoundary {
            get {
                return ResourceManager.GetString("Client_LowerBoundary", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine.
        public static string Client_Machine {
            get {
                return ResourceManager.GetString("Client_Machine", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine - Production Rate by factory.
        public static string Client_Machine_ProductionRateByFactory {
            get {
                return ResourceManager.GetString("Client_Machine_ProductionRateByFactory", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine - Production Rate by set value.
        public static string Client_Machine_ProductionRateBySetValue {
            get {
                return ResourceManager.GetString("Client_Machine_ProductionRateBySetValue", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine category.
        public static string Client_MachineCategory {
            get {
                return ResourceManager.GetString("Client_MachineCategory", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to All the machines will be deleted..
        public static string Client_MachineDeleteInfo {
            get {
                return ResourceManager.GetString("Client_MachineDeleteInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machines.
        public static string Client_MachineMgmt {
            get {
                return ResourceManager.GetString("Client_MachineMgmt", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine name.
        public static string Client_MachineName {
            get {
                return ResourceManager.GetString("Client_MachineName", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to i.e. &apos;RENVATEC-EDGE-001&apos;.
        public static string Client_MachineNameHint1 {
            get {
                return ResourceManager.GetString("Client_MachineNameHint1", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Allowed: English characters,Digits,Hypen,Underscore,Space.
        public static string Client_MachineNameValidateInfo {
            get {
                return ResourceManager.GetString("Client_MachineNameValidateInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine notes.
        public static string Client_MachineNotes {
            get {
                return ResourceManager.GetString("Client_MachineNotes", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine report.
        public static string Client_MachineReport {
            get {
                return ResourceManager.GetString("Client_MachineReport", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machines.
        public static string Client_Machines {
            get {
                return ResourceManager.GetString("Client_Machines", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Please add machine to start Mobile Measurement System.
        public static string Client_MachinesFirstMessage {
            get {
                return ResourceManager.GetString("Client_MachinesFirstMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine status.
        public static string Client_MachineStatus {
            get {
                return ResourceManager.GetString("Client_MachineStatus", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine type.
        public static string Client_MachineType {
            get {
                return ResourceManager.GetString("Client_MachineType", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine usage.
        public static string Client_MachineUsage {
            get {
                return ResourceManager.GetString("Client_MachineUsage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine usage - Detailed report.
        public static string Client_MachineUsageDetailedChart {
            get {
                return ResourceManager.GetString("Client_MachineUsageDetailedChart", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine usage - Detailed report.
        public static string Client_MachineUsageDetailedText {
            get {
                return ResourceManager.GetString("Client_MachineUsageDetailedText", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine effective usage.
        public static string Client_MachineUsageEffectiveChart {
            get {
                return ResourceManager.GetString("Client_MachineUsageEffectiveChart", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine usage.
        public static string Client_MachineUsagePieChart {
            get {
                return ResourceManager.GetString("Client_MachineUsagePieChart", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine usage rate.
        public static string Client_MachineUsageRateChart {
            get {
                return ResourceManager.GetString("Client_MachineUsageRateChart", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine uptime and downtime.
        public static string Client_MachineUsageUptimeChart {
            get {
                return ResourceManager.GetString("Client_MachineUsageUptimeChart", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Manage links.
        public static string Client_ManageLinks {
            get {
                return ResourceManager.GetString("Client_ManageLinks", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Measurement qualification chart.
        public static string Client_MeasQualifiedChart {
            get {
                return ResourceManager.GetString("Client_MeasQualifiedChart", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Measurement report.
        public static string Client_MeasurementReport {
            get {
                return ResourceManager.GetString("Client_MeasurementReport", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Measurement report - Detailed report.
        public static string Client_MeasurementReportDetailedText {
            get {
                return ResourceManager.GetString("Client_MeasurementReportDetailedText", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Measurement report.
        public static string Client_MeasurementReportQualifiedChart {
            get {
                return ResourceManager.GetString("Client_MeasurementReportQualifiedChart", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Message.
        public static string Client_Message {
            get {
                return ResourceManager.GetString("Client_Message", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to mins of program run.
        public static string Client_MinOfProgramRun {
            get {
                return ResourceManager.GetString("Client_MinOfProgramRun", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Minutes.
        public static string Client_Minutes {
            get {
                return ResourceManager.GetString("Client_Minutes", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to RENVATEC.
        public static string Client_RENVATEC {
            get {
                return ResourceManager.GetString("Client_RENVATEC", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Mobile measurement system.
        public static string Client_RENVATECLoad {
            get {
                return ResourceManager.GetString("Client_RENVATECLoad", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to My tasks.
        public static string Client_MyTasks {
            get {
                return ResourceManager.GetString("Client_MyTasks", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Name.
        public static string Client_Name {
            get {
                return ResourceManager.GetString("Client_Name", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Please save the configurations before navigating away!.
        public static string Client_NavigateAway {
            get {
                return ResourceManager.GetString("Client_NavigateAway", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Negative.
        public static string Client_Negative {
            get {
                return ResourceManager.GetString("Client_Negative", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to New account.
        public static string Client_NewAccount {
            get {
                return ResourceManager.GetString("Client_NewAccount", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to New password must not be same with the current one.
        public static string Client_NewPasswordSameWarning {
            get {
                return ResourceManager.GetString("Client_NewPasswordSameWarning", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Next page.
        public static string Client_NextPage {
            get {
                return ResourceManager.GetString("Client_NextPage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to No.
        public static string Client_No {
            get {
                return ResourceManager.GetString("Client_No", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to No CAD file exists..
        public static string Client_NoCadFile {
            get {
                return ResourceManager.GetString("Client_NoCadFile", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to No chart data.
        public static string Client_NoChartData {
            get {
                return ResourceManager.GetString("Client_NoChartData", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to No color map data is found.
        public static string Client_NoColorMapDataFound {
            get {
                return ResourceManager.GetString("Client_NoColorMapDataFound", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to No color map product is found.
        public static string Client_NoColorMapProductFound {
            get {
                return ResourceManager.GetString("Client_NoColorMapProductFound", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to No data found. Please try later..
        public static string Client_NoDataFound {
            get {
                return ResourceManager.GetString("Client_NoDataFound", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to No end date.
        public static string Client_NoEndDate {
            get {
                return ResourceManager.GetString("Client_NoEndDate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to No matching qdas parts found.
        public static string Client_NoMatchingQdasPartsFound {
            get {
                return ResourceManager.GetString("Client_NoMatchingQdasPartsFound", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to None.
        public static string Client_None {
            get {
                return ResourceManager.GetString("Client_None", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Sorry, you don&apos;t have permission to access this page. Please contact your administrator..
        public static string Client_NoPrivilege {
            get {
                return ResourceManager.GetString("Client_NoPrivilege", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to No pulse devices linked..
        public static string Client_NoPulseDevicesMsg {
            get {
                return ResourceManager.GetString("Client_NoPulseDevicesMsg", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to No sensors have been selected..
        public static string Client_NoSensorsSelectedMsg {
            get {
                return ResourceManager.GetString("Client_NoSensorsSelectedMsg", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Not allowed to login to web interface: your account doesn&apos;t have related right. Please contact your administrator..
        public static string Client_NotAllowedToLogin {
            get {
                return ResourceManager.GetString("Client_NotAllowedToLogin", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Notes.
        public static string Client_Notes {
            get {
                return ResourceManager.GetString("Client_Notes", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Allowed:English characters,Symbol!@&amp;#$%/(){}.;_-=.
        public static string Client_NotesValidateInfo {
            // The stored value contains a raw '&'. &amp; is XML escaping in the doc comment. When
            // shown as HTML it must be encoded again.
            get {
                return ResourceManager.GetString("Client_NotesValidateInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Notifications.
        public static string Client_Notifications {
            get {
                return ResourceManager.GetString("Client_Notifications", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Notifications query days.
        public static string Client_NotificationsQueryDays {
            get {
                return ResourceManager.GetString("Client_NotificationsQueryDays", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Number.
        public static string Client_Number {
            get {
                return ResourceManager.GetString("Client_Number", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Number of cycles.
        public static string Client_NumberCycles {
            get {
                return ResourceManager.GetString("Client_NumberCycles", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Notifications query days and number of events can only accept positive integer.
        public static string Client_NumberOfEventsValidation {
            get {
                return ResourceManager.GetString("Client_NumberOfEventsValidation", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Number of times.
        public static string Client_NumberTimes {
            get {
                return ResourceManager.GetString("Client_NumberTimes", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Occurrences.
        public static string Client_Occurrences {
            get {
                return ResourceManager.GetString("Client_Occurrences", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Offline.
        public static string Client_OffLine {
            get {
                return ResourceManager.GetString("Client_OffLine", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to OK.
        public static string Client_OK {
            get {
                return ResourceManager.GetString("Client_OK", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Online help.
        public static string Client_OnlineHelp {
            get {
                return ResourceManager.GetString("Client_OnlineHelp", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Only show out of tolerance parts.
        public static string Client_OnlyShowOutTol {
            get {
                return ResourceManager.GetString("Client_OnlyShowOutTol", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Operation.
        public static string Client_Operation {
            get {
                return ResourceManager.GetString("Client_Operation", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Operator.
        public static string Client_Operator {
            get {
                return ResourceManager.GetString("Client_Operator", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Out of tol.
        public static string Client_OutofTol {
            get {
                return ResourceManager.GetString("Client_OutofTol", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Part id.
        public static string Client_PartId {
            get {
                return ResourceManager.GetString("Client_PartId", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Part number.
        public static string Client_PartNumber {
            get {
                return ResourceManager.GetString("Client_PartNumber", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to If you&apos;ve forgotten your password, please select the contact icon in top bar and follow instructions by email..
        public static string Client_PasswordMessage {
            get {
                return ResourceManager.GetString("Client_PasswordMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to New password must not be same with the current one.
        public static string Client_PasswordSameWarning {
            get {
                return ResourceManager.GetString("Client_PasswordSameWarning", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Password setting.
        public static string Client_PasswordSetting {
            get {
                return ResourceManager.GetString("Client_PasswordSetting", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Password must have more than 5 symbols..
        public static string Client_PasswordWarning {
            get {
                return ResourceManager.GetString("Client_PasswordWarning", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Path.
        public static string Client_Path {
            get {
                return ResourceManager.GetString("Client_Path", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to PDF.
        public static string Client_PDF {
            get {
                return ResourceManager.GetString("Client_PDF", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Percentage.
        public static string Client_Percentage {
            get {
                return ResourceManager.GetString("Client_Percentage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Phone.
        public static string Client_Phone {
            get {
                return ResourceManager.GetString("Client_Phone", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Number only contains negative, positive integer or -1!.
        public static string Client_PosDoubleMessage {
            get {
                return ResourceManager.GetString("Client_PosDoubleMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Number only contains positive integer or -1!.
        public static string Client_PosIntMessage {
            get {
                return ResourceManager.GetString("Client_PosIntMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Positive.
        public static string Client_Positive {
            get {
                return ResourceManager.GetString("Client_Positive", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Power user.
        public static string Client_PowerUser {
            get {
                return ResourceManager.GetString("Client_PowerUser", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Previous page.
        public static string Client_PreviousPage {
            get {
                return ResourceManager.GetString("Client_PreviousPage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Production currency.
        public static string Client_ProductionCurrency {
            get {
                return ResourceManager.GetString("Client_ProductionCurrency", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Production rate.
        public static string Client_ProductionRate {
            get {
                return ResourceManager.GetString("Client_ProductionRate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Productivity summary report.
        public static string Client_ProductivitySummary {
            get {
                return ResourceManager.GetString("Client_ProductivitySummary", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Products.
        public static string Client_Products {
            get {
                return ResourceManager.GetString("Client_Products", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Program.
        public static string Client_Program {
            get {
                return ResourceManager.GetString("Client_Program", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Please enter a numberical value.
        public static string Client_ProgramIsHourInputValidateInfo {
            get {
                return ResourceManager.GetString("Client_ProgramIsHourInputValidateInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Link programs.
        public static string Client_ProgramLinks {
            get {
                return ResourceManager.GetString("Client_ProgramLinks", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Program name.
        public static string Client_ProgramName {
            get {
                return ResourceManager.GetString("Client_ProgramName", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to i.e. &apos;QC001&apos;.
        public static string Client_ProgramNameHint1 {
            get {
                return ResourceManager.GetString("Client_ProgramNameHint1", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to If this program has been published on server,the old one will be replaced..
        public static string Client_ProgramNameHint2 {
            get {
                return ResourceManager.GetString("Client_ProgramNameHint2", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Allowed:English characters,Telephone symbol(+) only used in first place,Symbol #/(){}_-=.
        public static string Client_ProgramNotesValidateInfo {
            get {
                return ResourceManager.GetString("Client_ProgramNotesValidateInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Programs.
        public static string Client_Programs {
            get {
                return ResourceManager.GetString("Client_Programs", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Program scheduler.
        public static string Client_ProgramScheduler {
            get {
                return ResourceManager.GetString("Client_ProgramScheduler", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Please stop running current program before pushing a new one..
        public static string Client_ProgramStopInfo {
            get {
                return ResourceManager.GetString("Client_ProgramStopInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Program usage.
        public static string Client_ProgramUsage {
            get {
                return ResourceManager.GetString("Client_ProgramUsage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Program version.
        public static string Client_ProgramVersion {
            get {
                return ResourceManager.GetString("Client_ProgramVersion", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Publish time.
        public static string Client_PublishDate {
            get {
                return ResourceManager.GetString("Client_PublishDate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Pulse data system crashed.
        public static string Client_PulseCrashEvent {
            get {
                return ResourceManager.GetString("Client_PulseCrashEvent", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Pulse data received.
        public static string Client_PulseDataReceived {
            get {
                return ResourceManager.GetString("Client_PulseDataReceived", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Default settings.
        public static string Client_PulseDefaultSettings {
            get {
                return ResourceManager.GetString("Client_PulseDefaultSettings", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Pulse event report.
        public static string Client_PulseEventReport {
            get {
                return ResourceManager.GetString("Client_PulseEventReport", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Humidity is out of normal range.
        public static string Client_PulseHumidityEvent {
            get {
                return ResourceManager.GetString("Client_PulseHumidityEvent", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Light level is out of normal range.
        public static string Client_PulseLightEvent {
            get {
                return ResourceManager.GetString("Client_PulseLightEvent", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to PCDMIS is closed.
        public static string Client_PulsePCDMISEvent {
            get {
                return ResourceManager.GetString("Client_PulsePCDMISEvent", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Air pressure is out of normal range.
        public static string Client_PulsePressureEvent {
            get {
                return ResourceManager.GetString("Client_PulsePressureEvent", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Pulse report.
        public static string Client_PulseReport {
            get {
                return ResourceManager.GetString("Client_PulseReport", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Temperature is out of normal range.
        public static string Client_PulseTemperatureEvent {
            get {
                return ResourceManager.GetString("Client_PulseTemperatureEvent", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Pulse.
        public static string Client_PulseTitle {
            get {
                return ResourceManager.GetString("Client_PulseTitle", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Vibration is out of normal range.
        public static string Client_PulseVibrationEvent {
            get {
                return ResourceManager.GetString("Client_PulseVibrationEvent", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Purchase date.
        public static string Client_PurchaseDate {
            get {
                return ResourceManager.GetString("Client_PurchaseDate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Push.
        public static string Client_Push {
            get {
                return ResourceManager.GetString("Client_Push", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Push program.
        public static string Client_PushProgram {
            get {
                return ResourceManager.GetString("Client_PushProgram", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Push programs.
        public static string Client_PushPrograms {
            get {
                return ResourceManager.GetString("Client_PushPrograms", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to QDAS language identifier.
        public static string Client_QdasLanguageId {
            get {
                return ResourceManager.GetString("Client_QdasLanguageId", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to The selected part has been linked already. 
        ///If no warning message, then client has not been running as an administrator..
        public static string Client_QdasPartLinkMessage {
            get {
                return ResourceManager.GetString("Client_QdasPartLinkMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Statistical process control.
        public static string Client_QSSTAT {
            get {
                return ResourceManager.GetString("Client_QSSTAT", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Qualified.
        public static string Client_Qualified {
            get {
                return ResourceManager.GetString("Client_Qualified", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Query Days Before Today.
        public static string Client_QueryDaysPlaceholder {
            get {
                return ResourceManager.GetString("Client_QueryDaysPlaceholder", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Range of Recurrence.
        public static string Client_RangeOfRecurrence {
            get {
                return ResourceManager.GetString("Client_RangeOfRecurrence", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Rate.
        public static string Client_Rate {
            get {
                return ResourceManager.GetString("Client_Rate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Recurrence Pattern.
        public static string Client_RecurrencePattern {
            get {
                return ResourceManager.GetString("Client_RecurrencePattern", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Please Reload Application to changed culture.
        public static string Client_ReloadMessage {
            get {
                return ResourceManager.GetString("Client_ReloadMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Remaining time.
        public static string Client_RemainingTime {
            get {
                return ResourceManager.GetString("Client_RemainingTime", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Remember me.
        public static string Client_RememberMe {
            get {
                return ResourceManager.GetString("Client_RememberMe", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Remove programs.
        public static string Client_RemovePrograms {
            get {
                return ResourceManager.GetString("Client_RemovePrograms", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Replace.
        public static string Client_Replace {
            get {
                return ResourceManager.GetString("Client_Replace", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to If the device already exists in the list,it will be replaced with the new one..
        public static string Client_ReplaceInfo {
            get {
                return ResourceManager.GetString("Client_ReplaceInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Report.
        public static string Client_Report {
            get {
                return ResourceManager.GetString("Client_Report", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Click to sort..
        public static string Client_ReportHeaderSortMsg {
            get {
                return ResourceManager.GetString("Client_ReportHeaderSortMsg", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Report type.
        public static string Client_ReportType {
            get {
                return ResourceManager.GetString("Client_ReportType", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Restore defaults.
        public static string Client_RestoreDefaults {
            get {
                return ResourceManager.GetString("Client_RestoreDefaults", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Restore files.
        public static string Client_RestoreFiles {
            get {
                return ResourceManager.GetString("Client_RestoreFiles", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Restrict access to factory.
        public static string Client_RestrictAccessToFactory {
            get {
                return ResourceManager.GetString("Client_RestrictAccessToFactory", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Revisions.
        public static string Client_Revisions {
            get {
                return ResourceManager.GetString("Client_Revisions", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Role.
        public static string Client_Role {
            get {
                return ResourceManager.GetString("Client_Role", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to All the selected routine will be &lt;b&gt;deleted &lt;/b&gt;!.
        public static string Client_RoutineDeleteInfo {
            get {
                return ResourceManager.GetString("Client_RoutineDeleteInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Please try again..
        public static string Client_RoutinePushMessage {
            get {
                return ResourceManager.GetString("Client_RoutinePushMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Routines.
        public static string Client_Routines {
            get {
                return ResourceManager.GetString("Client_Routines", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Please stop running current program before pushing a new one..
        public static string Client_RoutinesPushMessage {
            get {
                return ResourceManager.GetString("Client_RoutinesPushMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Save.
        public static string Client_Save {
            get {
                return ResourceManager.GetString("Client_Save", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Save links.
        public static string Client_SaveLinks {
            get {
                return ResourceManager.GetString("Client_SaveLinks", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to There is data not saved!.
        public static string Client_SaveWarning {
            get {
                return ResourceManager.GetString("Client_SaveWarning", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Scale to fit.
        public static string Client_ScaleToFit {
            get {
                return ResourceManager.GetString("Client_ScaleToFit", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Start Time.
        public static string Client_SchStarttime {
            get {
                return ResourceManager.GetString("Client_SchStarttime", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Search.
        public static string Client_Search {
            get {
                return ResourceManager.GetString("Client_Search", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Search accounts.
        public static string Client_SearchAccounts {
            get {
                return ResourceManager.GetString("Client_SearchAccounts", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Search factories.
        public static string Client_SearchFactories {
            get {
                return ResourceManager.GetString("Client_SearchFactories", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Search machines.
        public static string Client_SearchMachines {
            get {
                return ResourceManager.GetString("Client_SearchMachines", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Search parts.
        public static string Client_SearchParts {
            get {
                return ResourceManager.GetString("Client_SearchParts", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Search routines.
        public static string Client_SearchRoutines {
            get {
                return ResourceManager.GetString("Client_SearchRoutines", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Select All.
        public static string Client_SelectAll {
            get {
                return ResourceManager.GetString("Client_SelectAll", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Please select machine(s) and only one version.
        public static string Client_SelectOneVersion {
            get {
                return ResourceManager.GetString("Client_SelectOneVersion", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Select part.
        public static string Client_SelectPart {
            get {
                return ResourceManager.GetString("Client_SelectPart", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Select product.
        public static string Client_SelectProduct {
            get {
                return ResourceManager.GetString("Client_SelectProduct", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Sensors.
        public static string Client_Sensors {
            get {
                return ResourceManager.GetString("Client_Sensors", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Sensor settings.
        public static string Client_SensorSettings {
            get {
                return ResourceManager.GetString("Client_SensorSettings", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to The sensor value may change after 1 minute..
        public static string Client_SensorValue {
            get {
                return ResourceManager.GetString("Client_SensorValue", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Serial number.
        public static string Client_SerialNo {
            get {
                return ResourceManager.GetString("Client_SerialNo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to License is not compatible..
        public static string Client_SessionLicenseError {
            get {
                return ResourceManager.GetString("Client_SessionLicenseError", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Session state has been restored. Your changes may have been lost!.
        public static string Client_SessionStateError {
            get {
                return ResourceManager.GetString("Client_SessionStateError", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Your session has expired, please log in again..
        public static string Client_SessionTimeout {
            get {
                return ResourceManager.GetString("Client_SessionTimeout", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Set to defaults.
        public static string Client_SetDefaults {
            get {
                return ResourceManager.GetString("Client_SetDefaults", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled "Maichines", and the property name repeats it. Both must stay
        /// identical to the .resx entry, so correct the spelling in both places or neither.
        /// </summary>
        public static string Client_SetLinkByMaichines {
            get {
                return ResourceManager.GetString("Client_SetLinkByMaichines", resourceCulture);
            }
        }
        
        /// <summary>
        /// No summary is generated for this key. Check the .resx for its text.
        /// </summary>
        public static string Client_SetLinkByPrograms {
            get {
                return ResourceManager.GetString("Client_SetLinkByPrograms", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Settings.
        public static string Client_Settings {
            get {
                return ResourceManager.GetString("Client_Settings", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Copy to clipboard this link for sharing with other users..
        public static string Client_ShareColorMapLinkTip {
            get {
                return ResourceManager.GetString("Client_ShareColorMapLinkTip", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Page.
        public static string Client_ShowPage {
            get {
                return ResourceManager.GetString("Client_ShowPage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Sign in.
        public static string Client_SignIn {
            get {
                return ResourceManager.GetString("Client_SignIn", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Sign in to your account.
        public static string Client_SignInYourAccount {
            get {
                return ResourceManager.GetString("Client_SignInYourAccount", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Sign out.
        public static string Client_SignOut {
            get {
                return ResourceManager.GetString("Client_SignOut", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Source objects.
        public static string Client_SourceObject {
            get {
                return ResourceManager.GetString("Client_SourceObject", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Source type.
        public static string Client_SourceType {
            get {
                return ResourceManager.GetString("Client_SourceType", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Revision.
        public static string Client_SpfRevision {
            get {
                return ResourceManager.GetString("Client_SpfRevision", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Standard user.
        public static string Client_StandardUser {
            get {
                return ResourceManager.GetString("Client_StandardUser", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Start.
        public static string Client_Start {
            get {
                return ResourceManager.GetString("Client_Start", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Start date.
        public static string Client_StartDate {
            get {
                return ResourceManager.GetString("Client_StartDate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Start date/time.
        public static string Client_StartDatetime {
            get {
                return ResourceManager.GetString("Client_StartDatetime", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Start date should not be later than end date.
        public static string Client_StartEndDateMessage {
            get {
                return ResourceManager.GetString("Client_StartEndDateMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Start time.
        public static string Client_StartTime {
            get {
                return ResourceManager.GetString("Client_StartTime", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Status.
        public static string Client_Status {
            get {
                return ResourceManager.GetString("Client_Status", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Std operation.
        public static string Client_StdOperation {
            get {
                return ResourceManager.GetString("Client_StdOperation", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Standard runtime.
        public static string Client_StdRunTime {
            get {
                return ResourceManager.GetString("Client_StdRunTime", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Steps.
        public static string Client_Steps {
            get {
                return ResourceManager.GetString("Client_Steps", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Success.
        public static string Client_Success {
            get {
                return ResourceManager.GetString("Client_Success", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Success.
        public static string Client_SuccessInfo {
            get {
                return ResourceManager.GetString("Client_SuccessInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Swing.
        public static string Client_Swing {
            get {
                return ResourceManager.GetString("Client_Swing", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Target date.
        public static string Client_TargetDate {
            get {
                return ResourceManager.GetString("Client_TargetDate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Task name.
        public static string Client_TaskName {
            get {
                return ResourceManager.GetString("Client_TaskName", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Temperature.
        public static string Client_Temperature {
            get {
                return ResourceManager.GetString("Client_Temperature", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Temperature trend chart.
        public static string Client_TemperatureTrendChart {
            get {
                return ResourceManager.GetString("Client_TemperatureTrendChart", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to This 2 week(s).
        public static string Client_This2Week {
            get {
                return ResourceManager.GetString("Client_This2Week", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to This Month.
        public static string Client_ThisMonth {
            get {
                return ResourceManager.GetString("Client_ThisMonth", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to This week.
        public static string Client_ThisWeek {
            get {
                return ResourceManager.GetString("Client_ThisWeek", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to This year.
        public static string Client_ThisYear {
            get {
                return ResourceManager.GetString("Client_ThisYear", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to To.
        public static string Client_To {
            get {
                return ResourceManager.GetString("Client_To", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to To date.
        public static string Client_ToDate {
            get {
                return ResourceManager.GetString("Client_ToDate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Today.
        public static string Client_Today {
            get {
                return ResourceManager.GetString("Client_Today", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Total.
        public static string Client_Total {
            get {
                return ResourceManager.GetString("Client_Total", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Total cost ({0}).
        public static string Client_TotalCost {
            get {
                return ResourceManager.GetString("Client_TotalCost", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Total hours.
        public static string Client_TotalHours {
            get {
                return ResourceManager.GetString("Client_TotalHours", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Transactions.
        public static string Client_Transactions {
            get {
                return ResourceManager.GetString("Client_Transactions", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Transparency.
        public static string Client_Transparency {
            get {
                return ResourceManager.GetString("Client_Transparency", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Twelve hour.
        public static string Client_TwelveHour {
            get {
                return ResourceManager.GetString("Client_TwelveHour", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Unit.
        public static string Client_Unit {
            get {
                return ResourceManager.GetString("Client_Unit", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Upgrade.
        public static string Client_Upgrade {
            get {
                return ResourceManager.GetString("Client_Upgrade", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Upload.
        public static string Client_Upload {
            get {
                return ResourceManager.GetString("Client_Upload", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to User.
        public static string Client_User {
            get {
                return ResourceManager.GetString("Client_User", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Change password.
        public static string Client_UserChangePassword {
            get {
                return ResourceManager.GetString("Client_UserChangePassword", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Change password at next login.
        public static string Client_UserChangePasswordNextLogin {
            get {
                return ResourceManager.GetString("Client_UserChangePasswordNextLogin", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to All the selected user accounts will be &lt;b&gt;deleted&lt;/b&gt; if them are all standard or powerful users..
        public static string Client_UserDeleteInfo {
            get {
                return ResourceManager.GetString("Client_UserDeleteInfo", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to User locked.
        public static string Client_UserLocked {
            get {
                return ResourceManager.GetString("Client_UserLocked", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to User name.
        public static string Client_UserName {
            get {
                return ResourceManager.GetString("Client_UserName", resourceCulture);
            }
        }
        
        /// <summary>
        /// No summary is generated for this key. Check the .resx for its text before use.
        /// </summary>
        public static string Client_UserNameMessage {
            get {
                return ResourceManager.GetString("Client_UserNameMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Please enter your user name.
        public static string Client_UserNameWarning {
            get {
                return ResourceManager.GetString("Client_UserNameWarning", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to User rate.
        public static string Client_UserRateChart {
            get {
                return ResourceManager.GetString("Client_UserRateChart", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to User report.
        public static string Client_UserReport {
            get {
                return ResourceManager.GetString("Client_UserReport", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to User restrictions.
        public static string Client_UserRestrictions {
            get {
                return ResourceManager.GetString("Client_UserRestrictions", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to User role.
        public static string Client_UserRole {
            get {
                return ResourceManager.GetString("Client_UserRole", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Value date.
        public static string Client_ValueDate {
            get {
                return ResourceManager.GetString("Client_ValueDate", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Version.
        public static string Client_Version {
            get {
                return ResourceManager.GetString("Client_Version", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Pause.
        public static string Client_VideoPause {
            get {
                return ResourceManager.GetString("Client_VideoPause", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Play.
        public static string Client_VideoPlay {
            get {
                return ResourceManager.GetString("Client_VideoPlay", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Skip backward.
        public static string Client_VideoSkipBack {
            get {
                return ResourceManager.GetString("Client_VideoSkipBack", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Skip forward.
        public static string Client_VideoSkipForward {
            get {
                return ResourceManager.GetString("Client_VideoSkipForward", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Step backward.
        public static string Client_VideoStepBack {
            get {
                return ResourceManager.GetString("Client_VideoStepBack", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Step forward.
        public static string Client_VideoStepForward {
            get {
                return ResourceManager.GetString("Client_VideoStepForward", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Stop.
        public static string Client_VideoStop {
            get {
                return ResourceManager.GetString("Client_VideoStop", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to View accounts.
        public static string Client_ViewAccounts {
            get {
                return ResourceManager.GetString("Client_ViewAccounts", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to View log.
        public static string Client_ViewLog {
            get {
                return ResourceManager.GetString("Client_ViewLog", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to View report.
        public static string Client_ViewReport {
            get {
                return ResourceManager.GetString("Client_ViewReport", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Warning.
        public static string Client_Warning {
            get {
                return ResourceManager.GetString("Client_Warning", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Warning days.
        public static string Client_WarningDays {
            get {
                return ResourceManager.GetString("Client_WarningDays", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Warning days before machine is disabled after it reaches its expiry date..
        public static string Client_WarningDaysBeforeMachineDisabled {
            get {
                return ResourceManager.GetString("Client_WarningDaysBeforeMachineDisabled", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to WebGL is not supported.
        public static string Client_WebGLIsNotSupported {
            get {
                return ResourceManager.GetString("Client_WebGLIsNotSupported", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Week.
        public static string Client_Week {
            get {
                return ResourceManager.GetString("Client_Week", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Welcome to quality monitoring system.
        public static string Client_WelcomePage {
            get {
                return ResourceManager.GetString("Client_WelcomePage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Wireframe.
        public static string Client_Wireframe {
            get {
                return ResourceManager.GetString("Client_Wireframe", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Workflow.
        public static string Client_Workflow {
            get {
                return ResourceManager.GetString("Client_Workflow", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Comment required to complete this step..
        public static string Client_Workflow_IsStepCommentRequired {
            get {
                return ResourceManager.GetString("Client_Workflow_IsStepCommentRequired", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Acknowledge.
        public static string Client_WorkflowAcknowledge {
            get {
                return ResourceManager.GetString("Client_WorkflowAcknowledge", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Current step.
        public static string Client_WorkflowActivedStep {
            get {
                return ResourceManager.GetString("Client_WorkflowActivedStep", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Approve.
        public static string Client_WorkflowApprove {
            get {
                return ResourceManager.GetString("Client_WorkflowApprove", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Claim.
        public static string Client_WorkflowClaim {
            get {
                return ResourceManager.GetString("Client_WorkflowClaim", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Complete.
        public static string Client_WorkflowComplete {
            get {
                return ResourceManager.GetString("Client_WorkflowComplete", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Delete.
        public static string Client_WorkflowDeleteButton {
            get {
                return ResourceManager.GetString("Client_WorkflowDeleteButton", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Are you sure to delete this workflow?.
        public static string Client_WorkflowDeleteMessage {
            get {
                return ResourceManager.GetString("Client_WorkflowDeleteMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to In progress.
        public static string Client_WorkflowInProgress {
            get {
                return ResourceManager.GetString("Client_WorkflowInProgress", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Overdue.
        public static string Client_WorkflowOverdue {
            get {
                return ResourceManager.GetString("Client_WorkflowOverdue", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Pause.
        public static string Client_WorkflowPauseButton {
            get {
                return ResourceManager.GetString("Client_WorkflowPauseButton", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Paused.
        public static string Client_WorkflowPaused {
            get {
                return ResourceManager.GetString("Client_WorkflowPaused", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Are you sure to pause now?.
        public static string Client_WorkflowPauseMessage {
            get {
                return ResourceManager.GetString("Client_WorkflowPauseMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Reassign.
        public static string Client_WorkflowReassign {
            get {
                return ResourceManager.GetString("Client_WorkflowReassign", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Reject.
        public static string Client_WorkflowReject {
            get {
                return ResourceManager.GetString("Client_WorkflowReject", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Resume.
        public static string Client_WorkflowResumeButton {
            get {
                return ResourceManager.GetString("Client_WorkflowResumeButton", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Do you want to resume?.
        public static string Client_WorkflowResumeMessage {
            get {
                return ResourceManager.GetString("Client_WorkflowResumeMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to WRF.
        public static string Client_WorkflowRF {
            get {
                return ResourceManager.GetString("Client_WorkflowRF", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Workflows.
        public static string Client_Workflows {
            get {
                return ResourceManager.GetString("Client_Workflows", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Steps.
        public static string Client_WorkflowSteps {
            get {
                return ResourceManager.GetString("Client_WorkflowSteps", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Working days.
        public static string Client_WorkingDays {
            get {
                return ResourceManager.GetString("Client_WorkingDays", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Work time.
        public static string Client_WorkTime {
            get {
                return ResourceManager.GetString("Client_WorkTime", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Yes.
        public static string Client_Yes {
            get {
                return ResourceManager.GetString("Client_Yes", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Cancel.
        public static string Common_Cancel {
            get {
                return ResourceManager.GetString("Common_Cancel", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Failed!.
        public static string Common_Failed {
            get {
                return ResourceManager.GetString("Common_Failed", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to RENVATEC Edge client server settings.
        public static string Common_RENVATECServerSettings {
            get {
                return ResourceManager.GetString("Common_RENVATECServerSettings", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to OK.
        public static string Common_OK {
            get {
                return ResourceManager.GetString("Common_OK", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Data server initialization...
        public static string Controller_DataServerInitialization {
            get {
                return ResourceManager.GetString("Controller_DataServerInitialization", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to File upload error!.
        public static string Controller_FileUploadError {
            get {
                return ResourceManager.GetString("Controller_FileUploadError", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to User locked.
        public static string Controller_LockUser {
            get {
                return ResourceManager.GetString("Controller_LockUser", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Login failed.
        public static string Controller_LoginFailed {
            get {
                return ResourceManager.GetString("Controller_LoginFailed", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Logout.
        public static string Controller_Logout {
            get {
                return ResourceManager.GetString("Controller_Logout", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to RENVATEC edge client service initialization...
        public static string Controller_RENVATECEdgeClientServiceInitialization {
            get {
                return ResourceManager.GetString("Controller_RENVATECEdgeClientServiceInitialization", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Qdas initialization...
        public static string Controller_QdasInitialization {
            get {
                return ResourceManager.GetString("Controller_QdasInitialization", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to There is network error, saving restriction factory failed , please try again later!.
        public static string Controller_SaveUserFactoryRestrict {
            get {
                return ResourceManager.GetString("Controller_SaveUserFactoryRestrict", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to There is network error, saving inspection role failed , please try again later!.
        public static string Controller_SaveUserInspctRole {
            get {
                return ResourceManager.GetString("Controller_SaveUserInspctRole", resourceCulture);
            }
        }
        
        /// <summary>
        /// No summary is generated for this key. If it is used as a format string, the .resx value
        /// decides how many arguments it needs.
        /// </summary>
        public static string Dao_DomainLoginErrorMessage {
            get {
                return ResourceManager.GetString("Dao_DomainLoginErrorMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Factory name exists.
        public static string Dao_FactoryNameExist {
            get {
                return ResourceManager.GetString("Dao_FactoryNameExist", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Machine name exists.
        public static string Dao_MachineNameExist {
            get {
                return ResourceManager.GetString("Dao_MachineNameExist", resourceCulture);
            }
        }
        
        /// <summary>
        /// No summary is generated for this key. Check the .resx for placeholders before formatting
        /// it.
        /// </summary>
        public static string Dao_NameExist {
            get {
                return ResourceManager.GetString("Dao_NameExist", resourceCulture);
            }
        }
        
        /// <summary>
        /// No summary is generated for this key. Check the .resx for its text.
        /// </summary>
        public static string Dao_NoLoginData {
            get {
                return ResourceManager.GetString("Dao_NoLoginData", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Routine name exists.
        public static string Dao_RoutineNameExist {
            get {
                return ResourceManager.GetString("Dao_RoutineNameExist", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Routine set exists.
        public static string Dao_RoutineSetExists {
            get {
                return ResourceManager.GetString("Dao_RoutineSetExists", resourceCulture);
            }
        }
        
        /// <summary>
        /// No summary is generated for this key. Check the .resx for its text.
        /// </summary>
        public static string Dao_SPFLoginException {
            get {
                return ResourceManager.GetString("Dao_SPFLoginException", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Account exists.
        public static string Dao_UserNameExist {
            get {
                return ResourceManager.GetString("Dao_UserNameExist", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Your email address is not found in server. Contact your system administrator..
        public static string RENVATEC_HelpOrovider_NotFineHelp {
            // The key name keeps its misspellings ("Orovider", "Fine"). Renaming it means changing
            // the .resx entry and every caller together.
            get {
                return ResourceManager.GetString("RENVATEC_HelpOrovider_NotFineHelp", resourceCulture);
            }
        }
        
        /// <summary>
        /// The name suggests a format template rather than display text, and no summary is
        /// generated. A translation that changes its placeholders would break whatever formats it.
        /// </summary>
        public static string RENVATECLoggerAPIBaseFormat {
            get {
                return ResourceManager.GetString("RENVATECLoggerAPIBaseFormat", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Pulse data server.
        public static string Pulse_DataServerService {
            get {
                return ResourceManager.GetString("Pulse_DataServerService", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Pulse edge client service.
        public static string Pulse_EdgeClientService {
            get {
                return ResourceManager.GetString("Pulse_EdgeClientService", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to General Exception.
        public static string Pulse_GeneralException {
            get {
                return ResourceManager.GetString("Pulse_GeneralException", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to No pulse events occurred yet.
        public static string Pulse_NoEventsMessage {
            get {
                return ResourceManager.GetString("Pulse_NoEventsMessage", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Pulse save config Exception.
        public static string Pulse_SaveException {
            get {
                return ResourceManager.GetString("Pulse_SaveException", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Pulse edge client endpoint Exception.
        public static string Pulse_ServiceEndpointException {
            get {
                return ResourceManager.GetString("Pulse_ServiceEndpointException", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Browser.
        public static string ServerSettingDialog_Browser {
            get {
                return ResourceManager.GetString("ServerSettingDialog_Browser", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Clear.
        public static string ServerSettingDialog_Clear {
            get {
                return ResourceManager.GetString("ServerSettingDialog_Clear", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Data server.
        public static string ServerSettingDialog_DataServer {
            get {
                return ResourceManager.GetString("ServerSettingDialog_DataServer", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Delete.
        public static string ServerSettingDialog_Delete {
            get {
                return ResourceManager.GetString("ServerSettingDialog_Delete", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to File server.
        public static string ServerSettingDialog_FileServer {
            get {
                return ResourceManager.GetString("ServerSettingDialog_FileServer", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to File site name.
        public static string ServerSettingDialog_FileSiteName {
            get {
                return ResourceManager.GetString("ServerSettingDialog_FileSiteName", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Qdas server.
        public static string ServerSettingDialog_QDasServer {
            get {
                return ResourceManager.GetString("ServerSettingDialog_QDasServer", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Qdas site name.
        public static string ServerSettingDialog_QDasSiteName {
            get {
                return ResourceManager.GetString("ServerSettingDialog_QDasSiteName", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Server.
        public static string ServerSettingDialog_Server {
            get {
                return ResourceManager.GetString("ServerSettingDialog_Server", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Server settings.
        public static string ServerSettingDialog_ServerSettings {
            get {
                return ResourceManager.GetString("ServerSettingDialog_ServerSettings", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Site name.
        public static string ServerSettingDialog_SiteName {
            get {
                return ResourceManager.GetString("ServerSettingDialog_SiteName", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Click to clear upload folder.
        public static string ServerSettingDialog_TooltipClearUploadFolder {
            get {
                return ResourceManager.GetString("ServerSettingDialog_TooltipClearUploadFolder", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Upload folder.
        public static string ServerSettingDialog_UploadFolder {
            get {
                return ResourceManager.GetString("ServerSettingDialog_UploadFolder", resourceCulture);
            }
        }
        
        ///   Looks up a localized string similar to Vault.
        public static string ServerSettingDialog_Vault {
            get {
                return ResourceManager.GetString("ServerSettingDialog_Vault", resourceCulture);
            }
        }
    }
}
