/*
 * Adds and removes a demo home-loan custom table in the Act framework, using one shared
 * TableManager. All three public methods find the table by comparing its name, without regard to
 * case, against a localized string. AddDemoData only writes five loan rows into a table that
 * already exists; it never creates the table. Each row goes through AddLoanDataToEntity, which
 * fills the fields by column ID, links the row to the current user's contact and saves it.
 * RemoveDemoData deletes the table while the database is locked, and it always tries to unlock
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using ValroTix.Lang;

namespace ValroTix.Core
{
    public class DemoDataHelper
    {
        /// <summary>
        /// Supplies the custom table list, the framework handle, the schema and SaveSchema that
        /// every method here uses.
        /// </summary>
        private readonly TableManager _tableMgr;

        public DemoDataHelper(TableManager tableMgr)
        {
            _tableMgr = tableMgr;
        }

        public bool DoesDemoTableExist()
        {
            // Both sides are upper-cased, so "Home Loans" and "HOME LOANS" count as the same
            // table; the result is true as soon as any table matches.
            return _tableMgr.CustomTables.FirstOrDefault(x => x.TableName.ToUpper() == Strings.DemoDataHelper_General_Home_Loans.ToUpper()) != null;
        }

        public void RemoveDemoData()
        {
            try
            {
                // The table is dereferenced below without a null check, so this method needs the
                // demo table to be present.
                var table = _tableMgr.CustomTables.FirstOrDefault(x => x.TableName.ToUpper() == Strings.DemoDataHelper_General_Home_Loans.ToUpper());

                // The lock is taken before any deletion, and the finally block releases it whether
                // or not the steps below succeed.
                _tableMgr.ActFwk.Database.LockDatabase(DatabaseLockReason.SystemMaintenance);

                _tableMgr.ActFwk.CustomEntities.DeleteCustomEntity(table.Table);

                // Drops every schema setting that has the same name, so the saved schema no longer
                // refers to the deleted table; SaveSchema then writes that state.
                _tableMgr.Schema.TableSchemaSettings.RemoveAll(x => x.TableName.ToUpper() == Strings.DemoDataHelper_General_Home_Loans.ToUpper());

                _tableMgr.SaveSchema();
            }
            catch (Exception)
            {
                // The rethrow keeps the original stack trace, so a failure still reaches the
                // caller after the finally block has run.
                throw;
            }
            finally
            {
                // The unlock has its own try so that an unlock failure neither replaces the
                // original exception nor breaks a removal that succeeded; unlock errors are
                // swallowed.
                try
                {
                    _tableMgr.ActFwk.Database.UnlockDatabase();
                }
                catch { }
            }
        }

        /// <summary>
        /// Needs an exact, case-sensitive match on DisplayName and returns null when no column
        /// matches.
        /// </summary>
        private MutableEntityFieldDescriptor GetColumnByDisplayName(List<MutableEntityFieldDescriptor> columns, string fieldName)
        {
            return columns.FirstOrDefault(x => x.DisplayName == fieldName);
        }

        public void AddDemoData()
        {
            // Check if demodata table already exists
            CustomTable table = _tableMgr.CustomTables.FirstOrDefault(x => x.TableName.ToUpper() == Strings.DemoDataHelper_General_Home_Loans.ToUpper());

            // If the table is missing, nothing is written and no error is raised; rows already in
            // the table are not checked, so each call adds five more rows.
            if (table != null)
            {
                // Arguments follow the parameter order of AddLoanDataToEntity: for this row the
                // term is 15, the principal 23750, the initial repayment date January 1 of the
                // current year, the initial principal repayment 1000, the variable interest fee
                // 1500, the first-repayment rate 4.00 and the LVR value 10000.
                AddLoanDataToEntity(
                    Strings.DemoDataHelper_AddDemoData_Fixed_Rate_Dream_Home_Loan,
                    Strings.DemoDataHelper_AddDemoData_Fixed_Rate_Dream_Home_Loan__Lock_in_your_dreams_with_our_Fixed_Rate_Dream_Home_Loan__Enjoy_the_security_of_predictable_monthly_payments_throughout_the_life_of_your_mortgage_,
                    "LOAN_TYPE_1",
                    Strings.DemoDataHelper_AddDemoData__1st,
                    Strings.DemoDataHelper_AddDemoData__1234_Oak_Street__Cityville,
                    Strings.DemoDataHelper_AddDemoData_John_Smith_Lending_Services,
                    new DateTime(2030, 1, 1),
                    Strings.DemoDataHelper_AddDemoData_Monthly,
                    15,
                    23750,
                    new DateTime(DateTime.Now.Year, 1, 1),
                    1000,
                    1500,
                    4.00M,
                    10000,
                    table);

                AddLoanDataToEntity(
                    Strings.DemoDataHelper_AddDemoData_Affordable_Start_Mortgage,
                    Strings.DemoDataHelper_AddDemoData_Affordable_Start_Mortgage__Start_your_homeownership_journey_with_our_Affordable_Start_Mortgage__Experience_low_initial_rates_and_flexible_terms_tailored_to_your_budget_,
                    "LOAN_TYPE_2",
                    Strings.DemoDataHelper_AddDemoData__2nd,
                    Strings.DemoDataHelper_AddDemoData__5678_Maple_Avenue__Townsville,
                    Strings.DemoDataHelper_AddDemoData_Jane_Johnson_Financial_Group,
                    new DateTime(2031, 2, 15),
                    Strings.DemoDataHelper_AddDemoData_Bi_weekly,
                    10,
                    41200,
                    new DateTime(DateTime.Now.Year, 1, 1),
                    500,
                    2100,
                    4.75M,
                    105000,
                    table);

                AddLoanDataToEntity(
                    Strings.DemoDataHelper_AddDemoData_Flexi_Finance_Home_Loan,
                    Strings.DemoDataHelper_AddDemoData_Flexi_Finance_Home_Loan__Get_the_financial_flexibility_you_need_with_our_Flexi_Finance_Home_Loan__Pay_extra_when_you_can_and_take_advantage_of_adjustable_repayment_options_,
                    "LOAN_TYPE_3",
                    Strings.DemoDataHelper_AddDemoData__3rd,
                    Strings.DemoDataHelper_AddDemoData__9012_Elm_Drive__Villagetown,
                    Strings.DemoDataHelper_AddDemoData_Michael_Williams_Mortgage_Solutions,
                    new DateTime(2033, 3, 10),
                    Strings.DemoDataHelper_AddDemoData_Quarterly,
                    20,
                    30500,
                    new DateTime(DateTime.Now.Year, 1, 1),
                    4000,
                    2800,
                    3.00M,
                    8000,
                    table);

                AddLoanDataToEntity(
                    Strings.DemoDataHelper_AddDemoData_Prime_Property_Equity_Loan,
                    Strings.DemoDataHelper_AddDemoData_Prime_Property_Equity_Loan__Leverage_the_equity_in_your_prime_property_with_our_Prime_Property_Equity_Loan__Access_funds_for_your_goals_with_competitive_rates_and_favorable_terms_,
                    "LOAN_TYPE_4",
                    Strings.DemoDataHelper_AddDemoData__4th,
                    Strings.DemoDataHelper_AddDemoData__3456_Pine_Lane__Suburbia,
                    Strings.DemoDataHelper_AddDemoData_Emily_Brown_Home_Loans,
                    new DateTime(2035, 4, 20),
                    Strings.DemoDataHelper_AddDemoData_Semi_annually,
                    30,
                    18900,
                    new DateTime(DateTime.Now.Year, 1, 1),
                    8000,
                    1850,
                    3.25M,
                    7000,
                    table);

                // This row passes the same lender string as the first row, so two demo rows share
                // that lender value.
                AddLoanDataToEntity(
                    Strings.DemoDataHelper_AddDemoData_Cozy_Cottage_Mortgage_Scheme,
                    Strings.DemoDataHelper_AddDemoData_Cozy_Cottage_Mortgage_Scheme__Embrace_the_charm_of_a_cozy_cottage_with_our_Cozy_Cottage_Mortgage_Scheme__Experience_the_ease_of_owning_your_own_retreat_with_personalized_mortgage_solutions_,
                    "LOAN_TYPE_5",
                    Strings.DemoDataHelper_AddDemoData__1st,
                    Strings.DemoDataHelper_AddDemoData__7890_Cedar_Road__Countryside,
                    Strings.DemoDataHelper_AddDemoData_David_Davis_Capital_Funding,
                    new DateTime(2035, 5, 5),
                    Strings.DemoDataHelper_AddDemoData_Annually,
                    10,
                    48250,
                    new DateTime(DateTime.Now.Year, 1, 1),
                    16000,
                    3200,
                    6.00M,
                    8000,
                    table);
            }
        }

        /// <summary>
        /// Every parameter except table fills exactly one column; name_id goes to the loan type
        /// column, no_id to the lender column, and contact_id is stored as text in the contact
        /// column, apart from the contact link set below.
        /// </summary>
        private void AddLoanDataToEntity(string name, string description, string name_id, string no_id, string address_id, string contact_id, DateTime date_id, string period_id, int term_id, decimal principal_id, DateTime initial_repayment_id, decimal initial_principal_repayment_id,
            decimal initial_variable_interest_fee_id, decimal first_repayment_interest_rate_id, decimal lvr_id, CustomTable table)
        {
            // The sub-entity manager is bound to this table's entity, so the new row belongs to
            // the demo table.
            CustomSubEntityManager<CustomSubEntity> loanEntityManager = _tableMgr.ActFwk.CustomEntities.GetSubEntityManager<CustomSubEntity>(table.Table);
            // The current user's contact is read for each row, so every demo loan is linked to
            // whoever runs the seeding.
            var contact = _tableMgr.ActFwk.CurrentUser.Contact;
            CustomSubEntity NewLoan = loanEntityManager.CreateCustomEntity();

            // Fields are addressed by column ID (FieldNameType.ID), not by display name, so the
            // Strings column constants must hold the column IDs.
            NewLoan.CustomSubEntityFields[Strings.Column_Name, FieldNameType.ID] = name;
            NewLoan.CustomSubEntityFields[Strings.Column_Description, FieldNameType.ID] = description;
            NewLoan.CustomSubEntityFields[Strings.Column_Loan_Type, FieldNameType.ID] = name_id;
            NewLoan.CustomSubEntityFields[Strings.Column_Lender, FieldNameType.ID] = no_id;
            NewLoan.CustomSubEntityFields[Strings.Column_Address, FieldNameType.ID] = address_id;
            NewLoan.CustomSubEntityFields[Strings.Column_Contact, FieldNameType.ID] = contact_id;
            NewLoan.CustomSubEntityFields[Strings.Column_Start_Date, FieldNameType.ID] = date_id;
            NewLoan.CustomSubEntityFields[Strings.Column_Period, FieldNameType.ID] = period_id;
            NewLoan.CustomSubEntityFields[Strings.Column_Term, FieldNameType.ID] = term_id;
            NewLoan.CustomSubEntityFields[Strings.Column_Principal, FieldNameType.ID] = principal_id;
            NewLoan.CustomSubEntityFields[Strings.Column_Initial_Repayment, FieldNameType.ID] = initial_repayment_id;
            NewLoan.CustomSubEntityFields[Strings.Column_Initial_Principal_Repayment, FieldNameType.ID] = initial_principal_repayment_id;
            NewLoan.CustomSubEntityFields[Strings.Column_Initial_Variable_Interest_Fee, FieldNameType.ID] = initial_variable_interest_fee_id;
            NewLoan.CustomSubEntityFields[Strings.Column_First_Repayment_Interest_Rate, FieldNameType.ID] = first_repayment_interest_rate_id;
            NewLoan.CustomSubEntityFields[Strings.Column_LVR, FieldNameType.ID] = lvr_id;

            // The single contact is wrapped in a contact list because SetContacts takes a list.
            NewLoan.SetContacts(_tableMgr.ActFwk.Contacts.GetContactAsContactList(contact));

            // Update is called last so that the fields and the contact link set above are saved
            // together.
            NewLoan.Update();
        }
    }
}
