/*
 * Exposes one field of a custom sub-entity as a read-only component-model property, so the field
 * can be bound or displayed like an ordinary property. GetValue hands the component to
 * _getDisplayData, which first calls _getDisplayDataForCustomEntity to read the raw field value
 * from the entity or one of its related records. It then turns link-typed values into display
 * text. Any exception along this path is swallowed, so the caller gets false for bool properties
 * and null for everything else. Setting and resetting values have no effect.
 */
using System;
using System.ComponentModel;
using System.Data;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Framework.Customizings;
using Act.Framework.BitMask;
using Act.Framework.Portal;
using Act.Framework.SearchCriterias;
using Act.Framework.CustomEntities;
using Act.Shared.Collections;
using Act.Shared;
using ValroTix.Core.ContractManagement;
using ValroTix.Shared;
using ValroTix.Logger;
using ValroTix.Core;
using Act.Framework.Utilities;
using ValroTix.Lang.Helper;
using System.Diagnostics;
using System.Text.RegularExpressions;
using ValroTix.Core.Misc;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Act.Framework.MasterData;

namespace ValroTix.Core
{
    public partial class CustomPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>返回重置对象时是否更改其值。 </summary>
        /// <returns> 如果 <see cref="M:System.ComponentModel.PropertyDescriptor.ResetValue(System.Object)"></see> 方法将更改其值，则为 true；如果 <see cref="M:System.ComponentModel.PropertyDescriptor.ResetValue(System.Object)"></see> 方法对组件没有任何影响，则为 false。 </returns>
        /// <param name="o">要测试重置功能的组件的名称。</param>
        public override bool CanResetValue(object o)
        {
            // Returning false matches ResetValue, which does nothing.
            return false;
        }

        /// <summary>当在派生类中被重写时，获取此属性绑定到的组件的类型。 </summary>
        /// <returns> 一个 <see cref="T:System.Type"></see>，它表示此属性绑定到的组件的类型。 </returns>
        public override Type ComponentType
        {
            get
            {
                // m_ctype is returned as the bound component type.
                return m_ctype;
            }
        }

        /// <summary>When overridden in a derived class, gets the current value of the property on a component.在派生类中被重写时，获取组件上属性的当前值。</summary>
        /// <returns>
        /// The value of a property for a given component.属性的值为给定组件。
        /// </returns>
        /// <param name="o">The component with the property for which to retrieve the value. 要检索其值的属性的组件。
        ///               </param>
        public override object GetValue(object o)
        {
            object r = null;

            // When m_field is null, nothing is read, and the fallback below decides the result.
            if (m_field != null)
            {
                try
                {
                    // Any failure inside the lookup chain, such as a failed cast or a lookup that
                    // throws, lands in the empty catch and falls through to the default below.
                    r = _getDisplayData(o);
                    return r;
                }
                catch
                {
                }
            }

            // Bool properties get false rather than null, so a missing or failed value reads as
            // unchecked.
            if (m_ftype == typeof(bool))
                return false;

            return null;
        }

        private object _getDisplayData(object o)
        {
            object r = null;
            Activity act = null;
            ContactList contacts = null;
            CompanyList companies = null;
            GroupList groups = null;
            OpportunityList opps = null;

            // The component is cast to CustomSubEntity; any other type throws, and GetValue's
            // catch handles it.
            r = _getDisplayDataForCustomEntity((CustomSubEntity)o);

            // For link-typed fields, the raw value is treated as an ID and replaced by text. An
            // activity becomes its type and occur time joined by a hyphen; an unknown ID gives an
            // empty string.
            if (m_ltype == FieldLinkType.Activity)
            {
                act = ActHelper.GetActivityByID(r);
                if (act != null)
                    r = act.Type + "-" + act.OccurTime;
                else
                    r = "";
            }
            else if (m_ltype == FieldLinkType.GroupLink)
            {
                // For group, company, contact and opportunity links, only the first returned
                // record's ToString is shown. A null or empty result gives an empty string. Values
                // with no matching link type pass through unchanged.
                groups = ActHelper.GetGroupsByIDObject(r);
                if (groups != null && groups.Count > 0)
                    r = groups[0].ToString();
                else
                    r = "";
            }
            else if (m_ltype == FieldLinkType.CompanyLink)
            {
                companies = ActHelper.GetCompaniesByIDObject(r);
                if (companies != null && companies.Count > 0)
                    r = companies[0].ToString();
                else
                    r = "";
            }
            else if (m_ltype == FieldLinkType.ContactLink)
            {
                contacts = ActHelper.GetContactsByIDObject(r);
                if (contacts != null && contacts.Count > 0)
                    r = contacts[0].ToString();
                else
                    r = "";
            }
            else if (m_ltype == FieldLinkType.OpportunityLink)
            {
                opps = ActHelper.GetOpportunitiesByIDObject(r);
                if (opps != null && opps.Count > 0)
                    r = opps[0].ToString();
                else
                    r = "";
            }

            return r;
        }

        private object _getDisplayDataForCustomEntity(CustomSubEntity custEntity)
        {
            object r = null;
            SortCriteria[] sort = null;
            Contact contact = null;
            Group grp = null;
            Company company = null;
            Opportunity opp = null;

            // m_rtype chooses which record m_field is read from. The related lists are requested
            // with a null sort, and only element [0] is used; if that index fails, the exception
            // goes up to GetValue.
            if (m_rtype == CRecordType.Contact)
            {
                contact = custEntity.GetContacts(sort)[0];
                r = m_field.GetValue(contact);
            }
            else if (m_rtype == CRecordType.Company)
            {
                company = custEntity.GetCompanies(sort)[0];
                r = m_field.GetValue(company);
            }
            else if (m_rtype == CRecordType.Group)
            {
                grp = custEntity.GetGroups(sort)[0];
                r = m_field.GetValue(grp);
            }
            else if (m_rtype == CRecordType.Opporunity)
            {
                opp = custEntity.GetOpportunities(sort)[0];
                r = m_field.GetValue(opp);
            }
            else
            {
                // Every other record type reads the field directly from the custom entity itself.
                r = m_field.GetValue(custEntity);
            }

            return r;
        }

        /// <summary>当在派生类中被重写时，将组件的此属性的值重置为默认值。</summary>
        /// <param name="o">要将属性值重置为默认值的组件。 </param>
        public override void ResetValue(object o)
        {
        }

        /// <summary>当在派生类中被重写时，为此属性绑定到的组件设置值。</summary>
        /// <param name="o">设置其值的组件的名称。 </param>
        /// <param name="x">要设置的新值。 </param>
        public override void SetValue(object o, object x)
        {
        }

        /// <summary>指示是否应当持久保存该属性值。 </summary>
        /// <returns> 如果应当持久保存该属性值，为true；否则为false。 </returns>
        /// <param name="o">要测试其持久性的组件的名称。</param>
        public override bool ShouldSerializeValue(object o)
        {
            // Returning false tells designers and serializers never to persist this value, which
            // fits a property whose SetValue ignores input.
            return false;
        }

        /// <summary>当在派生类中被重写时，获取一个值，该值指示此属性是否为只读。 </summary>
        /// <returns> 如果属性为只读，则为 true；否则为 false。 </returns>
        public override bool IsReadOnly
        {
            get
            {
                // The property is always read-only, which matches the empty SetValue and
                // ResetValue.
                return true;
            }
        }

        /// <summary>当在派生类中被重写时，获取此属性的类型。 </summary>
        /// <returns> 表示属性类型的 <see cref="T:System.Type"></see>。 </returns>
        public override Type PropertyType
        {
            get
            {
                // m_ftype is reported as the property type, and GetValue also uses it to choose
                // the false default for bool fields.
                return m_ftype;
            }
        }
    }
}
