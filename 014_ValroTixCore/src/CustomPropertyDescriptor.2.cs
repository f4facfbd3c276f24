/*
 * Exposes a read-only property descriptor whose value comes from a field on a record tied to a
 * custom sub-entity. GetValue passes the component to GetLinkFieldValue, which runs in two stages.
 * First it picks the record to read (a contact, company, group or opportunity, or the sub-entity
 * itself) by subtableType and reads fieldDesc from it. Then, depending on linkType, it may treat
 * that raw value as an ID and replace it with the linked record's display text. Any exception on
 * that path is swallowed, and GetValue falls back to false for Boolean properties or null
 * otherwise.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Act.Shared.Collections;
using Act.Shared.Utility;
using ValroTix.Logger;
using ValroTix.Shared;

// ReSharper disable InconsistentNaming
namespace ValroTix.Core
{
    /// <summary>
    /// 封装扩展域及子表（关联表）字段访问
    /// </summary>
    public partial class CustomPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Returns false, which matches ResetValue doing nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override System.Type ComponentType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _componentType; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object GetValue(object component)
        {
            // ss stays null unless the lookup runs and returns something.
            object ss = null;
            try
            {
                // With no fieldDesc, no lookup is attempted and control drops to the type-based
                // default below.
                if (fieldDesc != null)
                {
                    // AlwaysTrue returns true, so the lookup runs whenever fieldDesc is set.
                    if (AlwaysTrue())
                        ss = GetLinkFieldValue(component);

                    // A set fieldDesc returns here even when the lookup yields null; only an
                    // exception reaches the fallback below.
                    return ss;
                }
            }
            catch
            {
                // 退回去后续处理 
            }
            
            // Returning false rather than null gives callers bound to a bool a value of the
            // declared type.
            if (propertyType == typeof(Boolean))
            {
                // Checkbox类型的扩展字段和关联表字段原本是不存在的
                return false;
            }

            return null;
        }

        /// <summary>
        /// Requires component to be a CustomSubEntity and fieldDesc to be non-null; a failed cast
        /// or any other exception propagates to GetValue's catch. The result is either the raw
        /// field value or, for linked types, display text built from it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object GetLinkFieldValue(object component)
        {
            object val = null;

            Act.Framework.Activities.Activity actObject = null;
            Act.Framework.Contacts.ContactList csList = null;
            Act.Framework.Companies.CompanyList comList = null;
            Act.Framework.Groups.GroupList groupList = null;
            Act.Framework.Opportunities.OpportunityList oppoList = null;
            Act.Framework.Contacts.Contact cs = null;
            Act.Framework.Companies.Company com = null;
            Act.Framework.Groups.Group group = null;
            Act.Framework.Opportunities.Opportunity oppo = null;
            Act.Framework.CustomEntities.CustomSubEntity csSubObject = null;

            // The body runs once, because it ends in break and AlwaysFalse returns false; exactly
            // one branch reads the raw value.
            do
            {
                if (subtableType == CRecordType.Contact)
                {
                    // 联系人相关
                    var c = (Act.Framework.CustomEntities.CustomSubEntity)component;
                    // Only the first associated contact (index 0) is read, and any others are
                    // ignored.
                    cs = (Act.Framework.Contacts.Contact)c.GetContacts((SortCriteria[])null)[0];
                    val = fieldDesc.GetValue(cs);
                }
                else if (subtableType == CRecordType.Company)
                {
                    // 公司相关
                    var c = (Act.Framework.CustomEntities.CustomSubEntity)component;
                    // As with contacts, only the first associated company is read.
                    com = (Act.Framework.Companies.Company)c.GetCompanies((SortCriteria[])null)[0];
                    val = fieldDesc.GetValue(com);
                }
                else if (subtableType == CRecordType.Group)
                {
                    // 客户群相关
                    var c = (Act.Framework.CustomEntities.CustomSubEntity)component;
                    // Only the first associated group is read.
                    group = (Act.Framework.Groups.Group)c.GetGroups((SortCriteria[])null)[0];
                    val = fieldDesc.GetValue(group);
                }
                else if (subtableType == CRecordType.Opporunity)
                {
                    // 业务相关
                    var c = (Act.Framework.CustomEntities.CustomSubEntity)component;
                    // Only the first associated opportunity is read.
                    oppo = (Act.Framework.Opportunities.Opportunity)c.GetOpportunities((SortCriteria[])null)[0];
                    val = fieldDesc.GetValue(oppo);
                }
                else
                { 
                    // 活动日志信息 
                    csSubObject = (Act.Framework.CustomEntities.CustomSubEntity)component;
                    // Any other subtableType reads the field directly from the sub-entity.
                    val = fieldDesc.GetValue(csSubObject);
                }
                
                break;
            } while (AlwaysFalse());

            // Every path ends in break, so this runs once as a chain of exclusive linkType checks
            // where the first match wins.
            while (AlwaysTrue())
            {
                if (linkType == FieldLinkType.ContactLink)
                {
                    // 获取联系人信息
                    csList = (Act.Framework.Contacts.ContactList)ValroTix.Shared.ActHelper.GetContactsByIDObject(val);
                    // Clearing val before the lookup means an ID that matches no contact yields ""
                    // rather than the raw ID.
                    val = "";
                    if (csList != null && csList.Count > 0)
                    {
                        // The display text is the first matched contact's ToString().
                        val = csList[0].ToString();
                    }
                    break;
                }

                if (linkType == FieldLinkType.CompanyLink)
                {
                    // 获取公司信息
                    comList = (Act.Framework.Companies.CompanyList)ValroTix.Shared.ActHelper.GetCompaniesByIDObject(val);
                    // Same rule: an unresolved company ID yields "".
                    val = "";
                    if (comList != null && comList.Count > 0)
                    {
                        val = comList[0].ToString();
                    }
                    break;
                }

                if (linkType == FieldLinkType.GroupLink)
                {
                    // 获取群组信息
                    groupList = (Act.Framework.Groups.GroupList)ValroTix.Shared.ActHelper.GetGroupsByIDObject(val);
                    // An unresolved group ID yields "".
                    val = "";
                    if (groupList != null && groupList.Count > 0)
                    {
                        val = groupList[0].ToString();
                    }
                    break;
                }

                if (linkType == FieldLinkType.OpportunityLink)
                {
                    // 获取业务信息
                    oppoList = (Act.Framework.Opportunities.OpportunityList)ValroTix.Shared.ActHelper.GetOpportunitiesByIDObject(val);
                    // An unresolved opportunity ID yields "".
                    val = "";
                    if (oppoList != null && oppoList.Count > 0)
                    {
                        val = oppoList[0].ToString();
                    }
                    break;
                }

                if (linkType == FieldLinkType.Activity)
                {
                    // 活动日志，获取详细信息
                    actObject = (Act.Framework.Activities.Activity)ValroTix.Shared.ActHelper.GetActivityByID(val);

                    // A missing activity yields "", consistent with the other link types.
                    if (actObject == null) val = "";
                    else
                    {
                        // Joins the activity Type, the string returned by g.ax.axs(12620) and
                        // OccurTime into one text value.
                        val = string.Concat(actObject.Type, g.ax.axs(12620), actObject.OccurTime);
                    }
                }

                // Any other linkType leaves val as the raw field value from the first stage.
                break;
            }
            return val;
        }

        /// <summary>
        /// Always true, so SetValue and ResetValue are left empty.
        /// </summary>
        public override bool IsReadOnly
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
        }

        public override System.Type PropertyType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return propertyType; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ResetValue(object component)
        {
            // Stub
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetValue(object component, object value)
        {
            // Stub
        }

        /// <summary>
        /// Reports that the value never needs to be persisted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        /// <summary>
        /// Runs once, before the type is first used.
        /// </summary>
        static CustomPropertyDescriptor()
        {
            ToConfirmThatNotExecutedInSlaveMode();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ToConfirmThatNotExecutedInSlaveMode()
        {
            // Only forwards to BuildConfig.SetThisIsInSlaveBuildMode.
            BuildConfig.SetThisIsInSlaveBuildMode();
        }

        /// <summary>
        /// Returns true; it guards the lookup in GetValue and keeps the link loop running for its
        /// single pass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Boolean AlwaysTrue()
        {
            return true;
        }
        
        /// <summary>
        /// Returns false, so the do/while in GetLinkFieldValue runs only once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Boolean AlwaysFalse()
        {
            return false;
        }
    }
}
