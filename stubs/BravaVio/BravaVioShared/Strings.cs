// Stand-in for the add-on's licence library texts (its resources are not there): plain texts taken from the key names.
namespace BravaVioShared
{
    public static class Strings
    {
        public static string ActivationWizardForm_ctor_Exceptions_The_license_manager_cannot_be_null_ => "The license manager cannot be null.";
        public static string ctorActivationWizardForm_ctor_Exceptions_Session_manager_cannot_be_null_ => "Session manager cannot be null.";
        public static string ActivationWizard_ActivationWizard_Load__0__Activation => "{0} Activation";
        public static string ActivationWizardForm_ActivationWizard_Load_Welcome_to_the__0__activation_wizard_ => "Welcome to the {0} activation wizard.";
        public static string ActivationWizardForm_ActivationWizard_Load_You_have__0__days_left_in_your_subscription_ => "You have {0} days left in your subscription.";
        public static string ActivationWizardForm_ActivationWizard_Load_To_purchase_a_new_or_additional_licenses__please_visit_our_web_site_using_the_link_below_ => "To purchase a new or additional licenses, please visit our web site using the link below.";
        public static string ActivationWizardForm_ActivationWizard_Load_To_purchase_a_new_or_additional_licenses__please_visit_our_web_site_using_the_link_above_ => "To purchase a new or additional licenses, please visit our web site using the link above.";
        public static string Default_LoadStrings_Enter_your_license_key_above__then_click_Next_to_validate_your_key_ => "Enter your license key above, then click Next to validate your key.";
        public static string ActivationWizardForm_CheckSerial_ => "Check serial {0}: ";
        public static string ActivationWizardForm_CheckSerial_The_license_key__0__appears_to_be_invalid__Please_try_again_ => "The license key {0} appears to be invalid. Please try again.";
        public static string ActivationWizardForm_RefreshAllowedUsers_days => " days";
        public static string ActivationWizardForm_wizardControl1_FinishClick_The_license_could_not_be_activated_ => "The license could not be activated.";
        public static string ActivationWizardForm_btnAddUser_Click_The_user__0__has_already_been_activated_for_the_database__1_ => "The user {0} has already been activated for the database {1}.";
    }
}
