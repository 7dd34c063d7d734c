namespace EVRIVIK.Utilities {
    public partial class Localization {
        
        public static string Step2_PL_label {
            get {
                return ResourceManager.GetString("Step2_PL_label", resourceCulture);
            }
        }
        
        public static string Step2_reaction {
            get {
                return ResourceManager.GetString("Step2_reaction", resourceCulture);
            }
        }
        
        public static string Step2_S1 {
            get {
                return ResourceManager.GetString("Step2_S1", resourceCulture);
            }
        }
        
        public static string Step2_S2 {
            get {
                return ResourceManager.GetString("Step2_S2", resourceCulture);
            }
        }
        
        public static string Step2_safe {
            get {
                return ResourceManager.GetString("Step2_safe", resourceCulture);
            }
        }
        
        public static string Step2_SF_nosubsystem {
            get {
                return ResourceManager.GetString("Step2_SF_nosubsystem", resourceCulture);
            }
        }
        
        public static string Step2_triggering {
            get {
                return ResourceManager.GetString("Step2_triggering", resourceCulture);
            }
        }
        
        public static string Step2_zone {
            get {
                return ResourceManager.GetString("Step2_zone", resourceCulture);
            }
        }
        
        public static string Step3_Actuator {
            get {
                return ResourceManager.GetString("Step3_Actuator", resourceCulture);
            }
        }
        
        public static string Step3_Input {
            get {
                return ResourceManager.GetString("Step3_Input", resourceCulture);
            }
        }
        
        public static string Step3_Logic {
            get {
                return ResourceManager.GetString("Step3_Logic", resourceCulture);
            }
        }
        
        public static string Step3_Output {
            get {
                return ResourceManager.GetString("Step3_Output", resourceCulture);
            }
        }
        
        public static string Step3_properties_attachments {
            get {
                return ResourceManager.GetString("Step3_properties_attachments", resourceCulture);
            }
        }
        
        public static string Step3_properties_B10 {
            get {
                return ResourceManager.GetString("Step3_properties_B10", resourceCulture);
            }
        }
        
        public static string Step3_properties_B10d {
            get {
                return ResourceManager.GetString("Step3_properties_B10d", resourceCulture);
            }
        }
        
        public static string Step3_properties_beta {
            get {
                return ResourceManager.GetString("Step3_properties_beta", resourceCulture);
            }
        }
        
        public static string Step3_properties_breakdown {
            get {
                return ResourceManager.GetString("Step3_properties_breakdown", resourceCulture);
            }
        }
        
        public static string Step3_properties_Cat {
            get {
                return ResourceManager.GetString("Step3_properties_Cat", resourceCulture);
            }
        }
        
        public static string Step3_properties_CCF {
            get {
                return ResourceManager.GetString("Step3_properties_CCF", resourceCulture);
            }
        }
        
        public static string Step3_properties_channel1 {
            get {
                return ResourceManager.GetString("Step3_properties_channel1", resourceCulture);
            }
        }
        
        public static string Step3_properties_channel2 {
            get {
                return ResourceManager.GetString("Step3_properties_channel2", resourceCulture);
            }
        }
        
        public static string Step3_properties_contribution {
            get {
                return ResourceManager.GetString("Step3_properties_contribution", resourceCulture);
            }
        }
        
        public static string Step3_properties_currentPL {
            get {
                return ResourceManager.GetString("Step3_properties_currentPL", resourceCulture);
            }
        }
        
        public static string Step3_properties_currentSIL {
            get {
                return ResourceManager.GetString("Step3_properties_currentSIL", resourceCulture);
            }
        }
        
        public static string Step3_properties_DC {
            get {
                return ResourceManager.GetString("Step3_properties_DC", resourceCulture);
            }
        }
        
        public static string Step3_properties_DCavg {
            get {
                return ResourceManager.GetString("Step3_properties_DCavg", resourceCulture);
            }
        }
        
        public static string Step3_properties_description {
            get {
                return ResourceManager.GetString("Step3_properties_description", resourceCulture);
            }
        }
        
        public static string Step3_properties_edit {
            get {
                return ResourceManager.GetString("Step3_properties_edit", resourceCulture);
            }
        }
        
        public static string Step3_properties_header {
            get {
                return ResourceManager.GetString("Step3_properties_header", resourceCulture);
            }
        }
        
        public static string Step3_properties_HFT {
            get {
                return ResourceManager.GetString("Step3_properties_HFT", resourceCulture);
            }
        }
        
        public static string Step3_properties_HFT_tooltip {
            get {
                return ResourceManager.GetString("Step3_properties_HFT_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_properties_ID {
            get {
                return ResourceManager.GetString("Step3_properties_ID", resourceCulture);
            }
        }
        
        public static string Step3_properties_Lambda {
            get {
                return ResourceManager.GetString("Step3_properties_Lambda", resourceCulture);
            }
        }
        
        public static string Step3_properties_Lambda_d {
            get {
                return ResourceManager.GetString("Step3_properties_Lambda_d", resourceCulture);
            }
        }
        
        public static string Step3_properties_lifetime {
            get {
                return ResourceManager.GetString("Step3_properties_lifetime", resourceCulture);
            }
        }
        
        public static string Step3_properties_lifetime_unit {
            get {
                return ResourceManager.GetString("Step3_properties_lifetime_unit", resourceCulture);
            }
        }
        
        public static string Step3_properties_MTTF {
            get {
                return ResourceManager.GetString("Step3_properties_MTTF", resourceCulture);
            }
        }
        
        public static string Step3_properties_MTTFd {
            get {
                return ResourceManager.GetString("Step3_properties_MTTFd", resourceCulture);
            }
        }
        
        public static string Step3_properties_MTTFdUnlimit {
            get {
                return ResourceManager.GetString("Step3_properties_MTTFdUnlimit", resourceCulture);
            }
        }
        
        public static string Step3_properties_Name {
            get {
                return ResourceManager.GetString("Step3_properties_Name", resourceCulture);
            }
        }
        
        public static string Step3_properties_Nop {
            get {
                return ResourceManager.GetString("Step3_properties_Nop", resourceCulture);
            }
        }
        
        public static string Step3_properties_Nop_tooltip {
            get {
                return ResourceManager.GetString("Step3_properties_Nop_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_properties_PFHd {
            get {
                return ResourceManager.GetString("Step3_properties_PFHd", resourceCulture);
            }
        }
        
        public static string Step3_properties_PL {
            get {
                return ResourceManager.GetString("Step3_properties_PL", resourceCulture);
            }
        }
        
        public static string Step3_properties_RDF {
            get {
                return ResourceManager.GetString("Step3_properties_RDF", resourceCulture);
            }
        }
        
        public static string Step3_properties_sdata {
            get {
                return ResourceManager.GetString("Step3_properties_sdata", resourceCulture);
            }
        }
        
        public static string Step3_properties_SFF {
            get {
                return ResourceManager.GetString("Step3_properties_SFF", resourceCulture);
            }
        }
        
        public static string Step3_properties_SILCL {
            get {
                return ResourceManager.GetString("Step3_properties_SILCL", resourceCulture);
            }
        }
        
        public static string Step3_properties_ssName {
            get {
                return ResourceManager.GetString("Step3_properties_ssName", resourceCulture);
            }
        }
        
        public static string Step3_properties_T10d {
            get {
                return ResourceManager.GetString("Step3_properties_T10d", resourceCulture);
            }
        }
        
        public static string Step3_properties_T1orLifetime {
            get {
                return ResourceManager.GetString("Step3_properties_T1orLifetime", resourceCulture);
            }
        }
        
        public static string Step3_properties_T1orLifetime_tooltip {
            get {
                return ResourceManager.GetString("Step3_properties_T1orLifetime_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_properties_T2 {
            get {
                return ResourceManager.GetString("Step3_properties_T2", resourceCulture);
            }
        }
        
        public static string Step3_properties_T2_tooltip {
            get {
                return ResourceManager.GetString("Step3_properties_T2_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_properties_targetPL {
            get {
                return ResourceManager.GetString("Step3_properties_targetPL", resourceCulture);
            }
        }
        
        public static string Step3_properties_targetSIL {
            get {
                return ResourceManager.GetString("Step3_properties_targetSIL", resourceCulture);
            }
        }
        
        public static string Step3_properties_totalPFHd {
            get {
                return ResourceManager.GetString("Step3_properties_totalPFHd", resourceCulture);
            }
        }
        
        public static string Step3_Sensor {
            get {
                return ResourceManager.GetString("Step3_Sensor", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_C1target_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystem_C1target_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_C2target_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystem_C2target_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_collapse_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystem_collapse_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_copy {
            get {
                return ResourceManager.GetString("Step3_subsystem_copy", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_copy_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystem_copy_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_cut {
            get {
                return ResourceManager.GetString("Step3_subsystem_cut", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_cut_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystem_cut_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_DCavg_label {
            get {
                return ResourceManager.GetString("Step3_subsystem_DCavg_label", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_DCavg_unit {
            get {
                return ResourceManager.GetString("Step3_subsystem_DCavg_unit", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_delete {
            get {
                return ResourceManager.GetString("Step3_subsystem_delete", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_delete_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystem_delete_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_edit {
            get {
                return ResourceManager.GetString("Step3_subsystem_edit", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_edit_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystem_edit_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_expand_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystem_expand_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_paste {
            get {
                return ResourceManager.GetString("Step3_subsystem_paste", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_paste_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystem_paste_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_PFHd_label {
            get {
                return ResourceManager.GetString("Step3_subsystem_PFHd_label", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_PFHd_unit {
            get {
                return ResourceManager.GetString("Step3_subsystem_PFHd_unit", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_PL_label {
            get {
                return ResourceManager.GetString("Step3_subsystem_PL_label", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_properties {
            get {
                return ResourceManager.GetString("Step3_subsystem_properties", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_properties_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystem_properties_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_SFF_label {
            get {
                return ResourceManager.GetString("Step3_subsystem_SFF_label", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_SFF_unit {
            get {
                return ResourceManager.GetString("Step3_subsystem_SFF_unit", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_SILCL_label {
            get {
                return ResourceManager.GetString("Step3_subsystem_SILCL_label", resourceCulture);
            }
        }
        
        public static string Step3_subsystem_target_label {
            get {
                return ResourceManager.GetString("Step3_subsystem_target_label", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_copy_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_copy_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_cut_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_cut_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_DC_label {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_DC_label", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_DC_unit {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_DC_unit", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_DCavg_label {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_DCavg_label", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_delete_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_delete_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_edit_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_edit_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_Lambda_label {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_Lambda_label", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_Lambda_unit {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_Lambda_unit", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_MTTFd_label {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_MTTFd_label", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_MTTFd_unit {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_MTTFd_unit", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_paste_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_paste_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_PFHd_label {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_PFHd_label", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_PL_label {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_PL_label", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_properties_tooltip {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_properties_tooltip", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_SFF_label {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_SFF_label", resourceCulture);
            }
        }
        
        public static string Step3_subsystemElement_SILCL_label {
            get {
                return ResourceManager.GetString("Step3_subsystemElement_SILCL_label", resourceCulture);
            }
        }
        
        public static string Step3_template_actuator {
            get {
                return ResourceManager.GetString("Step3_template_actuator", resourceCulture);
            }
        }
        
        public static string Step3_template_custom {
            get {
                return ResourceManager.GetString("Step3_template_custom", resourceCulture);
            }
        }
        
        public static string Step3_template_header {
            get {
                return ResourceManager.GetString("Step3_template_header", resourceCulture);
            }
        }
        
        public static string Step3_template_input {
            get {
                return ResourceManager.GetString("Step3_template_input", resourceCulture);
            }
        }
        
        public static string Step3_template_logic {
            get {
                return ResourceManager.GetString("Step3_template_logic", resourceCulture);
            }
        }
        
        public static string Step3_template_output {
            get {
                return ResourceManager.GetString("Step3_template_output", resourceCulture);
            }
        }
        
        public static string Step3_template_sensor {
            get {
                return ResourceManager.GetString("Step3_template_sensor", resourceCulture);
            }
        }
        
        public static string Step3_ZoomIn {
            get {
                return ResourceManager.GetString("Step3_ZoomIn", resourceCulture);
            }
        }
        
        public static string Step3_ZoomOut {
            get {
                return ResourceManager.GetString("Step3_ZoomOut", resourceCulture);
            }
        }
        
        public static string Step4_address {
            get {
                return ResourceManager.GetString("Step4_address", resourceCulture);
            }
        }
        
        public static string Step4_assessment {
            get {
                return ResourceManager.GetString("Step4_assessment", resourceCulture);
            }
        }
        
        public static string Step4_changeIcon {
            get {
                return ResourceManager.GetString("Step4_changeIcon", resourceCulture);
            }
        }
        
        public static string Step4_company {
            get {
                return ResourceManager.GetString("Step4_company", resourceCulture);
            }
        }
        
        public static string Step4_contact {
            get {
                return ResourceManager.GetString("Step4_contact", resourceCulture);
            }
        }
        
        public static string Step4_default {
            get {
                return ResourceManager.GetString("Step4_default", resourceCulture);
            }
        }
        
        public static string Step4_defaultName {
            get {
                return ResourceManager.GetString("Step4_defaultName", resourceCulture);
            }
        }
        
        public static string Step4_design {
            get {
                return ResourceManager.GetString("Step4_design", resourceCulture);
            }
        }
        
        public static string Step4_fileFilter {
            get {
                return ResourceManager.GetString("Step4_fileFilter", resourceCulture);
            }
        }
        
        public static string Step4_fileFilterAll {
            get {
                return ResourceManager.GetString("Step4_fileFilterAll", resourceCulture);
            }
        }
        
        public static string Step4_format {
            get {
                return ResourceManager.GetString("Step4_format", resourceCulture);
            }
        }
        
        public static string Step4_format_doc {
            get {
                return ResourceManager.GetString("Step4_format_doc", resourceCulture);
            }
        }
        
        public static string Step4_format_pdf {
            get {
                return ResourceManager.GetString("Step4_format_pdf", resourceCulture);
            }
        }
        
        public static string Step4_front {
            get {
                return ResourceManager.GetString("Step4_front", resourceCulture);
            }
        }
        
        public static string Step4_icon {
            get {
                return ResourceManager.GetString("Step4_icon", resourceCulture);
            }
        }
        
        public static string Step4_info {
            get {
                return ResourceManager.GetString("Step4_info", resourceCulture);
            }
        }
        
        public static string Step4_language {
            get {
                return ResourceManager.GetString("Step4_language", resourceCulture);
            }
        }
        
        public static string Step4_language_de {
            get {
                return ResourceManager.GetString("Step4_language_de", resourceCulture);
            }
        }
        
        public static string Step4_language_en {
            get {
                return ResourceManager.GetString("Step4_language_en", resourceCulture);
            }
        }
        
        public static string Step4_liability {
            get {
                return ResourceManager.GetString("Step4_liability", resourceCulture);
            }
        }
        
        public static string Step4_load {
            get {
                return ResourceManager.GetString("Step4_load", resourceCulture);
            }
        }
        
        public static string Step4_overview {
            get {
                return ResourceManager.GetString("Step4_overview", resourceCulture);
            }
        }
        
        public static string Step4_preview {
            get {
                return ResourceManager.GetString("Step4_preview", resourceCulture);
            }
        }
        
        public static string Step4_print {
            get {
                return ResourceManager.GetString("Step4_print", resourceCulture);
            }
        }
        
        public static string Step4_reference {
            get {
                return ResourceManager.GetString("Step4_reference", resourceCulture);
            }
        }
        
        public static string Step4_risk {
            get {
                return ResourceManager.GetString("Step4_risk", resourceCulture);
            }
        }
        
        public static string Step4_save {
            get {
                return ResourceManager.GetString("Step4_save", resourceCulture);
            }
        }
        
        public static string Step4_saveReport {
            get {
                return ResourceManager.GetString("Step4_saveReport", resourceCulture);
            }
        }
        
        public static string Step4_select {
            get {
                return ResourceManager.GetString("Step4_select", resourceCulture);
            }
        }
        
        public static string Step4_templateExtension {
            get {
                return ResourceManager.GetString("Step4_templateExtension", resourceCulture);
            }
        }
        
        public static string Step4_templateFileFilter {
            get {
                return ResourceManager.GetString("Step4_templateFileFilter", resourceCulture);
            }
        }
        
        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        public static string Subsystem {
            get {
                return ResourceManager.GetString("Subsystem", resourceCulture);
            }
        }
        
        public static string Subsystem_add {
            get {
                return ResourceManager.GetString("Subsystem_add", resourceCulture);
            }
        }
        
        public static string subsystem_edit_notallowed {
            get {
                return ResourceManager.GetString("subsystem_edit_notallowed", resourceCulture);
            }
        }
        
        public static string Subsystem_element_add {
            get {
                return ResourceManager.GetString("Subsystem_element_add", resourceCulture);
            }
        }
        
        public static string Subsystem_element_Paste {
            get {
                return ResourceManager.GetString("Subsystem_element_Paste", resourceCulture);
            }
        }
        
        public static string Subsystem_Outputpart {
            get {
                return ResourceManager.GetString("Subsystem_Outputpart", resourceCulture);
            }
        }
        
        public static string Subsystem_OutputWOReliablity {
            get {
                return ResourceManager.GetString("Subsystem_OutputWOReliablity", resourceCulture);
            }
        }
        
        public static string Subsystem_Paste {
            get {
                return ResourceManager.GetString("Subsystem_Paste", resourceCulture);
            }
        }
        
        public static string Subsystem_Paste_StdMismatch {
            get {
                return ResourceManager.GetString("Subsystem_Paste_StdMismatch", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_add_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_add_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_attachments {
            get {
                return ResourceManager.GetString("Subsystem_properties_attachments", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_cancel {
            get {
                return ResourceManager.GetString("Subsystem_properties_cancel", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_cancel_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_cancel_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_catAllow {
            get {
                return ResourceManager.GetString("Subsystem_properties_catAllow", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_category {
            get {
                return ResourceManager.GetString("Subsystem_properties_category", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_category_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_category_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_catReg {
            get {
                return ResourceManager.GetString("Subsystem_properties_catReg", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_catReg_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_catReg_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_ccf {
            get {
                return ResourceManager.GetString("Subsystem_properties_ccf", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_ccfbtn_Tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_ccfbtn_Tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_ccfIec_unit {
            get {
                return ResourceManager.GetString("Subsystem_properties_ccfIec_unit", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_ccfIecManually {
            get {
                return ResourceManager.GetString("Subsystem_properties_ccfIecManually", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_ccfIsoManually {
            get {
                return ResourceManager.GetString("Subsystem_properties_ccfIsoManually", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_channels {
            get {
                return ResourceManager.GetString("Subsystem_properties_channels", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_channels_1 {
            get {
                return ResourceManager.GetString("Subsystem_properties_channels_1", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_channels_2 {
            get {
                return ResourceManager.GetString("Subsystem_properties_channels_2", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_channels_notSpec {
            get {
                return ResourceManager.GetString("Subsystem_properties_channels_notSpec", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_channels_simple {
            get {
                return ResourceManager.GetString("Subsystem_properties_channels_simple", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_checklist {
            get {
                return ResourceManager.GetString("Subsystem_properties_checklist", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_close {
            get {
                return ResourceManager.GetString("Subsystem_properties_close", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_close_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_close_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_components {
            get {
                return ResourceManager.GetString("Subsystem_properties_components", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_components_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_components_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_DCavg_label {
            get {
                return ResourceManager.GetString("Subsystem_properties_DCavg_label", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_DCavg_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_DCavg_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_delete_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_delete_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_description {
            get {
                return ResourceManager.GetString("Subsystem_properties_description", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_edit_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_edit_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_fe {
            get {
                return ResourceManager.GetString("Subsystem_properties_fe", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_fe_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_fe_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_feDescription_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_feDescription_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_header {
            get {
                return ResourceManager.GetString("Subsystem_properties_header", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_icon {
            get {
                return ResourceManager.GetString("Subsystem_properties_icon", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_iecccf_Tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_iecccf_Tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_iecPFHD_Tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_iecPFHD_Tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_isoccf_Tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_isoccf_Tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_isoPFHD_Tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_isoPFHD_Tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_lifetime_label {
            get {
                return ResourceManager.GetString("Subsystem_properties_lifetime_label", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_lifetime_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_lifetime_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_linked {
            get {
                return ResourceManager.GetString("Subsystem_properties_linked", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_manually_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_manually_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_MTTFd {
            get {
                return ResourceManager.GetString("Subsystem_properties_MTTFd", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_MTTFd_label {
            get {
                return ResourceManager.GetString("Subsystem_properties_MTTFd_label", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_MTTFd_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_MTTFd_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_MTTFdSymm {
            get {
                return ResourceManager.GetString("Subsystem_properties_MTTFdSymm", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_name {
            get {
                return ResourceManager.GetString("Subsystem_properties_name", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_nonWearing_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_nonWearing_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_PFHd_label {
            get {
                return ResourceManager.GetString("Subsystem_properties_PFHd_label", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_PFHd_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_PFHd_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_PFHdExp_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_PFHdExp_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_PL_label {
            get {
                return ResourceManager.GetString("Subsystem_properties_PL_label", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_PL_PFHd {
            get {
                return ResourceManager.GetString("Subsystem_properties_PL_PFHd", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_PL_PFHd_Tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_PL_PFHd_Tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_PL_Tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_PL_Tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_S3cancel {
            get {
                return ResourceManager.GetString("Subsystem_properties_S3cancel", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_S3cancel_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_S3cancel_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_S3close {
            get {
                return ResourceManager.GetString("Subsystem_properties_S3close", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_S3close_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_S3close_tooltip", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_SFF_label {
            get {
                return ResourceManager.GetString("Subsystem_properties_SFF_label", resourceCulture);
            }
        }
        
        public static string Subsystem_properties_SFF_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_SFF_tooltip", resourceCulture);
            }
        }
    }
}
