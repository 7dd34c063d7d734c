namespace EVRIVIK.Utilities {
    public partial class Localization {
        
        public static string Device_properties_category {
            get {
                return ResourceManager.GetString("Device_properties_category", resourceCulture);
            }
        }
        
        public static string Device_properties_category_tooltip {
            get {
                return ResourceManager.GetString("Device_properties_category_tooltip", resourceCulture);
            }
        }
        
        public static string Device_properties_close {
            get {
                return ResourceManager.GetString("Device_properties_close", resourceCulture);
            }
        }
        
        public static string Device_properties_close_tooltip {
            get {
                return ResourceManager.GetString("Device_properties_close_tooltip", resourceCulture);
            }
        }
        
        public static string Device_properties_description {
            get {
                return ResourceManager.GetString("Device_properties_description", resourceCulture);
            }
        }
        
        public static string Device_properties_group {
            get {
                return ResourceManager.GetString("Device_properties_group", resourceCulture);
            }
        }
        
        public static string Device_properties_group_tooltip {
            get {
                return ResourceManager.GetString("Device_properties_group_tooltip", resourceCulture);
            }
        }
        
        public static string Device_properties_header {
            get {
                return ResourceManager.GetString("Device_properties_header", resourceCulture);
            }
        }
        
        public static string Device_properties_icon {
            get {
                return ResourceManager.GetString("Device_properties_icon", resourceCulture);
            }
        }
        
        public static string Device_properties_identifier {
            get {
                return ResourceManager.GetString("Device_properties_identifier", resourceCulture);
            }
        }
        
        public static string Device_properties_library {
            get {
                return ResourceManager.GetString("Device_properties_library", resourceCulture);
            }
        }
        
        public static string Device_properties_library_tooltip {
            get {
                return ResourceManager.GetString("Device_properties_library_tooltip", resourceCulture);
            }
        }
        
        public static string Device_properties_manufacturer {
            get {
                return ResourceManager.GetString("Device_properties_manufacturer", resourceCulture);
            }
        }
        
        public static string Device_properties_manufacturer_tooltip {
            get {
                return ResourceManager.GetString("Device_properties_manufacturer_tooltip", resourceCulture);
            }
        }
        
        public static string Device_properties_name {
            get {
                return ResourceManager.GetString("Device_properties_name", resourceCulture);
            }
        }
        
        public static string Device_properties_overwrite {
            get {
                return ResourceManager.GetString("Device_properties_overwrite", resourceCulture);
            }
        }
        
        public static string Device_properties_part {
            get {
                return ResourceManager.GetString("Device_properties_part", resourceCulture);
            }
        }
        
        public static string Device_properties_revision {
            get {
                return ResourceManager.GetString("Device_properties_revision", resourceCulture);
            }
        }
        
        public static string Device_properties_S3cancel {
            get {
                return ResourceManager.GetString("Device_properties_S3cancel", resourceCulture);
            }
        }
        
        public static string Device_properties_S3cancel_tooltip {
            get {
                return ResourceManager.GetString("Device_properties_S3cancel_tooltip", resourceCulture);
            }
        }
        
        public static string Device_properties_S3close {
            get {
                return ResourceManager.GetString("Device_properties_S3close", resourceCulture);
            }
        }
        
        public static string Device_properties_S3close_tooltip {
            get {
                return ResourceManager.GetString("Device_properties_S3close_tooltip", resourceCulture);
            }
        }
        
        public static string Device_properties_status {
            get {
                return ResourceManager.GetString("Device_properties_status", resourceCulture);
            }
        }
        
        public static string Device_properties_version {
            get {
                return ResourceManager.GetString("Device_properties_version", resourceCulture);
            }
        }
        
        public static string devID {
            get {
                return ResourceManager.GetString("devID", resourceCulture);
            }
        }
        
        public static string devIDlong {
            get {
                return ResourceManager.GetString("devIDlong", resourceCulture);
            }
        }
        
        public static string devIDmiss {
            get {
                return ResourceManager.GetString("devIDmiss", resourceCulture);
            }
        }
        
        public static string DevNamemiss {
            get {
                return ResourceManager.GetString("DevNamemiss", resourceCulture);
            }
        }
        
        public static string DevNotExist {
            get {
                return ResourceManager.GetString("DevNotExist", resourceCulture);
            }
        }
        
        public static string devpartnolong {
            get {
                return ResourceManager.GetString("devpartnolong", resourceCulture);
            }
        }
        
        public static string devTYmiss {
            get {
                return ResourceManager.GetString("devTYmiss", resourceCulture);
            }
        }
        
        public static string DevVerLong {
            get {
                return ResourceManager.GetString("DevVerLong", resourceCulture);
            }
        }
        
        public static string devVerMiss {
            get {
                return ResourceManager.GetString("devVerMiss", resourceCulture);
            }
        }
        
        public static string DfferentType {
            get {
                return ResourceManager.GetString("DfferentType", resourceCulture);
            }
        }
        
        public static string DiagramSlotButton_tooltip {
            get {
                return ResourceManager.GetString("DiagramSlotButton_tooltip", resourceCulture);
            }
        }
        
        public static string DocFileName {
            get {
                return ResourceManager.GetString("DocFileName", resourceCulture);
            }
        }
        
        public static string Dualchannelmsg {
            get {
                return ResourceManager.GetString("Dualchannelmsg", resourceCulture);
            }
        }
        
        public static string Edit_SubSystem_Text {
            get {
                return ResourceManager.GetString("Edit_SubSystem_Text", resourceCulture);
            }
        }
        
        public static string Edit_SubSystemElement_Text {
            get {
                return ResourceManager.GetString("Edit_SubSystemElement_Text", resourceCulture);
            }
        }
        
        public static string Element {
            get {
                return ResourceManager.GetString("Element", resourceCulture);
            }
        }
        
        public static string Element_Paste_StdMismatch {
            get {
                return ResourceManager.GetString("Element_Paste_StdMismatch", resourceCulture);
            }
        }
        
        public static string Element_properties_manual_nop {
            get {
                return ResourceManager.GetString("Element_properties_manual_nop", resourceCulture);
            }
        }
        
        public static string ElementPaste_Validation {
            get {
                return ResourceManager.GetString("ElementPaste_Validation", resourceCulture);
            }
        }
        
        public static string EleUscMovTo {
            get {
                return ResourceManager.GetString("EleUscMovTo", resourceCulture);
            }
        }
        
        public static string EmptyClipboard {
            get {
                return ResourceManager.GetString("EmptyClipboard", resourceCulture);
            }
        }
        
        public static string EmptyClipboard_Element {
            get {
                return ResourceManager.GetString("EmptyClipboard_Element", resourceCulture);
            }
        }
        
        public static string EnglishLangMenuText {
            get {
                return ResourceManager.GetString("EnglishLangMenuText", resourceCulture);
            }
        }
        
        public static string Err_Cat_Reduced {
            get {
                return ResourceManager.GetString("Err_Cat_Reduced", resourceCulture);
            }
        }
        
        public static string Err_Cat_Reqnotmet {
            get {
                return ResourceManager.GetString("Err_Cat_Reqnotmet", resourceCulture);
            }
        }
        
        public static string Err_Categoryexist {
            get {
                return ResourceManager.GetString("Err_Categoryexist", resourceCulture);
            }
        }
        
        public static string Err_CCF_Low {
            get {
                return ResourceManager.GetString("Err_CCF_Low", resourceCulture);
            }
        }
        
        public static string Err_CommonCCF {
            get {
                return ResourceManager.GetString("Err_CommonCCF", resourceCulture);
            }
        }
        
        public static string Err_CreationdateInvalid {
            get {
                return ResourceManager.GetString("Err_CreationdateInvalid", resourceCulture);
            }
        }
        
        public static string Err_Creationdatemissing {
            get {
                return ResourceManager.GetString("Err_Creationdatemissing", resourceCulture);
            }
        }
        
        public static string Err_Ele_Not_Spec {
            get {
                return ResourceManager.GetString("Err_Ele_Not_Spec", resourceCulture);
            }
        }
        
        public static string Err_Excelread {
            get {
                return ResourceManager.GetString("Err_Excelread", resourceCulture);
            }
        }
        
        public static string Err_Fault_Enabled {
            get {
                return ResourceManager.GetString("Err_Fault_Enabled", resourceCulture);
            }
        }
        
        public static string Err_GenImpFail {
            get {
                return ResourceManager.GetString("Err_GenImpFail", resourceCulture);
            }
        }
        
        public static string Err_Group_Enabled {
            get {
                return ResourceManager.GetString("Err_Group_Enabled", resourceCulture);
            }
        }
        
        public static string Err_Importfail {
            get {
                return ResourceManager.GetString("Err_Importfail", resourceCulture);
            }
        }
        
        public static string Err_Invalid {
            get {
                return ResourceManager.GetString("Err_Invalid", resourceCulture);
            }
        }
        
        public static string Err_InvalidIconfile {
            get {
                return ResourceManager.GetString("Err_InvalidIconfile", resourceCulture);
            }
        }
        
        public static string Err_InvalidImport {
            get {
                return ResourceManager.GetString("Err_InvalidImport", resourceCulture);
            }
        }
        
        public static string Err_invalidxml {
            get {
                return ResourceManager.GetString("Err_invalidxml", resourceCulture);
            }
        }
        
        public static string Err_Low_SFFthanDC {
            get {
                return ResourceManager.GetString("Err_Low_SFFthanDC", resourceCulture);
            }
        }
        
        public static string Err_Low_T1 {
            get {
                return ResourceManager.GetString("Err_Low_T1", resourceCulture);
            }
        }
        
        public static string Err_Low_T10d {
            get {
                return ResourceManager.GetString("Err_Low_T10d", resourceCulture);
            }
        }
        
        public static string Err_Low_T10dTM {
            get {
                return ResourceManager.GetString("Err_Low_T10dTM", resourceCulture);
            }
        }
        
        public static string Err_Manfexist {
            get {
                return ResourceManager.GetString("Err_Manfexist", resourceCulture);
            }
        }
        
        public static string Err_Missing {
            get {
                return ResourceManager.GetString("Err_Missing", resourceCulture);
            }
        }
        
        public static string Err_ModifieddateInvalid {
            get {
                return ResourceManager.GetString("Err_ModifieddateInvalid", resourceCulture);
            }
        }
        
        public static string Err_Modifieddatemissing {
            get {
                return ResourceManager.GetString("Err_Modifieddatemissing", resourceCulture);
            }
        }
        
        public static string ERR_Msg_UnAuthorized {
            get {
                return ResourceManager.GetString("ERR_Msg_UnAuthorized", resourceCulture);
            }
        }
        
        public static string Err_MTTFD_Actiavted {
            get {
                return ResourceManager.GetString("Err_MTTFD_Actiavted", resourceCulture);
            }
        }
        
        public static string Err_MTTFdoutofrange {
            get {
                return ResourceManager.GetString("Err_MTTFdoutofrange", resourceCulture);
            }
        }
        
        public static string Err_No_Elements {
            get {
                return ResourceManager.GetString("Err_No_Elements", resourceCulture);
            }
        }
        
        public static string Err_No_FaultDescription {
            get {
                return ResourceManager.GetString("Err_No_FaultDescription", resourceCulture);
            }
        }
        
        public static string Err_No_Subsystems {
            get {
                return ResourceManager.GetString("Err_No_Subsystems", resourceCulture);
            }
        }
        
        public static string Err_No_Subsystems1 {
            get {
                return ResourceManager.GetString("Err_No_Subsystems1", resourceCulture);
            }
        }
        
        public static string Err_No_Testchanl {
            get {
                return ResourceManager.GetString("Err_No_Testchanl", resourceCulture);
            }
        }
        
        public static string Err_NoCat {
            get {
                return ResourceManager.GetString("Err_NoCat", resourceCulture);
            }
        }
        
        public static string Err_Nodevices {
            get {
                return ResourceManager.GetString("Err_Nodevices", resourceCulture);
            }
        }
        
        public static string Err_NoExcel {
            get {
                return ResourceManager.GetString("Err_NoExcel", resourceCulture);
            }
        }
        
        public static string Err_Open_Attachment {
            get {
                return ResourceManager.GetString("Err_Open_Attachment", resourceCulture);
            }
        }
        
        public static string Err_Open_URL {
            get {
                return ResourceManager.GetString("Err_Open_URL", resourceCulture);
            }
        }
        
        public static string Err_Outofrange {
            get {
                return ResourceManager.GetString("Err_Outofrange", resourceCulture);
            }
        }
        
        public static string Err_PFHd_Simple {
            get {
                return ResourceManager.GetString("Err_PFHd_Simple", resourceCulture);
            }
        }
        
        public static string Err_PFHdoutofrange {
            get {
                return ResourceManager.GetString("Err_PFHdoutofrange", resourceCulture);
            }
        }
        
        public static string Err_PL_Not_Met {
            get {
                return ResourceManager.GetString("Err_PL_Not_Met", resourceCulture);
            }
        }
        
        public static string Err_projectname_miss {
            get {
                return ResourceManager.GetString("Err_projectname_miss", resourceCulture);
            }
        }
        
        public static string Err_savexml {
            get {
                return ResourceManager.GetString("Err_savexml", resourceCulture);
            }
        }
        
        public static string Err_SB_Demandrate_Not_Set {
            get {
                return ResourceManager.GetString("Err_SB_Demandrate_Not_Set", resourceCulture);
            }
        }
        
        public static string Err_SB_MTTFdTE_Not_Set {
            get {
                return ResourceManager.GetString("Err_SB_MTTFdTE_Not_Set", resourceCulture);
            }
        }
        
        public static string Err_SB_PL_Not_Met {
            get {
                return ResourceManager.GetString("Err_SB_PL_Not_Met", resourceCulture);
            }
        }
        
        public static string Err_SB_SIL_Not_Met {
            get {
                return ResourceManager.GetString("Err_SB_SIL_Not_Met", resourceCulture);
            }
        }
        
        public static string Err_SB_UseAccording {
            get {
                return ResourceManager.GetString("Err_SB_UseAccording", resourceCulture);
            }
        }
        
        public static string Err_SbGrpexist {
            get {
                return ResourceManager.GetString("Err_SbGrpexist", resourceCulture);
            }
        }
        
        public static string Err_SE_LowT1 {
            get {
                return ResourceManager.GetString("Err_SE_LowT1", resourceCulture);
            }
        }
        
        public static string Err_SEIEC_LowT1 {
            get {
                return ResourceManager.GetString("Err_SEIEC_LowT1", resourceCulture);
            }
        }
        
        public static string Err_SF_LowT1 {
            get {
                return ResourceManager.GetString("Err_SF_LowT1", resourceCulture);
            }
        }
        
        public static string Err_SF_NoElement {
            get {
                return ResourceManager.GetString("Err_SF_NoElement", resourceCulture);
            }
        }
        
        public static string Err_Sil_NotMet {
            get {
                return ResourceManager.GetString("Err_Sil_NotMet", resourceCulture);
            }
        }
        
        public static string Err_SS_NoElement {
            get {
                return ResourceManager.GetString("Err_SS_NoElement", resourceCulture);
            }
        }
        
        public static string Err_SS_NoElementAddtolib {
            get {
                return ResourceManager.GetString("Err_SS_NoElementAddtolib", resourceCulture);
            }
        }
        
        public static string Err_T2Missing {
            get {
                return ResourceManager.GetString("Err_T2Missing", resourceCulture);
            }
        }
        
        public static string ERR_Type_ERR {
            get {
                return ResourceManager.GetString("ERR_Type_ERR", resourceCulture);
            }
        }
        
        public static string ERR_Type_Warning {
            get {
                return ResourceManager.GetString("ERR_Type_Warning", resourceCulture);
            }
        }
        
        public static string Err_UCexist {
            get {
                return ResourceManager.GetString("Err_UCexist", resourceCulture);
            }
        }
        
        public static string Err_Uniquename {
            get {
                return ResourceManager.GetString("Err_Uniquename", resourceCulture);
            }
        }
        
        public static string Error_devimp {
            get {
                return ResourceManager.GetString("Error_devimp", resourceCulture);
            }
        }
        
        public static string Error_Parsing_file {
            get {
                return ResourceManager.GetString("Error_Parsing_file", resourceCulture);
            }
        }
        
        public static string Evaluation_Expired {
            get {
                return ResourceManager.GetString("Evaluation_Expired", resourceCulture);
            }
        }
        
        public static string EvaluationPeriod_Active {
            get {
                return ResourceManager.GetString("EvaluationPeriod_Active", resourceCulture);
            }
        }
        
        public static string Exp_NoManf {
            get {
                return ResourceManager.GetString("Exp_NoManf", resourceCulture);
            }
        }
        
        public static string ExpComp {
            get {
                return ResourceManager.GetString("ExpComp", resourceCulture);
            }
        }
        
        public static string ExpFailIconPixLarge {
            get {
                return ResourceManager.GetString("ExpFailIconPixLarge", resourceCulture);
            }
        }
        
        public static string ExpIconFail {
            get {
                return ResourceManager.GetString("ExpIconFail", resourceCulture);
            }
        }
        
        public static string Expiration {
            get {
                return ResourceManager.GetString("Expiration", resourceCulture);
            }
        }
        
        public static string ExpLib {
            get {
                return ResourceManager.GetString("ExpLib", resourceCulture);
            }
        }
        
        public static string Export_abb {
            get {
                return ResourceManager.GetString("Export_abb", resourceCulture);
            }
        }
        
        public static string Export_abbExtension {
            get {
                return ResourceManager.GetString("Export_abbExtension", resourceCulture);
            }
        }
        
        public static string Export_abbFileFilter {
            get {
                return ResourceManager.GetString("Export_abbFileFilter", resourceCulture);
            }
        }
        
        public static string Export_cancel {
            get {
                return ResourceManager.GetString("Export_cancel", resourceCulture);
            }
        }
        
        public static string Export_cancel_tooltip {
            get {
                return ResourceManager.GetString("Export_cancel_tooltip", resourceCulture);
            }
        }
        
        public static string Export_close {
            get {
                return ResourceManager.GetString("Export_close", resourceCulture);
            }
        }
        
        public static string Export_close_tooltip {
            get {
                return ResourceManager.GetString("Export_close_tooltip", resourceCulture);
            }
        }
        
        public static string Export_common {
            get {
                return ResourceManager.GetString("Export_common", resourceCulture);
            }
        }
        
        public static string Export_commonExtension {
            get {
                return ResourceManager.GetString("Export_commonExtension", resourceCulture);
            }
        }
        
        public static string Export_commonFileFilter {
            get {
                return ResourceManager.GetString("Export_commonFileFilter", resourceCulture);
            }
        }
        
        public static string Export_Corrupt_Libraries {
            get {
                return ResourceManager.GetString("Export_Corrupt_Libraries", resourceCulture);
            }
        }
        
        public static string Export_defaultFileName {
            get {
                return ResourceManager.GetString("Export_defaultFileName", resourceCulture);
            }
        }
        
        public static string Export_Excelformat {
            get {
                return ResourceManager.GetString("Export_Excelformat", resourceCulture);
            }
        }
        
        public static string Export_Exception {
            get {
                return ResourceManager.GetString("Export_Exception", resourceCulture);
            }
        }
        
        public static string Export_failed {
            get {
                return ResourceManager.GetString("Export_failed", resourceCulture);
            }
        }
        
        public static string Export_format {
            get {
                return ResourceManager.GetString("Export_format", resourceCulture);
            }
        }
        
        public static string Export_header {
            get {
                return ResourceManager.GetString("Export_header", resourceCulture);
            }
        }
        
        public static string Export_importBack {
            get {
                return ResourceManager.GetString("Export_importBack", resourceCulture);
            }
        }
        
        public static string Export_importBack_tooltip {
            get {
                return ResourceManager.GetString("Export_importBack_tooltip", resourceCulture);
            }
        }
        
        public static string Export_locked {
            get {
                return ResourceManager.GetString("Export_locked", resourceCulture);
            }
        }
        
        public static string Export_locked_tooltip {
            get {
                return ResourceManager.GetString("Export_locked_tooltip", resourceCulture);
            }
        }
        
        public static string Expxml_devdiscard {
            get {
                return ResourceManager.GetString("Expxml_devdiscard", resourceCulture);
            }
        }
        
        public static string Expxml_DevIsoIecdiffer {
            get {
                return ResourceManager.GetString("Expxml_DevIsoIecdiffer", resourceCulture);
            }
        }
        
        public static string Expxml_Iconfail {
            get {
                return ResourceManager.GetString("Expxml_Iconfail", resourceCulture);
            }
        }
        
        public static string Expxml_MoreAttachments {
            get {
                return ResourceManager.GetString("Expxml_MoreAttachments", resourceCulture);
            }
        }
        
        public static string Expxml_SSEdevice {
            get {
                return ResourceManager.GetString("Expxml_SSEdevice", resourceCulture);
            }
        }
        
        public static string Expxml_ucdiscard {
            get {
                return ResourceManager.GetString("Expxml_ucdiscard", resourceCulture);
            }
        }
        
        public static string exrange {
            get {
                return ResourceManager.GetString("exrange", resourceCulture);
            }
        }
        
        public static string fail {
            get {
                return ResourceManager.GetString("fail", resourceCulture);
            }
        }
        
        public static string Fail_Import {
            get {
                return ResourceManager.GetString("Fail_Import", resourceCulture);
            }
        }
        
        public static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        public static string FE {
            get {
                return ResourceManager.GetString("FE", resourceCulture);
            }
        }
        
        public static string File_Ext_Bitmap {
            get {
                return ResourceManager.GetString("File_Ext_Bitmap", resourceCulture);
            }
        }
        
        public static string File_Ext_GIF {
            get {
                return ResourceManager.GetString("File_Ext_GIF", resourceCulture);
            }
        }
        
        public static string File_Ext_ICO {
            get {
                return ResourceManager.GetString("File_Ext_ICO", resourceCulture);
            }
        }
        
        public static string File_Ext_JPEG {
            get {
                return ResourceManager.GetString("File_Ext_JPEG", resourceCulture);
            }
        }
        
        public static string File_Ext_PNG {
            get {
                return ResourceManager.GetString("File_Ext_PNG", resourceCulture);
            }
        }
        
        public static string File_Ext_TIFF {
            get {
                return ResourceManager.GetString("File_Ext_TIFF", resourceCulture);
            }
        }
        
        public static string FileName_ASCII_Message {
            get {
                return ResourceManager.GetString("FileName_ASCII_Message", resourceCulture);
            }
        }
        
        public static string ForLanguage {
            get {
                return ResourceManager.GetString("ForLanguage", resourceCulture);
            }
        }
        
        public static string FuncNotSpec {
            get {
                return ResourceManager.GetString("FuncNotSpec", resourceCulture);
            }
        }
        
        public static string Gen_Msg {
            get {
                return ResourceManager.GetString("Gen_Msg", resourceCulture);
            }
        }
        
        public static string GermanLangMenuText {
            get {
                return ResourceManager.GetString("GermanLangMenuText", resourceCulture);
            }
        }
        
        public static string grounspec {
            get {
                return ResourceManager.GetString("grounspec", resourceCulture);
            }
        }
        
        public static string Group_Key {
            get {
                return ResourceManager.GetString("Group_Key", resourceCulture);
            }
        }
        
        public static string Group_properties_header {
            get {
                return ResourceManager.GetString("Group_properties_header", resourceCulture);
            }
        }
        
        public static string Group_properties_name {
            get {
                return ResourceManager.GetString("Group_properties_name", resourceCulture);
            }
        }
        
        public static string GroupName_Reference {
            get {
                return ResourceManager.GetString("GroupName_Reference", resourceCulture);
            }
        }
        
        public static string GroupNameTooLong {
            get {
                return ResourceManager.GetString("GroupNameTooLong", resourceCulture);
            }
        }
        
        public static string HierarchyKeyText {
            get {
                return ResourceManager.GetString("HierarchyKeyText", resourceCulture);
            }
        }
        
        public static string IconFileSizeLarge {
            get {
                return ResourceManager.GetString("IconFileSizeLarge", resourceCulture);
            }
        }
        
        public static string IconImpFail {
            get {
                return ResourceManager.GetString("IconImpFail", resourceCulture);
            }
        }
        
        public static string IconOnlyPngFiles {
            get {
                return ResourceManager.GetString("IconOnlyPngFiles", resourceCulture);
            }
        }
        
        public static string IconPixLarge {
            get {
                return ResourceManager.GetString("IconPixLarge", resourceCulture);
            }
        }
        
        public static string IconSizeLarge {
            get {
                return ResourceManager.GetString("IconSizeLarge", resourceCulture);
            }
        }
        
        public static string ID_LubaKatanga {
            get {
                return ResourceManager.GetString("ID_LubaKatanga", resourceCulture);
            }
        }
        
        public static string Idexists {
            get {
                return ResourceManager.GetString("Idexists", resourceCulture);
            }
        }
        
        public static string IEC_Copyright {
            get {
                return ResourceManager.GetString("IEC_Copyright", resourceCulture);
            }
        }
        
        public static string imp {
            get {
                return ResourceManager.GetString("imp", resourceCulture);
            }
        }
        
        public static string ImpCompAt {
            get {
                return ResourceManager.GetString("ImpCompAt", resourceCulture);
            }
        }
        
        public static string ImpFail {
            get {
                return ResourceManager.GetString("ImpFail", resourceCulture);
            }
        }
        
        public static string ImpFail_FaultExRatMissing {
            get {
                return ResourceManager.GetString("ImpFail_FaultExRatMissing", resourceCulture);
            }
        }
        
        public static string ImpFile {
            get {
                return ResourceManager.GetString("ImpFile", resourceCulture);
            }
        }
        
        public static string ImpIECFail {
            get {
                return ResourceManager.GetString("ImpIECFail", resourceCulture);
            }
        }
        
        public static string ImpLib {
            get {
                return ResourceManager.GetString("ImpLib", resourceCulture);
            }
        }
        
        public static string Implib_Incorrect_Version {
            get {
                return ResourceManager.GetString("Implib_Incorrect_Version", resourceCulture);
            }
        }
        
        public static string Implib_Long_manu {
            get {
                return ResourceManager.GetString("Implib_Long_manu", resourceCulture);
            }
        }
        
        public static string ImportFile_Invalid {
            get {
                return ResourceManager.GetString("ImportFile_Invalid", resourceCulture);
            }
        }
        
        public static string ImpSucc {
            get {
                return ResourceManager.GetString("ImpSucc", resourceCulture);
            }
        }
        
        public static string ImpUnsucc {
            get {
                return ResourceManager.GetString("ImpUnsucc", resourceCulture);
            }
        }
        
        public static string ImpUnsuccAt {
            get {
                return ResourceManager.GetString("ImpUnsuccAt", resourceCulture);
            }
        }
        
        public static string Impxl_Cancelled {
            get {
                return ResourceManager.GetString("Impxl_Cancelled", resourceCulture);
            }
        }
        
        public static string Impxl_Incorrect_Format {
            get {
                return ResourceManager.GetString("Impxl_Incorrect_Format", resourceCulture);
            }
        }
        
        public static string Impxl_Missing_Name {
            get {
                return ResourceManager.GetString("Impxl_Missing_Name", resourceCulture);
            }
        }
        
        public static string Impxl_Missing_Version {
            get {
                return ResourceManager.GetString("Impxl_Missing_Version", resourceCulture);
            }
        }
        
        public static string Impxl_uc {
            get {
                return ResourceManager.GetString("Impxl_uc", resourceCulture);
            }
        }
        
        public static string Impxl_WrongDevtype {
            get {
                return ResourceManager.GetString("Impxl_WrongDevtype", resourceCulture);
            }
        }
        
        public static string Impxml_Attimpfail {
            get {
                return ResourceManager.GetString("Impxml_Attimpfail", resourceCulture);
            }
        }
        
        public static string Impxml_B10dOutofrange {
            get {
                return ResourceManager.GetString("Impxml_B10dOutofrange", resourceCulture);
            }
        }
        
        public static string Impxml_Desctoolong {
            get {
                return ResourceManager.GetString("Impxml_Desctoolong", resourceCulture);
            }
        }
        
        public static string Impxml_DupLanguages {
            get {
                return ResourceManager.GetString("Impxml_DupLanguages", resourceCulture);
            }
        }
        
        public static string Impxml_err {
            get {
                return ResourceManager.GetString("Impxml_err", resourceCulture);
            }
        }
        
        public static string Impxml_Iconimpfail {
            get {
                return ResourceManager.GetString("Impxml_Iconimpfail", resourceCulture);
            }
        }
        
        public static string Impxml_Icontoolong {
            get {
                return ResourceManager.GetString("Impxml_Icontoolong", resourceCulture);
            }
        }
        
        public static string Impxml_Identifierexists {
            get {
                return ResourceManager.GetString("Impxml_Identifierexists", resourceCulture);
            }
        }
        
        public static string Impxml_Identifiermissing {
            get {
                return ResourceManager.GetString("Impxml_Identifiermissing", resourceCulture);
            }
        }
        
        public static string Impxml_Identifiertoolong {
            get {
                return ResourceManager.GetString("Impxml_Identifiertoolong", resourceCulture);
            }
        }
        
        public static string Impxml_IECPFHdOutofrange {
            get {
                return ResourceManager.GetString("Impxml_IECPFHdOutofrange", resourceCulture);
            }
        }
        
        public static string Impxml_IECT1Outofrange {
            get {
                return ResourceManager.GetString("Impxml_IECT1Outofrange", resourceCulture);
            }
        }
        
        public static string Impxml_invaliddata {
            get {
                return ResourceManager.GetString("Impxml_invaliddata", resourceCulture);
            }
        }
        
        public static string Impxml_Lang_File {
            get {
                return ResourceManager.GetString("Impxml_Lang_File", resourceCulture);
            }
        }
        
        public static string Impxml_LibnameMissing {
            get {
                return ResourceManager.GetString("Impxml_LibnameMissing", resourceCulture);
            }
        }
        
        public static string Impxml_LongName {
            get {
                return ResourceManager.GetString("Impxml_LongName", resourceCulture);
            }
        }
        
        public static string Impxml_ManfnameMissing {
            get {
                return ResourceManager.GetString("Impxml_ManfnameMissing", resourceCulture);
            }
        }
        
        public static string Impxml_Missing_version {
            get {
                return ResourceManager.GetString("Impxml_Missing_version", resourceCulture);
            }
        }
        
        public static string Impxml_MTBFgiven {
            get {
                return ResourceManager.GetString("Impxml_MTBFgiven", resourceCulture);
            }
        }
        
        public static string Impxml_MTTFdOutofrange {
            get {
                return ResourceManager.GetString("Impxml_MTTFdOutofrange", resourceCulture);
            }
        }
        
        public static string Impxml_MTTFoutofrange {
            get {
                return ResourceManager.GetString("Impxml_MTTFoutofrange", resourceCulture);
            }
        }
        
        public static string Impxml_Namemissing {
            get {
                return ResourceManager.GetString("Impxml_Namemissing", resourceCulture);
            }
        }
        
        public static string Impxml_Nametoolong {
            get {
                return ResourceManager.GetString("Impxml_Nametoolong", resourceCulture);
            }
        }
        
        public static string Impxml_NoLanguages {
            get {
                return ResourceManager.GetString("Impxml_NoLanguages", resourceCulture);
            }
        }
        
        public static string Impxml_PaerNotoolong {
            get {
                return ResourceManager.GetString("Impxml_PaerNotoolong", resourceCulture);
            }
        }
        
        public static string Impxml_PartNomissing {
            get {
                return ResourceManager.GetString("Impxml_PartNomissing", resourceCulture);
            }
        }
        
        public static string Impxml_PFHdOutofrange {
            get {
                return ResourceManager.GetString("Impxml_PFHdOutofrange", resourceCulture);
            }
        }
        
        public static string Impxml_PLOutofrange {
            get {
                return ResourceManager.GetString("Impxml_PLOutofrange", resourceCulture);
            }
        }
        
        public static string Impxml_RDFOutofrange {
            get {
                return ResourceManager.GetString("Impxml_RDFOutofrange", resourceCulture);
            }
        }
        
        public static string Impxml_RDFSet100 {
            get {
                return ResourceManager.GetString("Impxml_RDFSet100", resourceCulture);
            }
        }
        
        public static string Impxml_Revtoolong {
            get {
                return ResourceManager.GetString("Impxml_Revtoolong", resourceCulture);
            }
        }
        
        public static string Impxml_Schema_Missing {
            get {
                return ResourceManager.GetString("Impxml_Schema_Missing", resourceCulture);
            }
        }
        
        public static string Impxml_SESplitdev {
            get {
                return ResourceManager.GetString("Impxml_SESplitdev", resourceCulture);
            }
        }
        
        public static string Impxml_SILLOutofrange {
            get {
                return ResourceManager.GetString("Impxml_SILLOutofrange", resourceCulture);
            }
        }
        
        public static string Impxml_SSSplitdev {
            get {
                return ResourceManager.GetString("Impxml_SSSplitdev", resourceCulture);
            }
        }
    }
}
