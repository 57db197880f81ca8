/*
 * Represents a device variable whose value is picked from a list of enumeration items, built from
 * an enumeration definition in the device configuration. RefreshEnumItems turns each definition
 * entry into an EnumItem, converting its value text to the referenced data type and resolving its
 * label through the resource provider. AttachEnumeration rebuilds that list, including on a
 * culture change. Values from the device (ForceSetDeviceValue through SetValue), from the user
 * (SetUserValue, SetManualValue) and from the selection calls are matched against the items by
 * value text, name or label. A match sets CurrentEnumDataValue alongside the stored value, and
 * IsHot makes SetDeviceValue drop device updates.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace SOLRELIO.Data
{
	public class EnumDataItem : DataItem
	{
		/// <summary>
		/// Kept after attaching so OnCultureChanged can rebuild the items from the same definition.
		/// </summary>
		protected SOLRELIO.Common.EnumerationDefinition _EnumerationDefinition = null;
		/// <summary>
		/// Public field that also backs CurrentEnumDataValue. It is usually one of the Enumeration
		/// items, but SetDataItemValue and the EnumItem paths of the setters can store items that
		/// are not in the list.
		/// </summary>
		public SOLRELIO.Client.EnumItem _CurrentEnumDataValue;

		public EnumDataItem(SOLRELIO.Common.VariableDefinition dataItemDefinition, SOLRELIO.Network.IDevice device, SOLRELIO.Localization.IResourceProvider stringProvider)
			: base(dataItemDefinition, device, stringProvider)
		{
			// Enumeration must exist before attaching because AttachEnumeration clears and fills
			// it; with no Enum name the list stays empty.
			this.Enumeration = new SOLRELIO.Client.Enumeration();
			if (!string.IsNullOrEmpty(base.Definition.Enum))
			{
				this.AttachEnumeration(this._Device.FDADeviceConfiguration.GetEnumeration(base.Definition.Enum));
			}
		}

		/// <summary>
		/// Each item is unsubscribed before it is disposed, so dataValue_PropertyChanged no longer
		/// runs for it. The selected item is disposed separately because it need not be in the
		/// list.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.Enumeration != null)
				{
					foreach (SOLRELIO.Client.EnumItem temp in this.Enumeration)
					{
						if (temp == null) continue;
						temp.PropertyChanged -= new PropertyChangedEventHandler(this.dataValue_PropertyChanged);
						temp.Dispose();
					}
					this.Enumeration.Dispose();
					this.Enumeration = null;
				}

				if (this._CurrentEnumDataValue != null)
				{
					this._CurrentEnumDataValue.Dispose();
					this._CurrentEnumDataValue = null;
				}
				this._EnumerationDefinition = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Clearing first is required because RefreshEnumItems only appends. The selection is
		/// dropped along with the old items, and one Enumeration change is raised after the new
		/// list is complete. A null definition leaves the list empty.
		/// </summary>
		public virtual void AttachEnumeration(SOLRELIO.Common.EnumerationDefinition enumerationDefinition)
		{
			this.RemoveAllEnumItems();
			this._EnumerationDefinition = enumerationDefinition;
			this.RefreshEnumItems();
			OnPropertyChanged("Enumeration");
		}

		/// <summary>
		/// Re-attaching resolves every label again through the resource provider under the new
		/// culture. The current selection object is dropped, while Value is not touched here.
		/// </summary>
		public override void OnCultureChanged(string culture)
		{
			this.AttachEnumeration(this._EnumerationDefinition);
		}
		public SOLRELIO.Client.Enumeration Enumeration { get; set; }

		/// <summary>
		/// Returns the Text of the first item whose value text equals the current value text: value
		/// 2 and an item with value "2" labelled "High" give "High". With no match, or when
		/// iterating throws (for example on a null Enumeration), the raw value text is returned; a
		/// null Value gives an empty string.
		/// </summary>
		public override string GetFormatedText()
		{
			if (this.Value == null)
				return string.Empty;

			try
			{
				foreach (SOLRELIO.Client.EnumItem entry in this.Enumeration)
				{
					if (entry.Value.ToString() == this.Value.ToString())
					{
						return entry.Text;
					}
				}
			}
			catch (Exception e)
			{
				// Debug.Assert(false) stops only in debug builds; release builds just log and fall
				// through to the raw value.
				System.Diagnostics.Debug.Assert(false, e.Message);
				Log.Error("Error while formatting", e);
			}

			return this.Value.ToString();
		}

		/// <summary>
		/// Handles device values passed in by ForceSetDeviceValue. It writes _UserValue directly
		/// instead of going through base.SetUserValue, with OldValue taking the previous
		/// _UserValue. Value and Text notifications are raised after every call, including failed
		/// matches and caught exceptions.
		/// </summary>
		public override void SetValue(object value)
		{
			SOLRELIO.Util.Guard.ArgumentNotNull(value, "value");
			bool result = false;

			try
			{
				// An EnumItem argument becomes the selection without a check that it belongs to
				// Enumeration.
				if (value is SOLRELIO.Client.EnumItem)
				{
					this.CurrentEnumDataValue = value as SOLRELIO.Client.EnumItem;
					this.OldValue = this._UserValue;
					this._UserValue = this.CurrentEnumDataValue.Value;
				}
				else
				{
					foreach (SOLRELIO.Client.EnumItem temp in this.Enumeration)
					{
						if (temp.Value.ToString() == value.ToString())
						{
							this.CurrentEnumDataValue = temp;
							this.OldValue = this._UserValue;
							this._UserValue = this.CurrentEnumDataValue.Value;
							result = true;
							break;
						}
					}

					// Items built for a Bool type hold true or false, whose text is "True" or
					// "False", so a raw device 1 does not text-match. "1" maps to "True", and any
					// other value, such as "0" or "2", maps to "False".
					if (!result && this.Definition.DataType == "Bool")
					{
						try
						{
							string boolValue = "False";
							if (value.ToString() == "1")
							{
								boolValue = "True";
							}

							foreach (SOLRELIO.Client.EnumItem temp in this.Enumeration)
							{
								if (temp.Value.ToString() == boolValue.ToString())
								{
									this.CurrentEnumDataValue = temp;
									this.OldValue = this._UserValue;
									this._UserValue = this.CurrentEnumDataValue.Value;
									result = true;
									break;
								}
							}
						}
						catch (Exception e)
						{
							System.Diagnostics.Debug.Assert(false, e.Message);
							Log.Error("SetValue Exception occured",e);
						}
					}

					// With no match, the value and selection are cleared rather than kept, while
					// OldValue still records the previous value.
					if (!result)
					{
						this.OldValue = this._UserValue;
						this._UserValue = null;
						this.CurrentEnumDataValue = null;
					}
				}
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.Assert(false, e.Message);
				Log.Error("Error in SetValue ", e);
			}
			OnPropertyChanged("Value");
			OnPropertyChanged("Text");
		}

		/// <summary>
		/// To set the value manually from the View
		/// SetMethod using SetUserValue was messing up the flag isHot
		/// </summary>
		/// <param name="value"></param>
		public void SetManualValue(object value, bool setHot)
		{
			// Unlike SetValue, this goes through the Value setter and sets IsHot, which makes
			// SetDeviceValue ignore device reads while it stays set. An EnumItem argument always
			// sets IsHot to true, ignoring setHot; a matched value uses setHot; no match sets
			// Value to null and leaves IsHot alone. Nothing is caught here.
			SOLRELIO.Util.Guard.ArgumentNotNull(value, "value");
			bool result = false;

			if (value is SOLRELIO.Client.EnumItem)
			{
				this.CurrentEnumDataValue = value as SOLRELIO.Client.EnumItem;
				this.OldValue = this._UserValue;
				this.Value = this.CurrentEnumDataValue.Value;
				this.IsHot = true;
			}
			else
			{
				foreach (SOLRELIO.Client.EnumItem temp in this.Enumeration)
				{
					if (temp.Value.ToString() == value.ToString())
					{
						this.CurrentEnumDataValue = temp;
						this.OldValue = this._UserValue;
						this.Value = this.CurrentEnumDataValue.Value;
						this.IsHot = setHot;
						result = true;
						break;
					}
				}

				if (!result)
				{
					this.CurrentEnumDataValue = null;
					this.OldValue = this._UserValue;
					this.Value = null;
				}
			}
		}

		public override void SetUserValue(object value)
		{
			SOLRELIO.Util.Guard.ArgumentNotNull(value, "value");
			bool result = false;

			try
			{
				float f = 0f;
				// Strings that do not parse as a float (current culture) are matched against each
				// item's Text or Name, so "Auto" selects the item labelled or named Auto. Numeric
				// strings such as "2", and non-string values, fall through to the value-text match
				// in the last branch.
				if (value is string && !float.TryParse(value as string, out f))
				{
					foreach (SOLRELIO.Client.EnumItem item in this.Enumeration)
					{
						if (item.Text.ToString() == value.ToString() || item.Name.ToString() == value.ToString())
						{
							this.CurrentEnumDataValue = item;
							this.OldValue = this._UserValue;
							// The base receives the item's converted value, not the label text
							// that matched.
							base.SetUserValue(this.CurrentEnumDataValue.Value);
							result = true;
							break;
						}
					}
				}
				else if (value is SOLRELIO.Client.EnumItem)
				{
					this.CurrentEnumDataValue = value as SOLRELIO.Client.EnumItem;
					this.OldValue = this._UserValue;
					base.SetUserValue(this.CurrentEnumDataValue.Value);
				}
				else
				{
					foreach (SOLRELIO.Client.EnumItem item in this.Enumeration)
					{
						if (value != null && item.Value.ToString() == value.ToString())
						{
							this.CurrentEnumDataValue = item;
							this.OldValue = this._UserValue;
							base.SetUserValue(this.CurrentEnumDataValue.Value);
							result = true;
							break;
						}
					}

					// Only this branch clears on failure. An unmatched non-numeric string in the
					// first branch changes nothing, while an unmatched value here clears both the
					// selection and _UserValue.
					if (!result)
					{
						this.CurrentEnumDataValue = null;
						this.OldValue = this._UserValue;
						this._UserValue = null;
					}
				}
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.Assert(false, e.Message);
				Log.Error("error while setting user value ", e);
			}
			OnPropertyChanged("Value");
			OnPropertyChanged("Text");
		}

		/// <summary>
		/// Wraps the value in a new EnumItem named by its text instead of looking it up in
		/// Enumeration, so the selection is not one of the list's items. The value must not be
		/// null, because ToString is called on it.
		/// </summary>
		public void SetDataItemValue(object value)
		{
			this.OldValue = this._UserValue;
			this._UserValue = value;
			this.CurrentEnumDataValue = new SOLRELIO.Client.EnumItem(value.ToString(), value);
			OnPropertyChanged("Value");
		}

		public override void SetDeviceValue(ItemValueResult itemValueResult)
		{
			SOLRELIO.Util.Guard.ArgumentNotNull(itemValueResult, "itemValueResult");
			// While IsHot is set, device reads are dropped, so a selection made through
			// SetManualValue stays in place.
			if (this.IsHot)
			{
				return;
			}
			try
			{
				this.ForceSetDeviceValue(itemValueResult);
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.Assert(false, e.Message);
				Log.Error("Exception in SetDeviceValue",e);
			}
		}

		public void SetCurrentEnumItem()
		{
			if (this.Value == null || this.Enumeration == null)
			{
				return;
			}
			// Selects the first item that matches Value, through SetCurrentDataItem, which also
			// writes Value and raises its change; with no match the selection is left as it was.
			// With a Bool list, a Value of 1 fails the "True" text match, but
			// Convert.ToInt64(true) is 1, so the fallback selects the True item.
			foreach (SOLRELIO.Client.EnumItem entry in this.Enumeration)
			{
				try
				{
					if (entry.Value.ToString() == this.Value.ToString())
					{
						this.SetCurrentDataItem(entry);
						break;
					}
					else
					{
						// Numeric fallback: "1.0" and 1 fail the text match but compare equal as
						// Int64; non-numeric values throw here, get logged, and the loop moves on
						// to the next item.
						if (Convert.ToInt64(entry.Value) == Convert.ToInt64(this.Value))
						{
							this.SetCurrentDataItem(entry);
							break;
						}
					}
				}
				catch (Exception e)
				{
					System.Diagnostics.Debug.Assert(false, e.Message);
					Log.Error("Exception Captured in SetCurrentEnumItem()", e);
				}
			}
		}

		public override void ForceSetDeviceValue(ItemValueResult itemValueResult)
		{
			SOLRELIO.Util.Guard.ArgumentNotNull(itemValueResult, "itemValueResult");
			// Null device values are ignored. SetValue selects the item and sets _UserValue,
			// SetDeviceValueInternal then hands the raw value to the base, and only after that
			// does SetCurrentEnumItem match again from Value.
			if (itemValueResult.Value != null)
			{
				try
				{
					this.SetValue(itemValueResult.Value);
				}
				catch (Exception e)
				{
					System.Diagnostics.Debug.Assert(false, e.Message);
					// If SetValue throws, Value is cleared, but the device value is still passed
					// on and matched below.
					this.Value = null;
					Log.Error("Exception Captured in " + e.Message, e);
				}
				SetDeviceValueInternal(itemValueResult.Value);
				this.SetCurrentEnumItem();
				OnPropertyChanged("Value");
			}
		}

		/// <summary>
		/// When the definition has a StandardUnit property, its value names another data item, and
		/// that item's definition is returned instead. RefreshEnumItems converts item values using
		/// that definition's DataType; otherwise the item's own definition is used.
		/// </summary>
		protected SOLRELIO.Common.VariableDefinition GetAssociatedDataItemDefinition()
		{
			SOLRELIO.Common.VariableDefinition refDef = this.Definition;
			if (refDef.ContainsElement("StandardUnit"))
			{
				SOLRELIO.Common.PropertyDefinition pDef = refDef.GetElement("StandardUnit") as SOLRELIO.Common.PropertyDefinition;
				if (pDef != null)
				{
					refDef = this._Device.FDADeviceConfiguration.GetDataItemTag(pDef.Value);
				}
			}
			return refDef;
		}

		public override ItemValue GetWritableValue()
		{
			// The write request carries this item's Name and its current Value, which is the
			// converted item value, not the label.
			ItemValue wValue = new ItemValue(new ItemIdentifier(this.Name));
			wValue.Value = this.Value;
			return wValue;
		}

		public override Item GetItemToRead()
		{
			Item dataItemToRead = null;
			dataItemToRead = new Item(new ItemIdentifier(this.Name));
			return dataItemToRead;
		}

		/// <summary>
		/// Appends one EnumItem per definition child, skipping children whose IncludeIf expression
		/// does not match the device's feature set. It does not clear the list first, which is why
		/// AttachEnumeration calls RemoveAllEnumItems before it.
		/// </summary>
		public virtual void RefreshEnumItems()
		{
			if (this._EnumerationDefinition != null)
			{
				foreach (SOLRELIO.Common.EnumItemDefinition item in _EnumerationDefinition.Children)
				{
					if (!String.IsNullOrEmpty(item.IncludeIf))
					{ 
						if(!( _Device.IsFeatureSetMatch(item.IncludeIf)))
						continue; 
					}
					
					var culture = new System.Globalization.CultureInfo("en-US");
					SOLRELIO.Common.VariableDefinition referencedDataItemDefn = this.GetAssociatedDataItemDefinition();
					object itemValue = item.Value;

					// Value text is converted by the referenced DataType with en-US parsing. Bool
					// "1" becomes true via Int16, integer types are normalised to text, String is
					// kept, and Float "1.50" becomes 1.5 and then text again. Empty values are
					// kept as given.
					switch (referencedDataItemDefn.DataType)
					{
						case "Bool":
							if (!String.IsNullOrEmpty(item.Value))
							{
								itemValue = Convert.ToBoolean(Convert.ToInt16(item.Value));
							}
							break;
						case "Int":
						case "Int32":
						case "Byte":
						case "UInt16":
						case "UInt32":
							if (!String.IsNullOrEmpty(item.Value))
							{
								// Integer types are normalised through long and back to text, so
								// "01" becomes "1" and text matches in SetValue succeed.
								long val = Convert.ToInt64(Convert.ToString(item.Value, culture), culture);
								itemValue = val.ToString();
							}
							break;
						case "String":
							itemValue = Convert.ToString(item.Value);
							break;
						case "Float":
								if (!String.IsNullOrEmpty(item.Value))
								{
									itemValue = Convert.ToSingle(Convert.ToString(item.Value, culture), culture).ToString();
								}
								break;
						default:
							if (!String.IsNullOrEmpty(item.Value))
							{
								// Unlisted types are stored as an Int32 object, so "2" becomes the
								// number 2, not text.
								itemValue = Convert.ToInt32(item.Value);
							}
							break;
					}

					// The label is the resolved PrefixLabel, then the Delimiter, then the resolved
					// Label: a prefix resolving to "Mode", delimiter ": " and label resolving to
					// "Auto" give "Mode: Auto". A blank PrefixLabel drops both the prefix and the
					// delimiter.
					string label = String.Empty;
					if (!String.IsNullOrWhiteSpace(item.PrefixLabel))
					{
						label += _ResourceProvider.GetString(item.PrefixLabel);
						label += item.Delimiter;
					}
					label += _ResourceProvider.GetString(item.Label);

					SOLRELIO.Client.EnumItem dataValue = new SOLRELIO.Client.EnumItem(item.Name, itemValue, label);
					dataValue.EnumItemDefinition = item;
					this.AddEnumItem(dataValue);

				}
			}
			// Drops a selection that is no longer in the rebuilt list; after AttachEnumeration it
			// is already null.
			if (CurrentEnumDataValue != null)
			{
				if (!this.Enumeration.Contains(CurrentEnumDataValue))
					CurrentEnumDataValue = null;
			}

			if (this.Definition.IsSort)
			{
				// OrderBy collects all items before yielding the first, so each one can be removed
				// and re-appended inside the loop. Re-appending them in sorted order leaves the
				// list sorted by Text, so C, A, B becomes A, B, C.
				var sortedItems = this.Enumeration.OrderBy(variable => variable.Text);
				foreach (var item in sortedItems)
				{
					this.Enumeration.Remove(item);
					this.Enumeration.Add(item);
				}
			}
		}

		public void AddEnumItem(string Item)
		{
			// Appends the item that GetEnumItem finds under this name in the current Enumeration,
			// and subscribes to it as the other overload does.
			SOLRELIO.Client.EnumItem dataValue = this.GetEnumItem(Item);
			SOLRELIO.Util.Guard.ArgumentNotNull(dataValue, "dataValue");
			this.Enumeration.Add(dataValue);
			dataValue.PropertyChanged += new PropertyChangedEventHandler(this.dataValue_PropertyChanged);
		}

		public void AddEnumItem(SOLRELIO.Client.EnumItem dataValue)
		{
			SOLRELIO.Util.Guard.ArgumentNotNull(dataValue, "dataValue");
			// This subscription lets a Visible change on any item raise Enumeration; Dispose
			// unsubscribes each item still in the list.
			this.Enumeration.Add(dataValue);
			dataValue.PropertyChanged += new PropertyChangedEventHandler(this.dataValue_PropertyChanged);
		}

		private void dataValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only Visible is forwarded, so ShowItem and HideItem make bound views re-read the
			// list whenever the item reports that change.
			if (e.PropertyName == "Visible")
			{
				this.OnPropertyChanged("Enumeration");
            }
		}

		public SOLRELIO.Client.EnumItem CurrentEnumDataValue
		{
			get { return this._CurrentEnumDataValue; }
			set { this._CurrentEnumDataValue = value; }
		}

		public SOLRELIO.Client.EnumItem GetCurrentDataItem()
		{
			return this.CurrentEnumDataValue;
		}

		public void SetCurrentDataItem(SOLRELIO.Client.EnumItem selectedDataItem)
		{
			// Sets the selection, sets Value to the item's converted value and raises Value; the
			// item is not checked against Enumeration. The index and name overloads find the item
			// in Enumeration first.
			SOLRELIO.Util.Guard.ArgumentNotNull(selectedDataItem, "selectedDataItem");
			this.CurrentEnumDataValue = selectedDataItem;
			this.Value = selectedDataItem.Value;
			OnPropertyChanged("Value");
		}
		public void SetCurrentDataItem(int index)
		{
			SOLRELIO.Client.EnumItem dataValue = this.GetEnumItem(index);
			this.SetCurrentDataItem(dataValue);
		}

		public void SetCurrentDataItem(string name)
		{
			SOLRELIO.Client.EnumItem dataValue = this.GetEnumItem(name);
			this.SetCurrentDataItem(dataValue);
		}
		public void SetEnumCurrentDataItem(string value)
		{
			// Maps raw value text through the attached definition to an item definition, then
			// selects the list item with that definition's Name, so a definition must be attached.
			SOLRELIO.Common.EnumItemDefinition enumItemDefinition = _EnumerationDefinition.GetItemMatchingValue(value);
			this.SetCurrentDataItem(enumItemDefinition.Name);
		}

		public bool IsSelectedEnumItem(string enumItem)
		{
			// Compares by item Name, case-sensitively; returns false when nothing is selected.
			SOLRELIO.Util.Guard.StringNotNullOrEmpty(enumItem, "enumItem");
			bool result = false;
			if (this.CurrentEnumDataValue != null && (enumItem == this.CurrentEnumDataValue.Name))
			{
				result = true;
			}
			return result;
		}

		public SOLRELIO.Client.EnumItem GetEnumItem(int index)
		{
			return this.Enumeration[index];
		}

		public void RemoveEnumItem(int index)
		{
			SOLRELIO.Client.EnumItem dataValue = this.Enumeration[index];
			this.RemoveEnumItem(dataValue);
		}

		public void RemoveAllEnumItems()
		{
			// Raises no change notification; AttachEnumeration raises Enumeration once the list
			// has been rebuilt.
			this.Enumeration.Clear();
			this.CurrentEnumDataValue = null;
		}

		public void RemoveEnumItem(SOLRELIO.Client.EnumItem enumItem)
		{
			SOLRELIO.Util.Guard.ArgumentNotNull(enumItem, "enumItem");
			this.Enumeration.Remove(enumItem);
			this.OnPropertyChanged("Enumeration");
		}

		public void RemoveEnumItem(string name)
		{
			SOLRELIO.Client.EnumItem dataValue = this.GetEnumItem(name);
			// Does nothing when no item has that name.
			if (dataValue != null)
				this.RemoveEnumItem(dataValue);
		}

		public void ShowItem(int index)
		{
			SOLRELIO.Client.EnumItem dataValue = this.GetEnumItem(index);
			this.ShowItem(dataValue);
		}

		public void ShowItem(string name)
		{
			SOLRELIO.Client.EnumItem dataValue = this.GetEnumItem(name);
			this.ShowItem(dataValue);
		}

		public void ShowItem(SOLRELIO.Client.EnumItem enumItem)
		{
			SOLRELIO.Util.Guard.ArgumentNotNull(enumItem, "enumItem");
			enumItem.Visible = true;
		}

		public void HideItem(int index)
		{
			SOLRELIO.Client.EnumItem dataValue = this.GetEnumItem(index);
			this.HideItem(dataValue);
		}

		public void HideItem(string name)
		{
			SOLRELIO.Client.EnumItem dataValue = this.GetEnumItem(name);
			this.HideItem(dataValue);
		}

		public void HideItem(SOLRELIO.Client.EnumItem enumItem)
		{
			// Hidden items stay in Enumeration; only ToArray leaves them out.
			SOLRELIO.Util.Guard.ArgumentNotNull(enumItem, "enumItem");
			enumItem.Visible = false;
		}

		public SOLRELIO.Client.EnumItem GetEnumItem(string name)
		{
			return this.Enumeration.GetEnumItem(name);
		}

		public void Refresh()
		{
			// Raises Enumeration so bound views re-read the list without changing it.
			this.OnPropertyChanged("Enumeration");
		}

		/// <summary>
		/// converts the given enum collection to array
		/// </summary>
		/// <returns></returns>
		public SOLRELIO.Client.EnumItem[] ToArray()
		{
			System.Collections.Generic.List<SOLRELIO.Client.EnumItem> array = new System.Collections.Generic.List<SOLRELIO.Client.EnumItem>();
			
			// Keeps only Visible items, in list order.
			foreach (SOLRELIO.Client.EnumItem item in this.Enumeration)
			{
				if (item.Visible)
				{
					array.Add(item as SOLRELIO.Client.EnumItem);
				}
			}

			return array.ToArray();
		}
	}
}
