/*
 * Maps each row of the dbo.INVOICE table to an object that LINQ to SQL can load, track and save.
 * Every column setter follows one path: return on an equal value, call the partial Changing hook
 * with the new value, raise PropertyChanging, write the field, raise PropertyChanged, then call
 * the partial Changed hook. The invoice is linked to other entities in two ways. A TIMESHEETs set
 * has attach and detach callbacks that point each timesheet back at this invoice. A CUSTOMER
 * reference has a setter that keeps the CUSTOMER_ID field and the customer's INVOICEs collection
 * in step. Once that reference is loaded or assigned, CUSTOMER_ID can no longer be changed
 * directly.
 */
namespace MIDANIX
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.INVOICE")]
	public partial class INVOICE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single instance reused by SendPropertyChanging for every property, so raising
		/// PropertyChanging allocates nothing and passes no per-property name, unlike
		/// PropertyChanged.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _INVOICE_ID;
		
		private long _CUSTOMER_ID;
		
		private string _QUOTE_NUMBER;
		
		private string _QUOTE_DATE;
		
		private string _INVOICE_NUMBER_PREFIX;
		
		private System.Nullable<long> _INVOICE_NUMBER;
		
		private System.DateTime _INVOICE_DATE;
		
		private decimal _TOTAL_VALUE;
		
		private System.Nullable<float> _STD_HOURS;
		
		private System.Nullable<float> _OT1_HOURS;
		
		private System.Nullable<float> _OT2_HOURS;
		
		private char _ISSUED;
		
		private System.DateTime _INVOICE_PERIOD_START;
		
		private System.DateTime _INVOICE_PERIOD_END;
		
		private string _COMMENT;
		
		/// <summary>
		/// Timesheets joined on INVOICE_ID; it is built in the constructor with attach and detach
		/// callbacks, so it is never null on a new instance.
		/// </summary>
		private EntitySet<TIMESHEET> _TIMESHEETs;
		
		/// <summary>
		/// Starts as a default EntityRef with nothing loaded or assigned, which is what lets
		/// CUSTOMER_ID be set freely on a fresh invoice.
		/// </summary>
		private EntityRef<CUSTOMER> _CUSTOMER;

		#region Extensibility Method Definitions
		/// <summary>
		/// Hooks for the other part of this partial class; any that has no implementation is
		/// dropped together with its calls, so the setters pay nothing for it. Each Changing hook
		/// sees the new value before the field is written.
		/// </summary>
		partial void OnINVOICE_IDChanging(long value);
		partial void OnINVOICE_IDChanged();
		partial void OnCUSTOMER_IDChanging(long value);
		partial void OnCUSTOMER_IDChanged();
		partial void OnQUOTE_NUMBERChanging(string value);
		partial void OnQUOTE_NUMBERChanged();
		partial void OnQUOTE_DATEChanging(string value);
		partial void OnQUOTE_DATEChanged();
		partial void OnINVOICE_NUMBER_PREFIXChanging(string value);
		partial void OnINVOICE_NUMBER_PREFIXChanged();
		partial void OnINVOICE_NUMBERChanging(System.Nullable<long> value);
		partial void OnINVOICE_NUMBERChanged();
		partial void OnINVOICE_DATEChanging(System.DateTime value);
		partial void OnINVOICE_DATEChanged();
		partial void OnTOTAL_VALUEChanging(decimal value);
		partial void OnTOTAL_VALUEChanged();
		partial void OnSTD_HOURSChanging(System.Nullable<float> value);
		partial void OnSTD_HOURSChanged();
		partial void OnOT1_HOURSChanging(System.Nullable<float> value);
		partial void OnOT1_HOURSChanged();
		partial void OnOT2_HOURSChanging(System.Nullable<float> value);
		partial void OnOT2_HOURSChanged();
		partial void OnISSUEDChanging(char value);
		partial void OnISSUEDChanged();
		partial void OnINVOICE_PERIOD_STARTChanging(System.DateTime value);
		partial void OnINVOICE_PERIOD_STARTChanged();
		partial void OnINVOICE_PERIOD_ENDChanging(System.DateTime value);
		partial void OnINVOICE_PERIOD_ENDChanged();
		partial void OnCOMMENTChanging(string value);
		partial void OnCOMMENTChanged();
		#endregion

		public INVOICE()
		{
			// The two callbacks run when a timesheet enters or leaves this set, keeping that
			// timesheet's own INVOICE reference in step with membership here.
			this._TIMESHEETs = new EntitySet<TIMESHEET>(new Action<TIMESHEET>(this.attach_TIMESHEETs), new Action<TIMESHEET>(this.detach_TIMESHEETs));
			this._CUSTOMER = default(EntityRef<CUSTOMER>);
		}
		
		/// <summary>
		/// The database assigns this key, and AutoSync.OnInsert copies it back into the field after
		/// an insert, so a new invoice reads 0 until it is saved unless set by hand.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INVOICE_ID", AutoSync=AutoSync.OnInsert, DbType="BigInt NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public long INVOICE_ID
		{
			get
			{
				return this._INVOICE_ID;
			}
			set
			{
				// An equal value returns early with no hooks or events. Inside, PropertyChanging
				// is raised before the write so a change tracker can capture the old value first.
				if ((this._INVOICE_ID != value))
				{
					this.OnINVOICE_IDChanging(value);
					this.SendPropertyChanging();
					this._INVOICE_ID = value;
					this.SendPropertyChanged("INVOICE_ID");
					this.OnINVOICE_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CUSTOMER_ID", DbType="BigInt NOT NULL")]
		public long CUSTOMER_ID
		{
			get
			{
				return this._CUSTOMER_ID;
			}
			set
			{
				if ((this._CUSTOMER_ID != value))
				{
					// After the CUSTOMER reference has been loaded or assigned the key must follow
					// that entity, so a different raw id throws here; change the customer through
					// the CUSTOMER property instead. Re-setting the current id stops at the
					// equality check above and never reaches this throw.
					if (this._CUSTOMER.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCUSTOMER_IDChanging(value);
					this.SendPropertyChanging();
					this._CUSTOMER_ID = value;
					this.SendPropertyChanged("CUSTOMER_ID");
					this.OnCUSTOMER_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_QUOTE_NUMBER", DbType="VarChar(32)")]
		public string QUOTE_NUMBER
		{
			get
			{
				return this._QUOTE_NUMBER;
			}
			set
			{
				// String != compares contents, so assigning an equal string from another instance
				// raises nothing, while null to empty string still counts as a change.
				if ((this._QUOTE_NUMBER != value))
				{
					this.OnQUOTE_NUMBERChanging(value);
					this.SendPropertyChanging();
					this._QUOTE_NUMBER = value;
					this.SendPropertyChanged("QUOTE_NUMBER");
					this.OnQUOTE_NUMBERChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_QUOTE_DATE", DbType="NChar(10)")]
		public string QUOTE_DATE
		{
			get
			{
				return this._QUOTE_DATE;
			}
			set
			{
				if ((this._QUOTE_DATE != value))
				{
					this.OnQUOTE_DATEChanging(value);
					this.SendPropertyChanging();
					this._QUOTE_DATE = value;
					this.SendPropertyChanged("QUOTE_DATE");
					this.OnQUOTE_DATEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INVOICE_NUMBER_PREFIX", DbType="VarChar(50)")]
		public string INVOICE_NUMBER_PREFIX
		{
			get
			{
				return this._INVOICE_NUMBER_PREFIX;
			}
			set
			{
				if ((this._INVOICE_NUMBER_PREFIX != value))
				{
					this.OnINVOICE_NUMBER_PREFIXChanging(value);
					this.SendPropertyChanging();
					this._INVOICE_NUMBER_PREFIX = value;
					this.SendPropertyChanged("INVOICE_NUMBER_PREFIX");
					this.OnINVOICE_NUMBER_PREFIXChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INVOICE_NUMBER", DbType="BigInt")]
		public System.Nullable<long> INVOICE_NUMBER
		{
			get
			{
				return this._INVOICE_NUMBER;
			}
			set
			{
				// Lifted comparison on long?: null to null is no change, but null to 5 or 5 to
				// null fires the full hook and event sequence.
				if ((this._INVOICE_NUMBER != value))
				{
					this.OnINVOICE_NUMBERChanging(value);
					this.SendPropertyChanging();
					this._INVOICE_NUMBER = value;
					this.SendPropertyChanged("INVOICE_NUMBER");
					this.OnINVOICE_NUMBERChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INVOICE_DATE", DbType="SmallDateTime NOT NULL")]
		public System.DateTime INVOICE_DATE
		{
			get
			{
				return this._INVOICE_DATE;
			}
			set
			{
				if ((this._INVOICE_DATE != value))
				{
					this.OnINVOICE_DATEChanging(value);
					this.SendPropertyChanging();
					this._INVOICE_DATE = value;
					this.SendPropertyChanged("INVOICE_DATE");
					this.OnINVOICE_DATEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TOTAL_VALUE", DbType="Money NOT NULL")]
		public decimal TOTAL_VALUE
		{
			get
			{
				return this._TOTAL_VALUE;
			}
			set
			{
				if ((this._TOTAL_VALUE != value))
				{
					this.OnTOTAL_VALUEChanging(value);
					this.SendPropertyChanging();
					this._TOTAL_VALUE = value;
					this.SendPropertyChanged("TOTAL_VALUE");
					this.OnTOTAL_VALUEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_STD_HOURS", DbType="Real")]
		public System.Nullable<float> STD_HOURS
		{
			get
			{
				return this._STD_HOURS;
			}
			set
			{
				// NaN never compares equal to itself, so assigning NaN over NaN runs the whole
				// notify path each time.
				if ((this._STD_HOURS != value))
				{
					this.OnSTD_HOURSChanging(value);
					this.SendPropertyChanging();
					this._STD_HOURS = value;
					this.SendPropertyChanged("STD_HOURS");
					this.OnSTD_HOURSChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OT1_HOURS", DbType="Real")]
		public System.Nullable<float> OT1_HOURS
		{
			get
			{
				return this._OT1_HOURS;
			}
			set
			{
				if ((this._OT1_HOURS != value))
				{
					this.OnOT1_HOURSChanging(value);
					this.SendPropertyChanging();
					this._OT1_HOURS = value;
					this.SendPropertyChanged("OT1_HOURS");
					this.OnOT1_HOURSChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OT2_HOURS", DbType="Real")]
		public System.Nullable<float> OT2_HOURS
		{
			get
			{
				return this._OT2_HOURS;
			}
			set
			{
				if ((this._OT2_HOURS != value))
				{
					this.OnOT2_HOURSChanging(value);
					this.SendPropertyChanging();
					this._OT2_HOURS = value;
					this.SendPropertyChanged("OT2_HOURS");
					this.OnOT2_HOURSChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ISSUED", DbType="Char(1) NOT NULL")]
		public char ISSUED
		{
			get
			{
				return this._ISSUED;
			}
			set
			{
				// A new invoice holds the default char '\0' here until a value is assigned, since
				// the column is NOT NULL and the field cannot be null.
				if ((this._ISSUED != value))
				{
					this.OnISSUEDChanging(value);
					this.SendPropertyChanging();
					this._ISSUED = value;
					this.SendPropertyChanged("ISSUED");
					this.OnISSUEDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INVOICE_PERIOD_START", DbType="SmallDateTime NOT NULL")]
		public System.DateTime INVOICE_PERIOD_START
		{
			get
			{
				return this._INVOICE_PERIOD_START;
			}
			set
			{
				if ((this._INVOICE_PERIOD_START != value))
				{
					this.OnINVOICE_PERIOD_STARTChanging(value);
					this.SendPropertyChanging();
					this._INVOICE_PERIOD_START = value;
					this.SendPropertyChanged("INVOICE_PERIOD_START");
					this.OnINVOICE_PERIOD_STARTChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INVOICE_PERIOD_END", DbType="SmallDateTime NOT NULL")]
		public System.DateTime INVOICE_PERIOD_END
		{
			get
			{
				return this._INVOICE_PERIOD_END;
			}
			set
			{
				if ((this._INVOICE_PERIOD_END != value))
				{
					this.OnINVOICE_PERIOD_ENDChanging(value);
					this.SendPropertyChanging();
					this._INVOICE_PERIOD_END = value;
					this.SendPropertyChanged("INVOICE_PERIOD_END");
					this.OnINVOICE_PERIOD_ENDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_COMMENT", DbType="VarChar(MAX)")]
		public string COMMENT
		{
			get
			{
				return this._COMMENT;
			}
			set
			{
				if ((this._COMMENT != value))
				{
					this.OnCOMMENTChanging(value);
					this.SendPropertyChanging();
					this._COMMENT = value;
					this.SendPropertyChanged("COMMENT");
					this.OnCOMMENTChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="INVOICE_TIMESHEET", Storage="_TIMESHEETs", ThisKey="INVOICE_ID", OtherKey="INVOICE_ID")]
		public EntitySet<TIMESHEET> TIMESHEETs
		{
			get
			{
				return this._TIMESHEETs;
			}
			set
			{
				// Assign refills the existing set rather than replacing the object, so the attach
				// and detach callbacks wired in the constructor stay in place.
				this._TIMESHEETs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CUSTOMER_INVOICE", Storage="_CUSTOMER", ThisKey="CUSTOMER_ID", OtherKey="CUSTOMER_ID", IsForeignKey=true)]
		public CUSTOMER CUSTOMER
		{
			get
			{
				return this._CUSTOMER.Entity;
			}
			set
			{
				CUSTOMER previousValue = this._CUSTOMER.Entity;
				// Runs when the customer differs or when nothing has been loaded or assigned yet.
				// So even assigning null to a fresh invoice marks the reference as assigned, after
				// which the CUSTOMER_ID setter rejects new ids.
				if (((previousValue != value) 
							|| (this._CUSTOMER.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so if Remove leads back into
						// this setter with null, previousValue is already null and the reference
						// counts as assigned, and that call does nothing.
						this._CUSTOMER.Entity = null;
						previousValue.INVOICEs.Remove(this);
					}
					this._CUSTOMER.Entity = value;
					if ((value != null))
					{
						value.INVOICEs.Add(this);
						// The key is written to the field directly, because the CUSTOMER_ID setter
						// would throw now that the reference is assigned. For a customer whose
						// CUSTOMER_ID is 42 the invoice then reads 42, with no CUSTOMER_ID events
						// raised.
						this._CUSTOMER_ID = value.CUSTOMER_ID;
					}
					else
					{
						// Clearing the customer resets the key to 0 by the same direct write.
						this._CUSTOMER_ID = default(long);
					}
					// Only CUSTOMER is reported, even though CUSTOMER_ID may have changed as well.
					this.SendPropertyChanged("CUSTOMER");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before any tracked change, including changes made by the timesheet callbacks;
		/// with no subscribers it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates a fresh argument carrying the changed property's name, but only when someone
		/// is subscribed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a timesheet is added to TIMESHEETs: this invoice announces a change, then the
		/// timesheet's INVOICE reference is pointed here.
		/// </summary>
		private void attach_TIMESHEETs(TIMESHEET entity)
		{
			this.SendPropertyChanging();
			entity.INVOICE = this;
		}
		
		/// <summary>
		/// Runs when a timesheet leaves TIMESHEETs; its INVOICE reference is set to null after this
		/// invoice announces the change.
		/// </summary>
		private void detach_TIMESHEETs(TIMESHEET entity)
		{
			this.SendPropertyChanging();
			entity.INVOICE = null;
		}
	}
}
