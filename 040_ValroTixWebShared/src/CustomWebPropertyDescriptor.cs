/*
 * Describes a field as a read-only PropertyDescriptor, as the Act descriptor does, but chooses its
 * name by whether @field is set rather than by fieldType. Each static helper wraps one cast and
 * one call on Act framework types. Some fetch a CustomSubEntity's related contacts, companies,
 * groups or opportunities with sort criteria, and others index into the list returned. Others get
 * the framework through the FwkHelper instance, find an activity by id through WebHelper, and read
 * an activity's type and occurrence time. The static constructor registers the resource handler
 * before the type is first used.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using App.Bootstrap2;
using Embedded;
using ValroTix.Core;

namespace ValroTix.Web.Shared
{

    public partial class CustomWebPropertyDescriptor : PropertyDescriptor
    {
        public override string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only null is tested here. A non-null @field that isn't a DBFieldDescriptor makes
                // the helpers throw InvalidCastException. A table "T" and a column "C" give "T",
                // then label 0, then "C".
                if (@field != null)
                    return (string)BuildWebName(GetWebTableName(@field), GetWebLabel(0), GetWebColumnName(@field));
                else
                    return (string)GetWebLabel(6);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanResetValue(object o)
        {
            return (AlwaysFalseWeb());
        }

        public override Type ComponentType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (componentType);
            }
        }

        public override bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Always true; SetValue and ResetValue below ignore their arguments.
                return (AlwaysTrueWeb());
            }
        }

        public override Type PropertyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (propertyType);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ResetValue(object o)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetValue(object o, object value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldSerializeValue(object o)
        {
            return (AlwaysFalseWeb());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static CustomWebPropertyDescriptor()
        {
            // Runs InitializeWebStatics once, before any member of the type is first used.
            InitializeWebStatics();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWebTableName(object descriptor)
        {
            return ((DBFieldDescriptor)descriptor).TableName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWebLabel(int index)
        {
            // Passes the index straight to LabelStore.gk, as the Act descriptor's GetLabel does.
            return LabelStore.gk(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWebColumnName(object descriptor)
        {
            return ((DBFieldDescriptor)descriptor).ColumnName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object BuildWebName(object first, object second, object third)
        {
            // A non-string argument throws InvalidCastException. A null piece adds nothing, so
            // ("T", null, "C") gives "TC".
            return (string)first + (string)second + (string)third;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrueWeb()
        {
            return (true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalseWeb()
        {
            return (false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeWebRuntime()
        {
            // The static constructor calls InitializeWebStatics, not this method.
            Bootstrapper.Prime();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetWebEntityId(object entity)
        {
            // Reading ID on a null entity throws NullReferenceException.
            return ((Entity)entity).ID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetWebTypeOf(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSameWebType(Type left, Type right)
        {
            // Type equality matches only the identical runtime type, not a base, derived or
            // nullable form.
            return left == right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetContacts2(object subEntity, object sortCriteria)
        {
            // Either cast throws InvalidCastException if its argument has the wrong type. A null
            // sortCriteria passes through as a null array.
            return ((CustomSubEntity)subEntity).GetContacts((SortCriteria[])sortCriteria);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetContactAt(object list, int index)
        {
            // The index goes to ContactList's own indexer, which decides what happens outside its
            // range.
            return ((ContactList)list)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDescriptorValue(object descriptor, object component)
        {
            return ((PropertyDescriptor)descriptor).GetValue(component);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCompanies2(object subEntity, object sortCriteria)
        {
            // Company counterpart of GetContacts2, with the same casts; GetCompanyAt indexes its
            // result as a CompanyList.
            return ((CustomSubEntity)subEntity).GetCompanies((SortCriteria[])sortCriteria);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCompanyAt(object list, int index)
        {
            return ((CompanyList)list)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroups2(object subEntity, object sortCriteria)
        {
            // Group counterpart; GetGroupAt casts its list to GroupList.
            return ((CustomSubEntity)subEntity).GetGroups((SortCriteria[])sortCriteria);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroupAt(object list, int index)
        {
            return ((GroupList)list)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOpportunities2(object subEntity, object sortCriteria)
        {
            // Opportunity counterpart; GetOpportunityAt casts its list to OpportunityList.
            return ((CustomSubEntity)subEntity).GetOpportunities((SortCriteria[])sortCriteria);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOpportunityAt(object list, int index)
        {
            return ((OpportunityList)list)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFwkHelperInstance()
        {
            // Returns the FwkHelper.GetInstance property as object, and GetActFramework casts it
            // back.
            return FwkHelper.GetInstance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetActFramework(object helper)
        {
            // Anything other than a FwkHelper throws InvalidCastException, so pass the result of
            // GetFwkHelperInstance.
            return ((FwkHelper)helper).GetActFwk();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveWebValue(object source, object id)
        {
            // Hands source and id to WebHelper.FindActivityById unchanged, with no cast or check
            // here.
            return WebHelper.FindActivityById(source, id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetActivityType(object activity)
        {
            // GetActivityType and GetActivityOccurTime cast their argument to ActivityBase, so any
            // activity passed to them must derive from it.
            return ((ActivityBase)activity).Type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetActivityOccurTime(object activity)
        {
            return ((ActivityBase)activity).OccurTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeWebStatics()
        {
            // The static constructor calls this, so EnsureHandlerRegistered runs before the type
            // is first used.
            ResourceLoader.EnsureHandlerRegistered();
        }
    }
}
