namespace EVRIVIK.Utilities {
    public partial class Localization {
        
        public static string main_Tree_delete_tooltip {
            get {
                return ResourceManager.GetString("main_Tree_delete_tooltip", resourceCulture);
            }
        }

        public static string main_Tree_paste {
            get {
                return ResourceManager.GetString("main_Tree_paste", resourceCulture);
            }
        }
        
        public static string main_Tree_tooltip {
            get {
                return ResourceManager.GetString("main_Tree_tooltip", resourceCulture);
            }
        }
        
        public static string ManDescLong {
            get {
                return ResourceManager.GetString("ManDescLong", resourceCulture);
            }
        }
        
        public static string Manu {
            get {
                return ResourceManager.GetString("Manu", resourceCulture);
            }
        }
        
        public static string ManuDesLong {
            get {
                return ResourceManager.GetString("ManuDesLong", resourceCulture);
            }
        }
        
        public static string Manufacturer_InfoText {
            get {
                return ResourceManager.GetString("Manufacturer_InfoText", resourceCulture);
            }
        }
        
        public static string Manufacturer_properties_cancel {
            get {
                return ResourceManager.GetString("Manufacturer_properties_cancel", resourceCulture);
            }
        }
        
        public static string Manufacturer_properties_cancel_tooltip {
            get {
                return ResourceManager.GetString("Manufacturer_properties_cancel_tooltip", resourceCulture);
            }
        }
        
        public static string Manufacturer_properties_close {
            get {
                return ResourceManager.GetString("Manufacturer_properties_close", resourceCulture);
            }
        }
        
        public static string Manufacturer_properties_close_tooltip {
            get {
                return ResourceManager.GetString("Manufacturer_properties_close_tooltip", resourceCulture);
            }
        }
        
        public static string Manufacturer_properties_description {
            get {
                return ResourceManager.GetString("Manufacturer_properties_description", resourceCulture);
            }
        }
        
        public static string Manufacturer_properties_fileFilter {
            get {
                return ResourceManager.GetString("Manufacturer_properties_fileFilter", resourceCulture);
            }
        }
        
        public static string Manufacturer_properties_fileFilterAll {
            get {
                return ResourceManager.GetString("Manufacturer_properties_fileFilterAll", resourceCulture);
            }
        }
        
        public static string Manufacturer_properties_header {
            get {
                return ResourceManager.GetString("Manufacturer_properties_header", resourceCulture);
            }
        }
        
        public static string Manufacturer_properties_icon {
            get {
                return ResourceManager.GetString("Manufacturer_properties_icon", resourceCulture);
            }
        }
        
        public static string Manufacturer_properties_name {
            get {
                return ResourceManager.GetString("Manufacturer_properties_name", resourceCulture);
            }
        }
        
        public static string Manufacturer_properties_URL {
            get {
                return ResourceManager.GetString("Manufacturer_properties_URL", resourceCulture);
            }
        }
        
        public static string Manufacturer_properties_version {
            get {
                return ResourceManager.GetString("Manufacturer_properties_version", resourceCulture);
            }
        }
        
        public static string Manufacturer_properties_version_note {
            get {
                return ResourceManager.GetString("Manufacturer_properties_version_note", resourceCulture);
            }
        }
        
        public static string ManuNameEmpty {
            get {
                return ResourceManager.GetString("ManuNameEmpty", resourceCulture);
            }
        }
        
        public static string ManuNameLong {
            get {
                return ResourceManager.GetString("ManuNameLong", resourceCulture);
            }
        }
        
        public static string ManuVerDefault {
            get {
                return ResourceManager.GetString("ManuVerDefault", resourceCulture);
            }
        }
        
        public static string miss {
            get {
                return ResourceManager.GetString("miss", resourceCulture);
            }
        }
        
        public static string MissingOrTooLong {
            get {
                return ResourceManager.GetString("MissingOrTooLong", resourceCulture);
            }
        }
        
        public static string MissingText {
            get {
                return ResourceManager.GetString("MissingText", resourceCulture);
            }
        }
        
        public static string MoreManu {
            get {
                return ResourceManager.GetString("MoreManu", resourceCulture);
            }
        }
        
        public static string Msg_Projname_miss {
            get {
                return ResourceManager.GetString("Msg_Projname_miss", resourceCulture);
            }
        }
        
        public static string Msg_remove_confirm {
            get {
                return ResourceManager.GetString("Msg_remove_confirm", resourceCulture);
            }
        }
        
        public static string MTBFid {
            get {
                return ResourceManager.GetString("MTBFid", resourceCulture);
            }
        }
        
        public static string MTTF_did {
            get {
                return ResourceManager.GetString("MTTF_did", resourceCulture);
            }
        }
        
        public static string MTTFdid {
            get {
                return ResourceManager.GetString("MTTFdid", resourceCulture);
            }
        }
        
        public static string MTTFid {
            get {
                return ResourceManager.GetString("MTTFid", resourceCulture);
            }
        }
        
        public static string Name_MaxLength_InfoMsg {
            get {
                return ResourceManager.GetString("Name_MaxLength_InfoMsg", resourceCulture);
            }
        }
        
        public static string Name_Text {
            get {
                return ResourceManager.GetString("Name_Text", resourceCulture);
            }
        }
        
        public static string Name_TooLong {
            get {
                return ResourceManager.GetString("Name_TooLong", resourceCulture);
            }
        }
        
        public static string namemiss {
            get {
                return ResourceManager.GetString("namemiss", resourceCulture);
            }
        }
        
        public static string No_Devicecopied {
            get {
                return ResourceManager.GetString("No_Devicecopied", resourceCulture);
            }
        }
        
        public static string No_Elements {
            get {
                return ResourceManager.GetString("No_Elements", resourceCulture);
            }
        }
        
        public static string No_Lib {
            get {
                return ResourceManager.GetString("No_Lib", resourceCulture);
            }
        }
        
        public static string No_UseCase {
            get {
                return ResourceManager.GetString("No_UseCase", resourceCulture);
            }
        }
        
        public static string no1 {
            get {
                return ResourceManager.GetString("no1", resourceCulture);
            }
        }
        
        public static string no3 {
            get {
                return ResourceManager.GetString("no3", resourceCulture);
            }
        }
        
        public static string NoFunSel {
            get {
                return ResourceManager.GetString("NoFunSel", resourceCulture);
            }
        }
        
        public static string noimp {
            get {
                return ResourceManager.GetString("noimp", resourceCulture);
            }
        }
        
        public static string Not_a_Subsystem {
            get {
                return ResourceManager.GetString("Not_a_Subsystem", resourceCulture);
            }
        }
        
        public static string NotConfirm_Demanadrate {
            get {
                return ResourceManager.GetString("NotConfirm_Demanadrate", resourceCulture);
            }
        }
        
        public static string Notification_Error {
            get {
                return ResourceManager.GetString("Notification_Error", resourceCulture);
            }
        }
        
        public static string Notification_Info {
            get {
                return ResourceManager.GetString("Notification_Info", resourceCulture);
            }
        }
        
        public static string Notification_Message {
            get {
                return ResourceManager.GetString("Notification_Message", resourceCulture);
            }
        }
        
        public static string Notification_None {
            get {
                return ResourceManager.GetString("Notification_None", resourceCulture);
            }
        }
        
        public static string Notification_Success {
            get {
                return ResourceManager.GetString("Notification_Success", resourceCulture);
            }
        }
        
        public static string Notification_UserNotification {
            get {
                return ResourceManager.GetString("Notification_UserNotification", resourceCulture);
            }
        }
        
        public static string Notification_Warning {
            get {
                return ResourceManager.GetString("Notification_Warning", resourceCulture);
            }
        }
        
        public static string NotValidValues {
            get {
                return ResourceManager.GetString("NotValidValues", resourceCulture);
            }
        }
        
        public static string NOUsc {
            get {
                return ResourceManager.GetString("NOUsc", resourceCulture);
            }
        }
        
        public static string OneSFCompulsion {
            get {
                return ResourceManager.GetString("OneSFCompulsion", resourceCulture);
            }
        }
        
        public static string OneSSCompulsion {
            get {
                return ResourceManager.GetString("OneSSCompulsion", resourceCulture);
            }
        }
        
        public static string OR {
            get {
                return ResourceManager.GetString("OR", resourceCulture);
            }
        }
        
        public static string pdfexport {
            get {
                return ResourceManager.GetString("pdfexport", resourceCulture);
            }
        }
        
        public static string PFHdID {
            get {
                return ResourceManager.GetString("PFHdID", resourceCulture);
            }
        }
        
        public static string PLAllelementsFaultexcluded {
            get {
                return ResourceManager.GetString("PLAllelementsFaultexcluded", resourceCulture);
            }
        }
        
        public static string PLnotVal {
            get {
                return ResourceManager.GetString("PLnotVal", resourceCulture);
            }
        }
        
        public static string Product_Activation_Title {
            get {
                return ResourceManager.GetString("Product_Activation_Title", resourceCulture);
            }
        }
        
        public static string Product_Registration_Title {
            get {
                return ResourceManager.GetString("Product_Registration_Title", resourceCulture);
            }
        }
        
        public static string Project_alreadyopen {
            get {
                return ResourceManager.GetString("Project_alreadyopen", resourceCulture);
            }
        }
        
        public static string Project_close_CRC_failed {
            get {
                return ResourceManager.GetString("Project_close_CRC_failed", resourceCulture);
            }
        }
        
        public static string Project_open_CRC_failed {
            get {
                return ResourceManager.GetString("Project_open_CRC_failed", resourceCulture);
            }
        }
        
        public static string Project_open_failed {
            get {
                return ResourceManager.GetString("Project_open_failed", resourceCulture);
            }
        }
        
        public static string ProjectNameSelection {
            get {
                return ResourceManager.GetString("ProjectNameSelection", resourceCulture);
            }
        }
        
        public static string properties_category {
            get {
                return ResourceManager.GetString("properties_category", resourceCulture);
            }
        }
        
        public static string RDFid {
            get {
                return ResourceManager.GetString("RDFid", resourceCulture);
            }
        }
        
        public static string RecentList_ProjMissed {
            get {
                return ResourceManager.GetString("RecentList_ProjMissed", resourceCulture);
            }
        }
        
        public static string Registration_Failed {
            get {
                return ResourceManager.GetString("Registration_Failed", resourceCulture);
            }
        }
        
        public static string Report_Error {
            get {
                return ResourceManager.GetString("Report_Error", resourceCulture);
            }
        }
        
        public static string Report_MemoryError {
            get {
                return ResourceManager.GetString("Report_MemoryError", resourceCulture);
            }
        }
        
        public static string Report_message_noTemplate {
            get {
                return ResourceManager.GetString("Report_message_noTemplate", resourceCulture);
            }
        }
        
        public static string rowID {
            get {
                return ResourceManager.GetString("rowID", resourceCulture);
            }
        }
        
        public static string SaveCorruptLibraries {
            get {
                return ResourceManager.GetString("SaveCorruptLibraries", resourceCulture);
            }
        }
        
        public static string SB_Low_TM {
            get {
                return ResourceManager.GetString("SB_Low_TM", resourceCulture);
            }
        }
        
        public static string Select_ManfExport {
            get {
                return ResourceManager.GetString("Select_ManfExport", resourceCulture);
            }
        }
        
        public static string SF_Low_TM_P1 {
            get {
                return ResourceManager.GetString("SF_Low_TM_P1", resourceCulture);
            }
        }
        
        public static string SF_Low_TM_P2 {
            get {
                return ResourceManager.GetString("SF_Low_TM_P2", resourceCulture);
            }
        }
        
        public static string SF_NoCalculate {
            get {
                return ResourceManager.GetString("SF_NoCalculate", resourceCulture);
            }
        }
        
        public static string SF_Paste_StdMismatch {
            get {
                return ResourceManager.GetString("SF_Paste_StdMismatch", resourceCulture);
            }
        }
        
        public static string SILCLInv {
            get {
                return ResourceManager.GetString("SILCLInv", resourceCulture);
            }
        }
        
        public static string SILInvalid_IEC {
            get {
                return ResourceManager.GetString("SILInvalid_IEC", resourceCulture);
            }
        }
        
        public static string SILInvalid_ISO {
            get {
                return ResourceManager.GetString("SILInvalid_ISO", resourceCulture);
            }
        }
        
        public static string SILLAllelementsFaultexcluded {
            get {
                return ResourceManager.GetString("SILLAllelementsFaultexcluded", resourceCulture);
            }
        }
        
        public static string Singlechannelmsg {
            get {
                return ResourceManager.GetString("Singlechannelmsg", resourceCulture);
            }
        }
        
        public static string Splash_agree {
            get {
                return ResourceManager.GetString("Splash_agree", resourceCulture);
            }
        }
        
        public static string Splash_appName {
            get {
                return ResourceManager.GetString("Splash_appName", resourceCulture);
            }
        }
        
        public static string Splash_appVersion {
            get {
                return ResourceManager.GetString("Splash_appVersion", resourceCulture);
            }
        }
        
        public static string Splash_close {
            get {
                return ResourceManager.GetString("Splash_close", resourceCulture);
            }
        }
        
        public static string Splash_copy {
            get {
                return ResourceManager.GetString("Splash_copy", resourceCulture);
            }
        }
        
        public static string Splash_copyURL {
            get {
                return ResourceManager.GetString("Splash_copyURL", resourceCulture);
            }
        }
        
        public static string Splash_copyURL_gesture {
            get {
                return ResourceManager.GetString("Splash_copyURL_gesture", resourceCulture);
            }
        }
        
        public static string Splash_created {
            get {
                return ResourceManager.GetString("Splash_created", resourceCulture);
            }
        }
        
        public static string Splash_disclaimer {
            get {
                return ResourceManager.GetString("Splash_disclaimer", resourceCulture);
            }
        }
        
        public static string Splash_disclaimer_text {
            get {
                return ResourceManager.GetString("Splash_disclaimer_text", resourceCulture);
            }
        }
        
        public static string Splash_Exit {
            get {
                return ResourceManager.GetString("Splash_Exit", resourceCulture);
            }
        }
        
        public static string Splash_header {
            get {
                return ResourceManager.GetString("Splash_header", resourceCulture);
            }
        }
        
        public static string Splash_libraries_label {
            get {
                return ResourceManager.GetString("Splash_libraries_label", resourceCulture);
            }
        }
        
        public static string Splash_library {
            get {
                return ResourceManager.GetString("Splash_library", resourceCulture);
            }
        }
        
        public static string Splash_modified {
            get {
                return ResourceManager.GetString("Splash_modified", resourceCulture);
            }
        }
        
        public static string Splash_OK {
            get {
                return ResourceManager.GetString("Splash_OK", resourceCulture);
            }
        }
        
        public static string Splash_update {
            get {
                return ResourceManager.GetString("Splash_update", resourceCulture);
            }
        }
        
        public static string Splash_URL {
            get {
                return ResourceManager.GetString("Splash_URL", resourceCulture);
            }
        }
        
        public static string Splash_version {
            get {
                return ResourceManager.GetString("Splash_version", resourceCulture);
            }
        }
        
        public static string SS_OwningContainer_null {
            get {
                return ResourceManager.GetString("SS_OwningContainer_null", resourceCulture);
            }
        }
        
        public static string SSB_Name {
            get {
                return ResourceManager.GetString("SSB_Name", resourceCulture);
            }
        }
        
        public static string Started {
            get {
                return ResourceManager.GetString("Started", resourceCulture);
            }
        }
        
        public static string Started1 {
            get {
                return ResourceManager.GetString("Started1", resourceCulture);
            }
        }
        
        public static string Step1_addZone {
            get {
                return ResourceManager.GetString("Step1_addZone", resourceCulture);
            }
        }
        
        public static string Step1_addZone_tooltip {
            get {
                return ResourceManager.GetString("Step1_addZone_tooltip", resourceCulture);
            }
        }
        
        public static string Step1_approvers_label {
            get {
                return ResourceManager.GetString("Step1_approvers_label", resourceCulture);
            }
        }
        
        public static string Step1_attachments_label {
            get {
                return ResourceManager.GetString("Step1_attachments_label", resourceCulture);
            }
        }
        
        public static string Step1_authors_label {
            get {
                return ResourceManager.GetString("Step1_authors_label", resourceCulture);
            }
        }
        
        public static string Step1_created_label {
            get {
                return ResourceManager.GetString("Step1_created_label", resourceCulture);
            }
        }
        
        public static string Step1_listDescription {
            get {
                return ResourceManager.GetString("Step1_listDescription", resourceCulture);
            }
        }
        
        public static string Step1_listName {
            get {
                return ResourceManager.GetString("Step1_listName", resourceCulture);
            }
        }
        
        public static string Step1_modified_label {
            get {
                return ResourceManager.GetString("Step1_modified_label", resourceCulture);
            }
        }
        
        public static string Step1_newZone {
            get {
                return ResourceManager.GetString("Step1_newZone", resourceCulture);
            }
        }
        
        public static string Step1_projectDescription_label {
            get {
                return ResourceManager.GetString("Step1_projectDescription_label", resourceCulture);
            }
        }
        
        public static string Step1_projectName_ID {
            get {
                return ResourceManager.GetString("Step1_projectName_ID", resourceCulture);
            }
        }
        
        public static string Step1_projectName_label {
            get {
                return ResourceManager.GetString("Step1_projectName_label", resourceCulture);
            }
        }
        
        public static string Step1_ProjectName_LongErrorMsg {
            get {
                return ResourceManager.GetString("Step1_ProjectName_LongErrorMsg", resourceCulture);
            }
        }
        
        public static string Step1_removeZone {
            get {
                return ResourceManager.GetString("Step1_removeZone", resourceCulture);
            }
        }
        
        public static string Step1_removeZone_caption {
            get {
                return ResourceManager.GetString("Step1_removeZone_caption", resourceCulture);
            }
        }
        
        public static string Step1_removeZone_confirmation {
            get {
                return ResourceManager.GetString("Step1_removeZone_confirmation", resourceCulture);
            }
        }
        
        public static string Step1_removeZone_tooltip {
            get {
                return ResourceManager.GetString("Step1_removeZone_tooltip", resourceCulture);
            }
        }
        
        public static string Step1_standard_Iec {
            get {
                return ResourceManager.GetString("Step1_standard_Iec", resourceCulture);
            }
        }
        
        public static string Step1_standard_Iso {
            get {
                return ResourceManager.GetString("Step1_standard_Iso", resourceCulture);
            }
        }
        
        public static string Step1_standard_label {
            get {
                return ResourceManager.GetString("Step1_standard_label", resourceCulture);
            }
        }
        
        public static string Step1_standardNote {
            get {
                return ResourceManager.GetString("Step1_standardNote", resourceCulture);
            }
        }
        
        public static string Step1_version_label {
            get {
                return ResourceManager.GetString("Step1_version_label", resourceCulture);
            }
        }
        
        public static string Step1_zones {
            get {
                return ResourceManager.GetString("Step1_zones", resourceCulture);
            }
        }
        
        public static string Step1_zones_label {
            get {
                return ResourceManager.GetString("Step1_zones_label", resourceCulture);
            }
        }
        
        public static string Step2_a {
            get {
                return ResourceManager.GetString("Step2_a", resourceCulture);
            }
        }
        
        public static string Step2_attachments {
            get {
                return ResourceManager.GetString("Step2_attachments", resourceCulture);
            }
        }
        
        public static string Step2_b {
            get {
                return ResourceManager.GetString("Step2_b", resourceCulture);
            }
        }
        
        public static string Step2_c {
            get {
                return ResourceManager.GetString("Step2_c", resourceCulture);
            }
        }
        
        public static string Step2_CCF {
            get {
                return ResourceManager.GetString("Step2_CCF", resourceCulture);
            }
        }
        
        public static string Step2_ccfIec_unit {
            get {
                return ResourceManager.GetString("Step2_ccfIec_unit", resourceCulture);
            }
        }
        
        public static string Step2_ccfIecManually {
            get {
                return ResourceManager.GetString("Step2_ccfIecManually", resourceCulture);
            }
        }
        
        public static string Step2_ccfIsoManually {
            get {
                return ResourceManager.GetString("Step2_ccfIsoManually", resourceCulture);
            }
        }
        
        public static string Step2_commonCCF {
            get {
                return ResourceManager.GetString("Step2_commonCCF", resourceCulture);
            }
        }
        
        public static string Step2_d {
            get {
                return ResourceManager.GetString("Step2_d", resourceCulture);
            }
        }
        
        public static string Step2_e {
            get {
                return ResourceManager.GetString("Step2_e", resourceCulture);
            }
        }
        
        public static string Step2_enableGrouping {
            get {
                return ResourceManager.GetString("Step2_enableGrouping", resourceCulture);
            }
        }
        
        public static string Step2_estimateF_label {
            get {
                return ResourceManager.GetString("Step2_estimateF_label", resourceCulture);
            }
        }
        
        public static string Step2_estimateF_tooltip {
            get {
                return ResourceManager.GetString("Step2_estimateF_tooltip", resourceCulture);
            }
        }
        
        public static string Step2_estimateF1 {
            get {
                return ResourceManager.GetString("Step2_estimateF1", resourceCulture);
            }
        }
        
        public static string Step2_estimateF2 {
            get {
                return ResourceManager.GetString("Step2_estimateF2", resourceCulture);
            }
        }
        
        public static string Step2_estimateP_label {
            get {
                return ResourceManager.GetString("Step2_estimateP_label", resourceCulture);
            }
        }
        
        public static string Step2_estimateP_tooltip {
            get {
                return ResourceManager.GetString("Step2_estimateP_tooltip", resourceCulture);
            }
        }
        
        public static string Step2_estimateP1 {
            get {
                return ResourceManager.GetString("Step2_estimateP1", resourceCulture);
            }
        }
        
        public static string Step2_estimateP2 {
            get {
                return ResourceManager.GetString("Step2_estimateP2", resourceCulture);
            }
        }
        
        public static string Step2_estimatePL {
            get {
                return ResourceManager.GetString("Step2_estimatePL", resourceCulture);
            }
        }
        
        public static string Step2_estimateS_label {
            get {
                return ResourceManager.GetString("Step2_estimateS_label", resourceCulture);
            }
        }
        
        public static string Step2_estimateS_tooltip {
            get {
                return ResourceManager.GetString("Step2_estimateS_tooltip", resourceCulture);
            }
        }
        
        public static string Step2_estimateS1 {
            get {
                return ResourceManager.GetString("Step2_estimateS1", resourceCulture);
            }
        }
        
        public static string Step2_estimateS2 {
            get {
                return ResourceManager.GetString("Step2_estimateS2", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL {
            get {
                return ResourceManager.GetString("Step2_estimateSIL", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_class1113 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_class1113", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_class1415 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_class1415", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_class34 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_class34", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_class57 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_class57", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_class810 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_class810", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_duration {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_duration", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_duration_tooltip {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_duration_tooltip", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_F_label {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_F_label", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_F_tooltip {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_F_tooltip", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_F1 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_F1", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_F2 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_F2", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_F3 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_F3", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_F4 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_F4", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_F5 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_F5", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_no {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_no", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_no_tooltip {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_no_tooltip", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_OM {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_OM", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_OM_tooltip {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_OM_tooltip", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_P_label {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_P_label", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_P_tooltip {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_P_tooltip", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_P1 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_P1", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_P2 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_P2", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_P3 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_P3", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_P4 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_P4", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_P5 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_P5", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_PA_label {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_PA_label", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_PA_tooltip {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_PA_tooltip", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_PA1 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_PA1", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_PA3 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_PA3", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_PA5 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_PA5", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_S_label {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_S_label", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_S_tooltip {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_S_tooltip", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_S1 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_S1", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_S2 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_S2", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_S3 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_S3", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_S4 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_S4", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_severity {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_severity", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_severity1 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_severity1", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_severity2 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_severity2", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_severity3 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_severity3", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_severity4 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_severity4", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_SIL_label {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_SIL_label", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_SIL_tooltip {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_SIL_tooltip", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_SIL1 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_SIL1", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_SIL2 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_SIL2", resourceCulture);
            }
        }
        
        public static string Step2_estimateSIL_SIL3 {
            get {
                return ResourceManager.GetString("Step2_estimateSIL_SIL3", resourceCulture);
            }
        }
        
        public static string Step2_F1 {
            get {
                return ResourceManager.GetString("Step2_F1", resourceCulture);
            }
        }
        
        public static string Step2_F2 {
            get {
                return ResourceManager.GetString("Step2_F2", resourceCulture);
            }
        }
        
        public static string Step2_function {
            get {
                return ResourceManager.GetString("Step2_function", resourceCulture);
            }
        }
        
        public static string Step2_functionDescription_label {
            get {
                return ResourceManager.GetString("Step2_functionDescription_label", resourceCulture);
            }
        }
        
        public static string Step2_hazard {
            get {
                return ResourceManager.GetString("Step2_hazard", resourceCulture);
            }
        }
        
        public static string Step2_manualPL {
            get {
                return ResourceManager.GetString("Step2_manualPL", resourceCulture);
            }
        }
        
        public static string Step2_manualSIL {
            get {
                return ResourceManager.GetString("Step2_manualSIL", resourceCulture);
            }
        }
        
        public static string Step2_onlyPL {
            get {
                return ResourceManager.GetString("Step2_onlyPL", resourceCulture);
            }
        }
        
        public static string Step2_P1 {
            get {
                return ResourceManager.GetString("Step2_P1", resourceCulture);
            }
        }
        
        public static string Step2_P2 {
            get {
                return ResourceManager.GetString("Step2_P2", resourceCulture);
            }
        }
        
        public static string Step2_PFHd_1 {
            get {
                return ResourceManager.GetString("Step2_PFHd_1", resourceCulture);
            }
        }
        
        public static string Step2_PFHd_2 {
            get {
                return ResourceManager.GetString("Step2_PFHd_2", resourceCulture);
            }
        }
        
        public static string Step2_PFHd_3 {
            get {
                return ResourceManager.GetString("Step2_PFHd_3", resourceCulture);
            }
        }
        
        public static string Step2_PFHd_a {
            get {
                return ResourceManager.GetString("Step2_PFHd_a", resourceCulture);
            }
        }
        
        public static string Step2_PFHd_b {
            get {
                return ResourceManager.GetString("Step2_PFHd_b", resourceCulture);
            }
        }
        
        public static string Step2_PFHd_c {
            get {
                return ResourceManager.GetString("Step2_PFHd_c", resourceCulture);
            }
        }
        
        public static string Step2_PFHd_d {
            get {
                return ResourceManager.GetString("Step2_PFHd_d", resourceCulture);
            }
        }
        
        public static string Step2_PFHd_e {
            get {
                return ResourceManager.GetString("Step2_PFHd_e", resourceCulture);
            }
        }
        
        public static string Step2_PFHd_label {
            get {
                return ResourceManager.GetString("Step2_PFHd_label", resourceCulture);
            }
        }
    }
}
