/*
 * Holds one breadcrumb node's data as dependency properties: a header, a drop-down header and
 * text-mode path derived from it, an image, and a child collection that can mirror an ItemsSource.
 * A header change copies its text into DropDownHeader and TextModePath unless those were assigned
 * separately, and private flags record which values came from that copying. Change handling for
 * the three text properties is skipped between BeginInit and EndInit, and EndInit replays the
 * header logic once. While ItemsSource is set, Items is a rebuilt copy of it and direct edits to
 * Items throw.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using TORBELOR.Windows.Controls.Breadcrumb;

namespace TORBELOR.Windows.Controls
{
	[TORBELORToolboxCategoryAttribute("Navigation")]
	[System.Windows.Markup.ContentProperty("Items")]
	public class RadBreadcrumbItem : DependencyObject , ISupportInitialize
	{
		/// <summary>
		/// True when TextModePath was last written by header copying, so the next header change may
		/// overwrite it; any outside assignment resets it.
		/// </summary>
		private bool isTextSetLocal;
		private bool isDropDownSetLocal;
		/// <summary>
		/// Set while OnHeaderChanged assigns the derived properties, so their handlers can tell
		/// copying apart from outside assignments.
		/// </summary>
		private bool isOnHeaderChange;
		/// <summary>
		/// Set while Items is rebuilt from ItemsSource so OnItemsCollectionChanged lets those edits
		/// through.
		/// </summary>
		private bool isInnerChange;
		private bool isInitializing;

		public static readonly DependencyProperty HeaderProperty =
			DependencyProperty.Register(
				"Header",
				typeof(object),
				typeof(RadBreadcrumbItem),
				new PropertyMetadata(
					null,
				    OnHeaderPropertyChanged));

		public static readonly DependencyProperty DropDownHeaderProperty =
			DependencyProperty.Register(
				"DropDownHeader",
				typeof(object),
				typeof(RadBreadcrumbItem),
				new PropertyMetadata(
					null,
					OnDropDownHeaderPropertyChanged));

		public static readonly DependencyProperty TextModePathProperty =
			DependencyProperty.Register(
				"TextModePath",
				typeof(string),
				typeof(RadBreadcrumbItem),
				new PropertyMetadata(
					string.Empty,
					OnTextModePropertyChanged));

		public static readonly DependencyProperty ItemsSourceProperty =
			DependencyProperty.Register(
				"ItemsSource",
				typeof(IEnumerable),
				typeof(RadBreadcrumbItem),
				new PropertyMetadata(
					null,
					OnItemsSourcePropertyChanged));


		public static readonly DependencyProperty ImageProperty =
			DependencyProperty.Register(
				"Image",
				typeof(ImageSource),
				typeof(RadBreadcrumbItem),
				new PropertyMetadata(
					null));

		private static readonly DependencyPropertyKey ItemsPropertyKey =
			DependencyPropertyExtensions.RegisterReadOnly(
				"Items",
				typeof(BreadcrumbItemCollection),
				typeof(RadBreadcrumbItem),
				null);

		public static readonly DependencyProperty ItemsProperty = ItemsPropertyKey.DependencyProperty;

		public ImageSource Image
		{
			get
			{
				return (ImageSource)GetValue(ImageProperty);
			}
			set
			{
				(this).SetValue(ImageProperty, value);
			}
		}

		public IEnumerable ItemsSource
		{
			get
			{
				return (IEnumerable)GetValue(ItemsSourceProperty);
			}
			set
			{
				(this).SetValue(ItemsSourceProperty, value);
			}
		}

		public BreadcrumbItemCollection Items
		{
			get
			{
				return (BreadcrumbItemCollection)GetValue(ItemsProperty);
			}
			set
			{
				(this).SetValue(RadBreadcrumbItem.ItemsPropertyKey, value);
			}
		}

		public string TextModePath
		{
			get
			{
				return (string)GetValue(TextModePathProperty);
			}
			set
			{
				(this).SetValue(TextModePathProperty, value);
			}
		}

		public object DropDownHeader
		{
			get
			{
				return GetValue(DropDownHeaderProperty);
			}
			set
			{
				SetValue(DropDownHeaderProperty, value);
			}
		}

		public object Header
		{
			get
			{
				return GetValue(HeaderProperty);
			}
			set
			{
				SetValue(HeaderProperty, value);
			}
		}

		/// <summary>
		/// Each instance gets its own collection, watched so edits can be rejected while
		/// ItemsSource is in use.
		/// </summary>
		public RadBreadcrumbItem()
		{
			(this).Items = new BreadcrumbItemCollection();
			(this).Items.CollectionChanged += OnItemsCollectionChanged;
		}

		public override string ToString()
		{
			// A null Header gives an empty string.
			return Convert.ToString(Header, CultureInfo.InvariantCulture);
		}

		public void BeginInit()
		{
			isInitializing = true;
		}

		public void EndInit()
		{
			// The flag is cleared before Refresh so the derived values it sets go through their
			// normal change handlers.
			isInitializing = false;

			Refresh();
		}

		protected virtual void OnHeaderChanged(object oldValue, object newValue)
		{
			// A null header leaves both derived properties as they are.
			if (newValue == null)
			{
				return;
			}

			// Example: Header "Docs" copies "Docs" into DropDownHeader; if DropDownHeader is then
			// set to "Folder", the flag clears and a later Header "Home" leaves "Folder" alone.
			if (ReadLocalValue(DropDownHeaderProperty) == DependencyProperty.UnsetValue || isDropDownSetLocal)
			{
				isOnHeaderChange = true;
				DropDownHeader = newValue.ToString();
				isOnHeaderChange = false;
			}

			// Same rule for TextModePath; its empty-string default is not a local value, so it is
			// overwritten until something else assigns it.
			if (ReadLocalValue(TextModePathProperty) != DependencyProperty.UnsetValue && !isTextSetLocal)
			{
				return;
			}

			isOnHeaderChange = true;
			TextModePath = newValue.ToString();
			isOnHeaderChange = false;
		}

		protected virtual void OnTextModeChanged(object oldValue, object newValue)
		{
			if (isOnHeaderChange)
			{
				isTextSetLocal = true;
			}
			else
			{
				isTextSetLocal = false;
			}
		}

		protected virtual void OnDropDownHeaderChanged(object oldValue, object newValue)
		{
			if (isOnHeaderChange)
			{
				isDropDownSetLocal = true;
			}
			else
			{
				isDropDownSetLocal = false;
			}
		}

		private static void OnDropDownHeaderPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			RadBreadcrumbItem item = d as RadBreadcrumbItem;
			object newValue = e.NewValue;
			object oldValue = e.OldValue;
			// During initialization the ownership flag is left alone; EndInit's Refresh settles
			// the derived values.
			if (item == null || item.isInitializing)
			{
				return;
			}

			item.OnDropDownHeaderChanged(oldValue, newValue);
		}

		private static void OnHeaderPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			RadBreadcrumbItem item = d as RadBreadcrumbItem;
			object newValue = e.NewValue;
			object oldValue = e.OldValue;
			if (item == null || item.isInitializing)
			{
				return;
			}

			item.OnHeaderChanged(oldValue, newValue);
		}

		private static void OnItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			RadBreadcrumbItem item = d as RadBreadcrumbItem;
			object newValue = e.NewValue;
			object oldValue = e.OldValue;
			if (item == null)
			{
				return;
			}

			// Switching from no source requires an empty Items, since Items is cleared and
			// refilled below; switching between sources skips this check and drops the old
			// subscription.
			if (oldValue != null)
			{
				INotifyCollectionChanged oldNotifyCollection = e.OldValue as INotifyCollectionChanged;
				if (oldNotifyCollection != null)
				{
					oldNotifyCollection.CollectionChanged -= item.OnItemsSourceCollectionChanged;
				}
			}
			else if (item.Items.Count > 0)
			{
				throw new ArgumentException("Items collection must be empty before using ItemsSource");
			}

			// Setting ItemsSource to null leaves Items empty.
			item.isInnerChange = true;
			item.Items.Clear();

			if (newValue != null)
			{
				foreach (object o in e.NewValue as IEnumerable)
				{
					item.Items.Add(o);
				}

				INotifyCollectionChanged newNotifyCollection = e.NewValue as INotifyCollectionChanged;
				if (newNotifyCollection != null)
				{
					// Any later change in the source triggers a full rebuild in
					// OnItemsSourceCollectionChanged.
					newNotifyCollection.CollectionChanged += item.OnItemsSourceCollectionChanged;
				}
			}

			item.isInnerChange = false;
		}

		private static void OnTextModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			RadBreadcrumbItem item = d as RadBreadcrumbItem;
			object newValue = e.NewValue;
			object oldValue = e.OldValue;
			if (item == null || item.isInitializing)
			{
				return;
			}

			item.OnTextModeChanged(oldValue, newValue);
		}

		/// <summary>
		/// Rebuilds Items from scratch instead of applying the single change described by e.
		/// </summary>
		private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			isInnerChange = true;
			Items.Clear();
			if (ItemsSource != null)
			{
				foreach (object o in ItemsSource)
				{
					Items.Add(o);
				}
			}

			isInnerChange = false;
		}

		private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (ItemsSource != null && !isInnerChange)
			{
				throw new ArgumentException("You can't change the Items collection when using ItemsSource.");
			}
		}

		private void Refresh()
		{
			// Passing Header as both old and new value reapplies the copying rules to the current
			// header.
			OnHeaderChanged(Header, Header);
		}
	}
}
