/*
 * Turns an enum type into a bindable list of member view models for display controls. Setting
 * EnumType checks that it is an enum or a nullable enum, rebuilds the list through FromType, and
 * raises a Reset change so bound views re-read every item. FromType reads each member's Browsable,
 * Description and Display attributes, drops members marked not browsable, sorts by display order,
 * and for nullable enums appends a trailing null entry. EnumMemberViewModel picks its display text
 * from the short name, then the description, then the member name.
 */
using TORBELOR.WPF.Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace TORBELOR.WPF.Helper
{
    public class EnumDataSource : IEnumerable, INotifyCollectionChanged
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private Type enumType;
        private readonly IList<EnumMemberViewModel> viewModels;

        public Type EnumType
        {
            get
            {
                return enumType;
            }
            set
            {
                // Null is rejected with ArgumentNullException, and a non-enum type with
                // ArgumentException.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if (!value.IsEnum && !(value.IsNullableType() && Nullable.GetUnderlyingType(value) != null && Nullable.GetUnderlyingType(value).IsEnum))
                {
                    throw new ArgumentException("EnumType should be an Enum type.");
                }

                // Assigning the same type again does nothing, so no rebuild or notification
                // occurs.
                if (value != enumType)
                {
                    enumType = value;
                    Refresh();
                }
            }
        }

        private IList<EnumMemberViewModel> ViewModels
        {
            get { return viewModels; }
        }

        public EnumDataSource()
        {
            viewModels = new List<EnumMemberViewModel>();
        }

        public IEnumerator GetEnumerator()
        {
            return ViewModels.GetEnumerator();
        }

        private void Refresh()
        {
            ViewModels.Clear();

            ViewModels.AddRange(FromType(EnumType));

            // Bound views learn of the new items only through this Reset notification, since the
            // list itself raises no change events.
            RaiseCollectionChanged();
        }

        private void RaiseCollectionChanged()
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public static IEnumerable<EnumMemberViewModel> FromType<TEnum>() where TEnum : struct
        {
            return FromType(typeof(TEnum));
        }

        public static IEnumerable<EnumMemberViewModel> FromType(Type enumType)
        {
            if (!enumType.IsEnum && !(enumType.IsNullableType() && Nullable.GetUnderlyingType(enumType) != null && Nullable.GetUnderlyingType(enumType).IsEnum))
                throw new ArgumentException("The supplied generic type must be an Enum type.");

            // For a nullable enum, the underlying enum's members come first and an entry with a
            // null value and the name "null" is appended last, giving a choice for no value.
            if (enumType.IsNullableType() && Nullable.GetUnderlyingType(enumType) != null && Nullable.GetUnderlyingType(enumType).IsEnum)
            {
                return FromTypeCore(Nullable.GetUnderlyingType(enumType)).Concat(
                    new[] { new EnumMemberViewModel(null, "null", "null") });
            }

            return FromTypeCore(enumType);
        }

        private static IEnumerable<EnumMemberViewModel> FromTypeCore(Type enumType)
        {
            // Only literal fields, which are the enum members, are kept; a member marked
            // [Browsable(false)] is left out, while one without the attribute is included.
            var enumFields = enumType.GetFields().Where(f => f.IsLiteral &&
                (f.GetCustomAttribute<BrowsableAttribute>(true) == null ||
                (f.GetCustomAttribute<BrowsableAttribute>(true) != null && f.GetCustomAttribute<BrowsableAttribute>(false).Browsable)
                ));

            // Members are ordered by their Display Order; those without one have a null key, which
            // OrderBy places before numbered members, and ties keep declaration order because
            // OrderBy is stable.
            enumFields = enumFields.OrderBy(f => f.DisplayOrder());

            foreach (var enumField in enumFields)
            {
                var enumValue = enumField.GetValue(enumType);
                var name = enumField.Name;
                var description = enumField.Description();

                var displayShortName = enumField.DisplayShortName();

                // This is an iterator, so view models are created lazily and afresh each time the
                // sequence is enumerated.
                yield return new EnumMemberViewModel(enumValue, name, description, displayShortName);
            }
        }
    }

    public class EnumMemberViewModel
    {
        private readonly object value;
        private readonly string name;
        private readonly string description;

        private readonly string displayShortName;

        public object Value
        {
            get { return value; }
        }

        public string Name
        {
            get { return name; }
        }

        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// Falls back from short name to description to member name, e.g. a member with only
        /// [Description("Open")] shows "Open".
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (DisplayShortName != null)
                {
                    return DisplayShortName;
                }
                if (Description != null)
                {
                    return Description;
                }
                return Name;
            }
        }

        public string DisplayShortName
        {
            get { return displayShortName; }
        }

        public EnumMemberViewModel(object value, string name, string description)
        {
            this.value = value;

            // The name must be non-null and non-empty, while the value may be null, which the
            // nullable-enum entry relies on.
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("name should be a non-empty string.");
            }
            this.name = name;

            this.description = description;
        }

        public EnumMemberViewModel(object value, string name, string description, string displayShortName)
            : this(value, name, description)
        {
            this.displayShortName = displayShortName;
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
