namespace EVRIVIK.Utilities {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Localization {

        /// <summary>
        ///   Looks up a localized string similar to simple lable.
        /// </summary>
        public static string Subsystem_properties_SIL_label {
            get {
                return ResourceManager.GetString("Subsystem_properties_SIL_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PFHd [1/h]:.
        /// </summary>
        public static string Subsystem_properties_SIL_PFHd {
            get {
                return ResourceManager.GetString("Subsystem_properties_SIL_PFHd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PFHd Tooltip.
        /// </summary>
        public static string Subsystem_properties_SIL_PFHd_Tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_SIL_PFHd_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tooltip2.
        /// </summary>
        public static string Subsystem_properties_SIL_Tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_SIL_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard.
        /// </summary>
        public static string Subsystem_properties_standard {
            get {
                return ResourceManager.GetString("Subsystem_properties_standard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T1 label.
        /// </summary>
        public static string Subsystem_properties_T1_label {
            get {
                return ResourceManager.GetString("Subsystem_properties_T1_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T1 tooltip.
        /// </summary>
        public static string Subsystem_properties_T1_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_T1_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T1 [year].
        /// </summary>
        public static string Subsystem_properties_T1_unit {
            get {
                return ResourceManager.GetString("Subsystem_properties_T1_unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T2 label.
        /// </summary>
        public static string Subsystem_properties_T2_label {
            get {
                return ResourceManager.GetString("Subsystem_properties_T2_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T2 tooltip.
        /// </summary>
        public static string Subsystem_properties_T2_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_T2_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID:.
        /// </summary>
        public static string Subsystem_properties_tcID {
            get {
                return ResourceManager.GetString("Subsystem_properties_tcID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to to library.
        /// </summary>
        public static string Subsystem_properties_toLib {
            get {
                return ResourceManager.GetString("Subsystem_properties_toLib", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tooltip for save to library option.
        /// </summary>
        public static string Subsystem_properties_toLib_tooltip {
            get {
                return ResourceManager.GetString("Subsystem_properties_toLib_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type:.
        /// </summary>
        public static string Subsystem_properties_type {
            get {
                return ResourceManager.GetString("Subsystem_properties_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unspecified.
        /// </summary>
        public static string Subsystem_properties_unspecified {
            get {
                return ResourceManager.GetString("Subsystem_properties_unspecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use case.
        /// </summary>
        public static string Subsystem_properties_useCase {
            get {
                return ResourceManager.GetString("Subsystem_properties_useCase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        public static string Subsystem_properties_version {
            get {
                return ResourceManager.GetString("Subsystem_properties_version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FIT.
        /// </summary>
        public static string SubsystemElement_B10_unit {
            get {
                return ResourceManager.GetString("SubsystemElement_B10_unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1/year.
        /// </summary>
        public static string SubsystemElement_B10d_unit {
            get {
                return ResourceManager.GetString("SubsystemElement_B10d_unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DC Range.
        /// </summary>
        public static string SubsystemElement_DCrange {
            get {
                return ResourceManager.GetString("SubsystemElement_DCrange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FIT.
        /// </summary>
        public static string SubsystemElement_lambda_unit {
            get {
                return ResourceManager.GetString("SubsystemElement_lambda_unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1/h.
        /// </summary>
        public static string SubsystemElement_lambdaD_unit {
            get {
                return ResourceManager.GetString("SubsystemElement_lambdaD_unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to h.
        /// </summary>
        public static string SubsystemElement_MTTF_unit {
            get {
                return ResourceManager.GetString("SubsystemElement_MTTF_unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to a.
        /// </summary>
        public static string SubsystemElement_MTTFd_unit {
            get {
                return ResourceManager.GetString("SubsystemElement_MTTFd_unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Attachments.
        /// </summary>
        public static string SubsystemElement_properties_add_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_add_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attachments:.
        /// </summary>
        public static string SubsystemElement_properties_attachments {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_attachments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to B10 [FIT]:.
        /// </summary>
        public static string SubsystemElement_properties_B10_label {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_B10_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tooltip.
        /// </summary>
        public static string SubsystemElement_properties_B10_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_B10_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to B10d [1/y]:.
        /// </summary>
        public static string SubsystemElement_properties_B10d_label {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_B10d_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tooltip.
        /// </summary>
        public static string SubsystemElement_properties_B10d_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_B10d_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to between.
        /// </summary>
        public static string SubsystemElement_properties_between {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_between", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string SubsystemElement_properties_cancel {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string SubsystemElement_properties_cancel_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_cancel_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string SubsystemElement_properties_close {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close Window.
        /// </summary>
        public static string SubsystemElement_properties_close_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_close_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to days/year:.
        /// </summary>
        public static string SubsystemElement_properties_daysPerYear {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_daysPerYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DC %:.
        /// </summary>
        public static string SubsystemElement_properties_DC {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_DC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagnostic Coverage: Fraction of the proportion λ failure rates detected divided by the total λ failure rate of safety related failure rate.
        ///		Acceptable range: 0.00 - 1.00 or 0.0 - 100.0%.
        /// </summary>
        public static string SubsystemElement_properties_DC_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_DC_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagnostic Coverage Description:.
        /// </summary>
        public static string SubsystemElement_properties_DCdesc {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_DCdesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measures:.
        /// </summary>
        public static string SubsystemElement_properties_DCmeasures {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_DCmeasures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A description of how the diagnostic coverage of the device is achieved..
        /// </summary>
        public static string SubsystemElement_properties_DCmeasures_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_DCmeasures_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DC Range:.
        /// </summary>
        public static string SubsystemElement_properties_DCrange {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_DCrange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Attachments.
        /// </summary>
        public static string SubsystemElement_properties_delete_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_delete_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string SubsystemElement_properties_description {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Attachments.
        /// </summary>
        public static string SubsystemElement_properties_edit_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_edit_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FE:.
        /// </summary>
        public static string SubsystemElement_properties_FE {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_FE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accepted ranges:
        ///	P-Type equipment  Fr * rT [V/Q, W/Q, V/C, or W/C] equal to or less than 0.025
        ///	N-Type equipment  Fr * rT [V/C, or W/C] equal to or less than 0.025.
        /// </summary>
        public static string SubsystemElement_properties_FE_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_FE_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failure Effect Description:.
        /// </summary>
        public static string SubsystemElement_properties_FEDescription_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_FEDescription_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Atachements:.
        /// </summary>
        public static string SubsystemElement_properties_header {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to h/d:.
        /// </summary>
        public static string SubsystemElement_properties_hPerDay {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_hPerDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized tooltip for the hours per day field.
        /// </summary>
        public static string SubsystemElement_properties_hPerDay_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_hPerDay_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized label for the element icon.
        /// </summary>
        public static string SubsystemElement_properties_icon {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_icon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interval.
        /// </summary>
        public static string SubsystemElement_properties_interval_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_interval_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interval Unit.
        /// </summary>
        public static string SubsystemElement_properties_intervalUnit_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_intervalUnit_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to λ [FIT]:.
        /// </summary>
        public static string SubsystemElement_properties_lambda_label {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_lambda_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to λ defines the DC Rate.
        ///   On demand element: Rate of λOD+λST
        ///   Continuous mode element: Rate of λOP+λST.
        /// </summary>
        public static string SubsystemElement_properties_lambda_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_lambda_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to λD [1/h]:.
        /// </summary>
        public static string SubsystemElement_properties_lambdaD_label {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_lambdaD_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to λD defines the DC Rate.
        ///   On demand element: Rate of λOD+λST
        ///   Continuous mode element: Rate of λOP+λST.
        /// </summary>
        public static string SubsystemElement_properties_lambdaD_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_lambdaD_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lifetime:.
        /// </summary>
        public static string SubsystemElement_properties_lifetime {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_lifetime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Life Time.
        /// </summary>
        public static string SubsystemElement_properties_lifetime_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_lifetime_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lifetime Unit.
        /// </summary>
        public static string SubsystemElement_properties_lifetime_unit {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_lifetime_unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MTTF [h]:.
        /// </summary>
        public static string SubsystemElement_properties_MTTF_label {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_MTTF_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tooltip.
        /// </summary>
        public static string SubsystemElement_properties_MTTF_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_MTTF_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MTTFd [a]:.
        /// </summary>
        public static string SubsystemElement_properties_MTTFd_label {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_MTTFd_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tooltip.
        /// </summary>
        public static string SubsystemElement_properties_MTTFd_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_MTTFd_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string SubsystemElement_properties_name {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nonwearing.
        /// </summary>
        public static string SubsystemElement_properties_nonWearing {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_nonWearing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nonwearing.
        /// </summary>
        public static string SubsystemElement_properties_nonWearing_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_nonWearing_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nop:.
        /// </summary>
        public static string SubsystemElement_properties_nop_label {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_nop_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operate↓.
        /// </summary>
        public static string SubsystemElement_properties_operating {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_operating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operate↓.
        /// </summary>
        public static string SubsystemElement_properties_operating_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_operating_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operations per day / Operations per year.
        /// </summary>
        public static string SubsystemElement_properties_ops {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_ops", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operations per day / Operations per year.
        /// </summary>
        public static string SubsystemElement_properties_ops_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_ops_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Period.
        /// </summary>
        public static string SubsystemElement_properties_period_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_period_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RDF [s]:.
        /// </summary>
        public static string SubsystemElement_properties_RDF_label {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_RDF_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RDF is the average time that a fault is responsible for reducing available fault detection Diagnostic Coverage. 
        ///		Range: microseconds  - maximum.
        /// </summary>
        public static string SubsystemElement_properties_RDF_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_RDF_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string SubsystemElement_properties_S3cancel {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_S3cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string SubsystemElement_properties_S3cancel_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_S3cancel_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to close.
        /// </summary>
        public static string SubsystemElement_properties_S3close {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_S3close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close Window.
        /// </summary>
        public static string SubsystemElement_properties_S3close_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_S3close_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SFF [%]:.
        /// </summary>
        public static string SubsystemElement_properties_SFF {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_SFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The proportion of safe failure rates plus the safety related failure rates detected divided by the total safety and safety related failure rate.
        ///		or 1 – the proportion of unsafe and un–detected fail-ures in the total failure rate..
        /// </summary>
        public static string SubsystemElement_properties_SFF_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_SFF_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %.
        /// </summary>
        public static string SubsystemElement_properties_SFF_unit {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_SFF_unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard.
        /// </summary>
        public static string SubsystemElement_properties_standard {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_standard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T1 [h]:.
        /// </summary>
        public static string SubsystemElement_properties_T1 {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_T1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T1 defines the DC Rate. 
        ///			On demand element: MTTF
        ///			Continuous mode element: MTTFd.
        /// </summary>
        public static string SubsystemElement_properties_T1_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_T1_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T1 [year].
        /// </summary>
        public static string SubsystemElement_properties_T1_unit {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_T1_unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T10d [a]:.
        /// </summary>
        public static string SubsystemElement_properties_T10d_label {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_T10d_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to to library.
        /// </summary>
        public static string SubsystemElement_properties_toLib {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_toLib", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tooltip for save to library option.
        /// </summary>
        public static string SubsystemElement_properties_toLib_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_toLib_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string SubsystemElement_properties_type {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Case:.
        /// </summary>
        public static string SubsystemElement_properties_useCase {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_useCase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version:.
        /// </summary>
        public static string SubsystemElement_properties_version {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wearing.
        /// </summary>
        public static string SubsystemElement_properties_wearing {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_wearing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wearing.
        /// </summary>
        public static string SubsystemElement_properties_wearing_tooltip {
            get {
                return ResourceManager.GetString("SubsystemElement_properties_wearing_tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to s.
        /// </summary>
        public static string SubsystemElement_RDF_unit {
            get {
                return ResourceManager.GetString("SubsystemElement_RDF_unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to year.
        /// </summary>
        public static string SubsystemElement_T10d_unit {
            get {
                return ResourceManager.GetString("SubsystemElement_T10d_unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Validating Paste Object....
        /// </summary>
        public static string SubsystemPaste_Validation {
            get {
                return ResourceManager.GetString("SubsystemPaste_Validation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UCs can only be moved within their own subsystem.
        /// </summary>
        public static string SubUscMovTo {
            get {
                return ResourceManager.GetString("SubUscMovTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Library will be imported now.
        ///Depending on data size, this may take several seconds to complete.
        ///
        ///Correct Entries?.
        /// </summary>
        public static string Suc_Implib {
            get {
                return ResourceManager.GetString("Suc_Implib", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Library will be imported now.
        ///Correct Entries?.
        /// </summary>
        public static string Suc_Implib_NoErrmsg {
            get {
                return ResourceManager.GetString("Suc_Implib_NoErrmsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Library will be exported now.
        ///Depending on data size, this may take several seconds to complete.
        ///
        ///Correct Entries?.
        /// </summary>
        public static string Succ_Explib {
            get {
                return ResourceManager.GetString("Succ_Explib", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Library will be exported now.
        ///Correct Entries?.
        /// </summary>
        public static string Succ_Explib_NoErrmsg {
            get {
                return ResourceManager.GetString("Succ_Explib_NoErrmsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T1 ID:.
        /// </summary>
        public static string T1id {
            get {
                return ResourceManager.GetString("T1id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T2 is greater than T1.
        /// </summary>
        public static string T2gtT1 {
            get {
                return ResourceManager.GetString("T2gtT1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test.
        /// </summary>
        public static string test {
            get {
                return ResourceManager.GetString("test", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of day.
        /// </summary>
        public static string Timeunit_day {
            get {
                return ResourceManager.GetString("Timeunit_day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of days.
        /// </summary>
        public static string Timeunit_days {
            get {
                return ResourceManager.GetString("Timeunit_days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of hour.
        /// </summary>
        public static string Timeunit_hour {
            get {
                return ResourceManager.GetString("Timeunit_hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of hours.
        /// </summary>
        public static string Timeunit_hours {
            get {
                return ResourceManager.GetString("Timeunit_hours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of minute.
        /// </summary>
        public static string Timeunit_minute {
            get {
                return ResourceManager.GetString("Timeunit_minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of minutes.
        /// </summary>
        public static string Timeunit_minutes {
            get {
                return ResourceManager.GetString("Timeunit_minutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of month.
        /// </summary>
        public static string Timeunit_month {
            get {
                return ResourceManager.GetString("Timeunit_month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of months.
        /// </summary>
        public static string Timeunit_months {
            get {
                return ResourceManager.GetString("Timeunit_months", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of second.
        /// </summary>
        public static string Timeunit_second {
            get {
                return ResourceManager.GetString("Timeunit_second", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of seconds.
        /// </summary>
        public static string Timeunit_seconds {
            get {
                return ResourceManager.GetString("Timeunit_seconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of week.
        /// </summary>
        public static string Timeunit_week {
            get {
                return ResourceManager.GetString("Timeunit_week", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of weeks.
        /// </summary>
        public static string Timeunit_weeks {
            get {
                return ResourceManager.GetString("Timeunit_weeks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of year.
        /// </summary>
        public static string Timeunit_year {
            get {
                return ResourceManager.GetString("Timeunit_year", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unit times of years.
        /// </summary>
        public static string Timeunit_years {
            get {
                return ResourceManager.GetString("Timeunit_years", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Warning.
        /// </summary>
        public static string Title_savewarning {
            get {
                return ResourceManager.GetString("Title_savewarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subsystem Properties.
        /// </summary>
        public static string Title_subsystem_properties {
            get {
                return ResourceManager.GetString("Title_subsystem_properties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T1 should be smaller than MTTF.
        /// </summary>
        public static string TM_T1OutRange {
            get {
                return ResourceManager.GetString("TM_T1OutRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T1 ID:.
        /// </summary>
        public static string Tmid {
            get {
                return ResourceManager.GetString("Tmid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Icon Selection.
        /// </summary>
        public static string ToolIconSelection {
            get {
                return ResourceManager.GetString("ToolIconSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DC can not consider B₁₀.
        /// </summary>
        public static string Tooltip_B10_Warning {
            get {
                return ResourceManager.GetString("Tooltip_B10_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to B10d value is out of range.
        ///		Available range: 0 to 2,147,483,647.
        /// </summary>
        public static string Tooltip_B10d_Warning {
            get {
                return ResourceManager.GetString("Tooltip_B10d_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This value defines overall SIL.
        ///		The lowest value SIL defined from all the CC Measures is the overall SIL that can be claimed. .
        /// </summary>
        public static string Tooltip_Cat_Warning {
            get {
                return ResourceManager.GetString("Tooltip_Cat_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value out of range,CCF factor in the range of 000.000% to 999.999%.
        /// </summary>
        public static string Tooltip_CCF_Warning {
            get {
                return ResourceManager.GetString("Tooltip_CCF_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value out of range, CCF factor in the range of 000.000% to 999.999%.
        /// </summary>
        public static string Tooltip_CCFFactor_Warning {
            get {
                return ResourceManager.GetString("Tooltip_CCFFactor_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value out of range,CCF factor in the range of 000.000% to 999.999%.
        /// </summary>
        public static string Tooltip_CCFPL_Warning {
            get {
                return ResourceManager.GetString("Tooltip_CCFPL_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value out of range,CCF factor in the range of 000.000% to 999.999%.
        /// </summary>
        public static string Tooltip_CCFSIL_Warning {
            get {
                return ResourceManager.GetString("Tooltip_CCFSIL_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value out of range.
        ///		Diagnostic Coverage: 000.00 % – 100.00 %.
        /// </summary>
        public static string Tooltip_DC_Warning {
            get {
                return ResourceManager.GetString("Tooltip_DC_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System is not used for safety functions.
        /// </summary>
        public static string Tooltip_DCAvg_Warning {
            get {
                return ResourceManager.GetString("Tooltip_DCAvg_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IEC: System is not used for safety functions.
        /// </summary>
        public static string Tooltip_DCAvgIec_Warning {
            get {
                return ResourceManager.GetString("Tooltip_DCAvgIec_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ISO 13849-1 : 2006 Diagnostic Coverage Average:
        ///           DCAve = 
        ///        λ DD / (λ NS  +  λ SD  + λ DU )
        ///	
        ///		Where:
        ///		λ DD = λ NS  is the sum of no safety class detectable failures
        ///		λ SD  is the sum of safety class detectable failures
        ///		λ DU  is the sum of dangerous undetectable failures   
        ///			
        ///		Diagnostic coverage is a percentage of detectable failures to the total of all failures in the system.. ///This is used for safety functions, so the recommented DC is high..
        /// </summary>
        public static string Tooltip_DCEdit_Warning {
            get {
                return ResourceManager.GetString("Tooltip_DCEdit_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to λ defines the DC Rate.
        ///		On demand element: Rate of λOD+λST
        ///		Continuous mode element: Rate of λOP+λST.
        /// </summary>
        public static string Tooltip_Dcele_edit_iec {
            get {
                return ResourceManager.GetString("Tooltip_Dcele_edit_iec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to λD defines the DC Rate.
        ///		On demand element: Rate of λOD+λST
        ///		Continuous mode element: Rate of λOP+λST.
        /// </summary>
        public static string Tooltip_Dcele_edit_iso {
            get {
                return ResourceManager.GetString("Tooltip_Dcele_edit_iso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PL is not achievable using one channel architecture (PL=a,b,c) with this DC and CCF. 
        ///		Please see ISO 13849 Annex K for more information..
        /// </summary>
        public static string Tooltip_Err_High_PL {
            get {
                return ResourceManager.GetString("Tooltip_Err_High_PL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To meet this PL, an architecture with two or more independent channels is required.
        ///		For every element that is claimed as the second independent channel it must meet standard IEC 61508-3 architectural pre-requisite and show design documentation for IEC 61508–3..
        /// </summary>
        public static string ToolTip_IEC_ChannelUnSpecified {
            get {
                return ResourceManager.GetString("ToolTip_IEC_ChannelUnSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value Not Calculated.
        /// </summary>
        public static string Tooltip_Lambda_Warning {
            get {
                return ResourceManager.GetString("Tooltip_Lambda_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MTTFd value is out of range.
        ///		Available range: 0 – 100,000,000.
        /// </summary>
        public static string Tooltip_Lambdad_Warning {
            get {
                return ResourceManager.GetString("Tooltip_Lambdad_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Valid range 0-00.00.
        /// </summary>
        public static string Tooltip_LifeTime_Warning {
            get {
                return ResourceManager.GetString("Tooltip_LifeTime_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MTTF value is out of range.
        ///		Available range: 0 – 4.75 x 10¹⁰.
        /// </summary>
        public static string Tooltip_MTTF_Warning {
            get {
                return ResourceManager.GetString("Tooltip_MTTF_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MTTFd value is out of range.
        ///		Available range: 0 – 5,700,000.
        /// </summary>
        public static string Tooltip_MTTFd_Warning {
            get {
                return ResourceManager.GetString("Tooltip_MTTFd_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value out of range,Nop range is from 0 to 1000000000.
        /// </summary>
        public static string Tooltip_Nop_Warning {
            get {
                return ResourceManager.GetString("Tooltip_Nop_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value out of range, ops range is from 0 to 42950000000.
        /// </summary>
        public static string Tooltip_odpy_Warning {
            get {
                return ResourceManager.GetString("Tooltip_odpy_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OHPD must be 24 for elements that operate continuously..
        /// </summary>
        public static string Tooltip_ohpd_Warning {
            get {
                return ResourceManager.GetString("Tooltip_ohpd_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PL is not achievable using one channel architecture (PL=a,b,c) with this DC and CCF.
        ///		To meet this PL, an architecture with two or more channels needs to be considered..
        /// </summary>
        public static string Tooltip_OutputSRP {
            get {
                return ResourceManager.GetString("Tooltip_OutputSRP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Device lacks reliability data values for SIL calculation.
        ///These can be set locally on the Calculation tab.
        /// </summary>
        public static string Tooltip_OutputWOReliability {
            get {
                return ResourceManager.GetString("Tooltip_OutputWOReliability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PFHd not calculated.  Check CCF or SFF Value.
        /// </summary>
        public static string Tooltip_PFHd_Warning {
            get {
                return ResourceManager.GetString("Tooltip_PFHd_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This value defines the SIL and PL that can be claimed..
        /// </summary>
        public static string Tooltip_PL_Warning {
            get {
                return ResourceManager.GetString("Tooltip_PL_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RDF should be one value from the provided list [0.000001 … 1].
        /// </summary>
        public static string Tooltip_RDF_Warning {
            get {
                return ResourceManager.GetString("Tooltip_RDF_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value out of range.
        ///		SFF: 000.00 % – 100 %.
        /// </summary>
        public static string Tooltip_SFF_Warning {
            get {
                return ResourceManager.GetString("Tooltip_SFF_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This value defines the overall SIL.
        ///		This SIL has applied from PFHd to SIL lookup.
        ///		The lowest value SIL defined from all the CC Measures is the overall SIL that can be claimed.
        ///		It has applied from PFHd to SIL lookup. 
        ///		Factors understood to improve resistance to common cause apply are documented in IEC62061 Annex F..
        /// </summary>
        public static string Tooltip_SIL_Warning {
            get {
                return ResourceManager.GetString("Tooltip_SIL_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T1 should be one value from the provided list, choose one
        ///		T1: 10y or T1: 5y.
        /// </summary>
        public static string Tooltip_T1_Warning {
            get {
                return ResourceManager.GetString("Tooltip_T1_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T1 should be one value from the provided list, choose one
        ///		T1: 10y or T1: 5y. .
        /// </summary>
        public static string Tooltip_T1Edit_Warning {
            get {
                return ResourceManager.GetString("Tooltip_T1Edit_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device lifetime should be a positive number, less than or equal to 100 years.
        ///		If \ 
        ///	Device lifetime has not been specifically assigned or is taken from vendor data, then a default value of 20 years is to be used for the component.
        ///	Only events for which the manufacturer gives extraordinary constraints may justify choosing T1 &lt; 10 years as safety requirement..
        /// </summary>
        public static string Tooltip_T1SE_Warning {
            get {
                return ResourceManager.GetString("Tooltip_T1SE_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T2 should be a positive number.
        /// </summary>
        public static string Tooltip_T2_Warning {
            get {
                return ResourceManager.GetString("Tooltip_T2_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to t2 should only contain digit value within 0- .
        /// </summary>
        public static string Tooltip_t2days_Warning {
            get {
                return ResourceManager.GetString("Tooltip_t2days_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T2 should should be multiple of integer value and tbo. .
        /// </summary>
        public static string Tooltip_T2Edit_Warning {
            get {
                return ResourceManager.GetString("Tooltip_T2Edit_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to t2 should only contain value such as 0-23.
        /// </summary>
        public static string Tooltip_t2hours_Warning {
            get {
                return ResourceManager.GetString("Tooltip_t2hours_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to t2 should only contain 0-59 range value.
        /// </summary>
        public static string Tooltip_t2minutes_Warning {
            get {
                return ResourceManager.GetString("Tooltip_t2minutes_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to t2 should only contain value in the range 0-11.
        /// </summary>
        public static string Tooltip_t2months_Warning {
            get {
                return ResourceManager.GetString("Tooltip_t2months_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to t2 should only contain value in 0-59 range.
        /// </summary>
        public static string Tooltip_t2seconds_Warning {
            get {
                return ResourceManager.GetString("Tooltip_t2seconds_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to t2 should only contain digit value within the range 0-6.
        /// </summary>
        public static string Tooltip_t2weeks_Warning {
            get {
                return ResourceManager.GetString("Tooltip_t2weeks_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to t2 should only contain digit value within the range 0-59.
        /// </summary>
        public static string Tooltip_t2years_Warning {
            get {
                return ResourceManager.GetString("Tooltip_t2years_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tbo(days) should only contain positive value.
        /// </summary>
        public static string Tooltip_tbodays_Warning {
            get {
                return ResourceManager.GetString("Tooltip_tbodays_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tbo(hours) should only contain positive value.
        /// </summary>
        public static string Tooltip_tbohours_Warning {
            get {
                return ResourceManager.GetString("Tooltip_tbohours_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tbo(minutes) should only contain positive value.
        /// </summary>
        public static string Tooltip_tbominutes_Warning {
            get {
                return ResourceManager.GetString("Tooltip_tbominutes_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tbo(months) should only contain positive value.
        /// </summary>
        public static string Tooltip_tbomonths_Warning {
            get {
                return ResourceManager.GetString("Tooltip_tbomonths_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tbo(seconds) should only contain positive value.
        /// </summary>
        public static string Tooltip_tboseconds_Warning {
            get {
                return ResourceManager.GetString("Tooltip_tboseconds_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tbo(weeks) should only contain positive value.
        /// </summary>
        public static string Tooltip_tboweeks_Warning {
            get {
                return ResourceManager.GetString("Tooltip_tboweeks_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tbo(years) should only contain positive value.
        /// </summary>
        public static string Tooltip_tboyears_Warning {
            get {
                return ResourceManager.GetString("Tooltip_tboyears_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This display is intended for visual representation purpose in the  drawing area.  It is based on the actual data for the current Tab. 
        ///    Any change in the drawing area will not change the in memory data unless the Element Properties are saved and a Save of the FSDT file is carried out through the File menu..
        /// </summary>
        public static string Tooltip_tree {
            get {
                return ResourceManager.GetString("Tooltip_tree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trim.
        /// </summary>
        public static string Trim {
            get {
                return ResourceManager.GetString("Trim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trim Exponential.
        /// </summary>
        public static string TrimNExp {
            get {
                return ResourceManager.GetString("TrimNExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected file is too large to display. Please open file in an appropriate program..
        /// </summary>
        public static string TrimStringAllowedSize {
            get {
                return ResourceManager.GetString("TrimStringAllowedSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string Type_none {
            get {
                return ResourceManager.GetString("Type_none", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot delete Category.
        /// 
        ///Reason: Some devices are using it.
        ///Action: Delete all devices using it if needed.
        ///Additional Actions: Elements using it can be edited to use another values if needed..
        /// </summary>
        public static string UCErrorLibrary_CategoryDeleteConfirmationErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_CategoryDeleteConfirmationErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot delete the Category.
        ///
        ///Reason: Some devices are using it.
        ///Action: Delete all devices using it (or edit to use another value) if needed..
        /// </summary>
        public static string UCErrorLibrary_CategoryDeleteErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_CategoryDeleteErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete confirmation.
        /// </summary>
        public static string UCErrorLibrary_DeleteConfirmationHeaderErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_DeleteConfirmationHeaderErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to
        ///This will delete Device and all versions.
        ///Are you sure to delete ?.
        /// </summary>
        public static string UCErrorLibrary_DeviceDeleteConfirmationErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_DeviceDeleteConfirmationErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot delete the device.
        ///
        ///Reason: Some libraries are using it
        ///Action : Delete libraries using it to delete the device..
        /// </summary>
        public static string UCErrorLibrary_DeviceDeleteErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_DeviceDeleteErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Identifier exists in other Version .
        ///.
        /// </summary>
        public static string UCErrorLibrary_DeviceIdentifierExistInVersionErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_DeviceIdentifierExistInVersionErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device Name exists. Please change name to save..
        /// </summary>
        public static string UCErrorLibrary_DeviceNameExistErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_DeviceNameExistErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device Name exists in other Version.
        ///.
        /// </summary>
        public static string UCErrorLibrary_DeviceNameExistInVersionErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_DeviceNameExistInVersionErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Errors Found.
        /// 
        ///.
        /// </summary>
        public static string UCErrorLibrary_GeneralExceptionErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_GeneralExceptionErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure to delete?.
        /// </summary>
        public static string UCErrorLibrary_GroupDeleteConfirmationErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_GroupDeleteConfirmationErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot delete the group.
        /// 
        ///Reason: Some devices are using it.
        ///Action: Delete all devices using it or edit them to use another value..
        /// </summary>
        public static string UCErrorLibrary_GroupDeleteErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_GroupDeleteErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Icon image allready exist.
        ///Please check image.
        /// </summary>
        public static string UCErrorLibrary_IconExistsErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_IconExistsErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Identifier already in use, please set new identifier..
        /// </summary>
        public static string UCErrorLibrary_IdentifierErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_IdentifierErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Identifier already in use, please set new identifier for this version..
        /// </summary>
        public static string UCErrorLibrary_IdentifierThisErrorMessage {
            get {
                return ResourceManager.GetString("UCErrorLibrary_IdentifierThisErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please check a channel configuration, to many channels considered..
        /// </summary>
        public static string UCErrorLibrary_InvalidChannel {
            get {
                return ResourceManager.GetString("UCErrorLibrary_InvalidChannel", resourceCulture);
            }
        }
    }
}
