/*
 * Maps each row of dbo.RENUMERATION to a change-tracked object with date, hour, amount and
 * PROCESSED columns. Column setters share one sequence: return on an equal value, call the partial
 * Changing hook, raise PropertyChanging, write the field, raise PropertyChanged, then call the
 * partial Changed hook. Two links tie it to other entities: a TIMESHEETs set keyed on
 * RENUMERATION_ID and a SUPPLIER reference keyed on SUPPLIER_ID. Once a supplier is loaded or
 * assigned, the SUPPLIER setter owns the SUPPLIER_ID field, and writing a different id directly
 * throws.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RENUMERATION")]
	public partial class RENUMERATION : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared argument object for every PropertyChanging raise, so the notification
		/// allocates nothing and names no single property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _RENUMERATION_ID;
		
		private long _SUPPLIER_ID;
		
		private System.DateTime _RENUM_DATE;
		
		private System.DateTime _FROM_DATE;
		
		private System.DateTime _TO_DATE;
		
		private float _NORMAL_HOURS;
		
		private float _OT1_HOURS;
		
		private float _OT2_HOURS;
		
		private float _DISBURSEMENT_TOTAL;
		
		private float _ADVANCE_TOTAL;
		
		private char _PROCESSED;
		
		/// <summary>
		/// These three Money columns are nullable, unlike the NOT NULL float totals above, so null
		/// means no stored amount rather than zero.
		/// </summary>
		private System.Nullable<decimal> _GROSS_SALARY;
		
		private System.Nullable<decimal> _IRPS_DEDUCTION;
		
		private System.Nullable<decimal> _INSS_DEDUCTION;
		
		/// <summary>
		/// Timesheets joined on RENUMERATION_ID; built in the constructor so the callbacks are
		/// always attached and the property never returns null.
		/// </summary>
		private EntitySet<TIMESHEET> _TIMESHEETs;
		
		/// <summary>
		/// Empty until a supplier is loaded or assigned; while it stays empty, SUPPLIER_ID may be
		/// written directly.
		/// </summary>
		private EntityRef<SUPPLIER> _SUPPLIER;

		
		#region Extensibility Method Definitions
		/// <summary>
		/// Optional hooks supplied by the other part of this partial class; unimplemented ones
		/// disappear along with their calls. Changing hooks get the incoming value while the old
		/// one is still stored.
		/// </summary>
		partial void OnRENUMERATION_IDChanging(long value);
		partial void OnRENUMERATION_IDChanged();
		partial void OnSUPPLIER_IDChanging(long value);
		partial void OnSUPPLIER_IDChanged();
		partial void OnRENUM_DATEChanging(System.DateTime value);
		partial void OnRENUM_DATEChanged();
		partial void OnFROM_DATEChanging(System.DateTime value);
		partial void OnFROM_DATEChanged();
		partial void OnTO_DATEChanging(System.DateTime value);
		partial void OnTO_DATEChanged();
		partial void OnNORMAL_HOURSChanging(float value);
		partial void OnNORMAL_HOURSChanged();
		partial void OnOT1_HOURSChanging(float value);
		partial void OnOT1_HOURSChanged();
		partial void OnOT2_HOURSChanging(float value);
		partial void OnOT2_HOURSChanged();
		partial void OnDISBURSEMENT_TOTALChanging(float value);
		partial void OnDISBURSEMENT_TOTALChanged();
		partial void OnADVANCE_TOTALChanging(float value);
		partial void OnADVANCE_TOTALChanged();
		partial void OnPROCESSEDChanging(char value);
		partial void OnPROCESSEDChanged();
		partial void OnGROSS_SALARYChanging(System.Nullable<decimal> value);
		partial void OnGROSS_SALARYChanged();
		partial void OnIRPS_DEDUCTIONChanging(System.Nullable<decimal> value);
		partial void OnIRPS_DEDUCTIONChanged();
		partial void OnINSS_DEDUCTIONChanging(System.Nullable<decimal> value);
		partial void OnINSS_DEDUCTIONChanged();
		#endregion

	
		public RENUMERATION()
		{
			// Wires the add and remove callbacks so each timesheet's RENUMERATION reference
			// follows its membership in this set.
			this._TIMESHEETs = new EntitySet<TIMESHEET>(new Action<TIMESHEET>(this.attach_TIMESHEETs), new Action<TIMESHEET>(this.detach_TIMESHEETs));
			this._SUPPLIER = default(EntityRef<SUPPLIER>);
		}
		
		/// <summary>
		/// Filled by the database on insert and synced back afterwards, so it reads 0 on an unsaved
		/// instance unless set explicitly.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RENUMERATION_ID", AutoSync=AutoSync.OnInsert, DbType="BigInt NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public long RENUMERATION_ID
		{
			get
			{
				return this._RENUMERATION_ID;
			}
			set
			{
				// The early equality check keeps repeated assignments silent. PropertyChanging
				// must precede the write so the old value is still readable when it fires.
				if ((this._RENUMERATION_ID != value))
				{
					this.OnRENUMERATION_IDChanging(value);
					this.SendPropertyChanging();
					this._RENUMERATION_ID = value;
					this.SendPropertyChanged("RENUMERATION_ID");
					this.OnRENUMERATION_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SUPPLIER_ID", DbType="BigInt NOT NULL")]
		public long SUPPLIER_ID
		{
			get
			{
				return this._SUPPLIER_ID;
			}
			set
			{
				if ((this._SUPPLIER_ID != value))
				{
					// The raw key cannot move away from a loaded or assigned supplier; reassign
					// SUPPLIER instead. The same id stops at the check above without throwing.
					if (this._SUPPLIER.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnSUPPLIER_IDChanging(value);
					this.SendPropertyChanging();
					this._SUPPLIER_ID = value;
					this.SendPropertyChanged("SUPPLIER_ID");
					this.OnSUPPLIER_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RENUM_DATE", DbType="SmallDateTime NOT NULL")]
		public System.DateTime RENUM_DATE
		{
			get
			{
				return this._RENUM_DATE;
			}
			set
			{
				if ((this._RENUM_DATE != value))
				{
					this.OnRENUM_DATEChanging(value);
					this.SendPropertyChanging();
					this._RENUM_DATE = value;
					this.SendPropertyChanged("RENUM_DATE");
					this.OnRENUM_DATEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FROM_DATE", DbType="SmallDateTime NOT NULL")]
		public System.DateTime FROM_DATE
		{
			get
			{
				return this._FROM_DATE;
			}
			set
			{
				if ((this._FROM_DATE != value))
				{
					this.OnFROM_DATEChanging(value);
					this.SendPropertyChanging();
					this._FROM_DATE = value;
					this.SendPropertyChanged("FROM_DATE");
					this.OnFROM_DATEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TO_DATE", DbType="SmallDateTime NOT NULL")]
		public System.DateTime TO_DATE
		{
			get
			{
				return this._TO_DATE;
			}
			set
			{
				if ((this._TO_DATE != value))
				{
					this.OnTO_DATEChanging(value);
					this.SendPropertyChanging();
					this._TO_DATE = value;
					this.SendPropertyChanged("TO_DATE");
					this.OnTO_DATEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NORMAL_HOURS", DbType="Real NOT NULL")]
		public float NORMAL_HOURS
		{
			get
			{
				return this._NORMAL_HOURS;
			}
			set
			{
				// Exact float comparison: 7.5f over 7.5f is skipped, but any difference notifies,
				// and NaN never equals itself, so NaN notifies on every assignment.
				if ((this._NORMAL_HOURS != value))
				{
					this.OnNORMAL_HOURSChanging(value);
					this.SendPropertyChanging();
					this._NORMAL_HOURS = value;
					this.SendPropertyChanged("NORMAL_HOURS");
					this.OnNORMAL_HOURSChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OT1_HOURS", DbType="Real NOT NULL")]
		public float OT1_HOURS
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OT2_HOURS", DbType="Real NOT NULL")]
		public float OT2_HOURS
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DISBURSEMENT_TOTAL", DbType="Real NOT NULL")]
		public float DISBURSEMENT_TOTAL
		{
			get
			{
				return this._DISBURSEMENT_TOTAL;
			}
			set
			{
				if ((this._DISBURSEMENT_TOTAL != value))
				{
					this.OnDISBURSEMENT_TOTALChanging(value);
					this.SendPropertyChanging();
					this._DISBURSEMENT_TOTAL = value;
					this.SendPropertyChanged("DISBURSEMENT_TOTAL");
					this.OnDISBURSEMENT_TOTALChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ADVANCE_TOTAL", DbType="Real NOT NULL")]
		public float ADVANCE_TOTAL
		{
			get
			{
				return this._ADVANCE_TOTAL;
			}
			set
			{
				if ((this._ADVANCE_TOTAL != value))
				{
					this.OnADVANCE_TOTALChanging(value);
					this.SendPropertyChanging();
					this._ADVANCE_TOTAL = value;
					this.SendPropertyChanged("ADVANCE_TOTAL");
					this.OnADVANCE_TOTALChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PROCESSED", DbType="Char(1) NOT NULL")]
		public char PROCESSED
		{
			get
			{
				return this._PROCESSED;
			}
			set
			{
				// A NOT NULL single-character column; a fresh instance holds '\0' until it is
				// assigned.
				if ((this._PROCESSED != value))
				{
					this.OnPROCESSEDChanging(value);
					this.SendPropertyChanging();
					this._PROCESSED = value;
					this.SendPropertyChanged("PROCESSED");
					this.OnPROCESSEDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GROSS_SALARY", DbType="Money")]
		public System.Nullable<decimal> GROSS_SALARY
		{
			get
			{
				return this._GROSS_SALARY;
			}
			set
			{
				// Nullable decimal comparison is by value: 10.0m then 10.00m compare equal, so the
				// second assignment is ignored and the stored scale stays 10.0m. Null to null is
				// also no change.
				if ((this._GROSS_SALARY != value))
				{
					this.OnGROSS_SALARYChanging(value);
					this.SendPropertyChanging();
					this._GROSS_SALARY = value;
					this.SendPropertyChanged("GROSS_SALARY");
					this.OnGROSS_SALARYChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IRPS_DEDUCTION", DbType="Money")]
		public System.Nullable<decimal> IRPS_DEDUCTION
		{
			get
			{
				return this._IRPS_DEDUCTION;
			}
			set
			{
				if ((this._IRPS_DEDUCTION != value))
				{
					this.OnIRPS_DEDUCTIONChanging(value);
					this.SendPropertyChanging();
					this._IRPS_DEDUCTION = value;
					this.SendPropertyChanged("IRPS_DEDUCTION");
					this.OnIRPS_DEDUCTIONChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INSS_DEDUCTION", DbType="Money")]
		public System.Nullable<decimal> INSS_DEDUCTION
		{
			get
			{
				return this._INSS_DEDUCTION;
			}
			set
			{
				if ((this._INSS_DEDUCTION != value))
				{
					this.OnINSS_DEDUCTIONChanging(value);
					this.SendPropertyChanging();
					this._INSS_DEDUCTION = value;
					this.SendPropertyChanged("INSS_DEDUCTION");
					this.OnINSS_DEDUCTIONChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="RENUMERATION_TIMESHEET", Storage="_TIMESHEETs", ThisKey="RENUMERATION_ID", OtherKey="RENUMERATION_ID")]
		public EntitySet<TIMESHEET> TIMESHEETs
		{
			get
			{
				return this._TIMESHEETs;
			}
			set
			{
				// Refills the existing set instead of swapping it, keeping the constructor's
				// attach and detach callbacks active.
				this._TIMESHEETs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SUPPLIER_RENUMERATION", Storage="_SUPPLIER", ThisKey="SUPPLIER_ID", OtherKey="SUPPLIER_ID", IsForeignKey=true)]
		public SUPPLIER SUPPLIER
		{
			get
			{
				return this._SUPPLIER.Entity;
			}
			set
			{
				SUPPLIER previousValue = this._SUPPLIER.Entity;
				// Enters when the supplier differs or nothing has been loaded or assigned yet.
				// Assigning null to a fresh instance therefore still marks the reference as
				// assigned and zeroes SUPPLIER_ID.
				if (((previousValue != value) 
							|| (this._SUPPLIER.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference first means that a re-entrant null assignment
						// triggered by Remove finds no previous supplier and an assigned
						// reference, so it returns without acting.
						this._SUPPLIER.Entity = null;
						previousValue.RENUMERATIONs.Remove(this);
					}
					this._SUPPLIER.Entity = value;
					if ((value != null))
					{
						value.RENUMERATIONs.Add(this);
						// A direct field write, since the SUPPLIER_ID setter would throw now. A
						// supplier with SUPPLIER_ID 7 leaves this row reading 7, and no
						// SUPPLIER_ID events are raised.
						this._SUPPLIER_ID = value.SUPPLIER_ID;
					}
					else
					{
						// With no supplier, the key falls back to 0 through the same direct write.
						this._SUPPLIER_ID = default(long);
					}
					this.SendPropertyChanged("SUPPLIER");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Announces an imminent change to any listener, using the shared argument; it is silent
		/// when nobody subscribes.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
				
		/// <summary>
		/// Reports the changed property by name, creating the argument only when there are
		/// subscribers.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called when a timesheet joins TIMESHEETs: announce the change here, then point the
		/// timesheet's RENUMERATION back at this object.
		/// </summary>
		private void attach_TIMESHEETs(TIMESHEET entity)
		{
			this.SendPropertyChanging();
			entity.RENUMERATION = this;
		}
		
		/// <summary>
		/// Called when a timesheet leaves TIMESHEETs; after announcing, its RENUMERATION reference
		/// is cleared.
		/// </summary>
		private void detach_TIMESHEETs(TIMESHEET entity)
		{
			this.SendPropertyChanging();
			entity.RENUMERATION = null;
		}
	}
}
