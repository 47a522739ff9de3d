#pragma warning disable 1591

namespace MIDANIX
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.JOBCARD")]
	public partial class JOBCARD : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _JOB_ID;
		
		private long _JOB_NUMBER;
		
		private long _CUSTOMER_ID;
		
		private long _SUPPLIER_ID;
		
		private string _SITE;
		
		private System.DateTime _DATE;
		
		private string _PLANT_MODEL;
		
		private string _SERIAL_NO;
		
		private string _PLANT_NO;
		
		private char _INOPERABLE;
		
		private string _MAIN_SERVICE_ORDER;
		
		private string _FOUND_WRONG;
		
		private string _CORRECTIVE_ACTION;
		
		private string _CAUSE;
		
		private System.Nullable<System.DateTime> _ARRIVAL_TIME;
		
		private System.Nullable<System.DateTime> _DEPARTURE_TIME;
		
		private char _JOB_COMPLETED;
		
		private string _CUSTOMER_NAME;
		
		private System.Nullable<char> _DELETED;
		
		private char _INVOICED;
		
		private char _RENUMERATED;
		
		private EntitySet<TIMESHEET> _TIMESHEETs;
		
		private EntityRef<CUSTOMER> _CUSTOMER;
		
		private EntityRef<SUPPLIER> _SUPPLIER;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnJOB_IDChanging(long value);
    partial void OnJOB_IDChanged();
    partial void OnJOB_NUMBERChanging(long value);
    partial void OnJOB_NUMBERChanged();
    partial void OnCUSTOMER_IDChanging(long value);
    partial void OnCUSTOMER_IDChanged();
    partial void OnSUPPLIER_IDChanging(long value);
    partial void OnSUPPLIER_IDChanged();
    partial void OnSITEChanging(string value);
    partial void OnSITEChanged();
    partial void OnDATEChanging(System.DateTime value);
    partial void OnDATEChanged();
    partial void OnPLANT_MODELChanging(string value);
    partial void OnPLANT_MODELChanged();
    partial void OnSERIAL_NOChanging(string value);
    partial void OnSERIAL_NOChanged();
    partial void OnPLANT_NOChanging(string value);
    partial void OnPLANT_NOChanged();
    partial void OnINOPERABLEChanging(char value);
    partial void OnINOPERABLEChanged();
    partial void OnMAIN_SERVICE_ORDERChanging(string value);
    partial void OnMAIN_SERVICE_ORDERChanged();
    partial void OnFOUND_WRONGChanging(string value);
    partial void OnFOUND_WRONGChanged();
    partial void OnCORRECTIVE_ACTIONChanging(string value);
    partial void OnCORRECTIVE_ACTIONChanged();
    partial void OnCAUSEChanging(string value);
    partial void OnCAUSEChanged();
    partial void OnARRIVAL_TIMEChanging(System.Nullable<System.DateTime> value);
    partial void OnARRIVAL_TIMEChanged();
    partial void OnDEPARTURE_TIMEChanging(System.Nullable<System.DateTime> value);
    partial void OnDEPARTURE_TIMEChanged();
    partial void OnJOB_COMPLETEDChanging(char value);
    partial void OnJOB_COMPLETEDChanged();
    partial void OnCUSTOMER_NAMEChanging(string value);
    partial void OnCUSTOMER_NAMEChanged();
    partial void OnDELETEDChanging(System.Nullable<char> value);
    partial void OnDELETEDChanged();
    partial void OnINVOICEDChanging(char value);
    partial void OnINVOICEDChanged();
    partial void OnRENUMERATEDChanging(char value);
    partial void OnRENUMERATEDChanged();
    #endregion

		public JOBCARD()
		{
			this._TIMESHEETs = new EntitySet<TIMESHEET>(new Action<TIMESHEET>(this.attach_TIMESHEETs), new Action<TIMESHEET>(this.detach_TIMESHEETs));
			this._CUSTOMER = default(EntityRef<CUSTOMER>);
			this._SUPPLIER = default(EntityRef<SUPPLIER>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JOB_ID", AutoSync=AutoSync.OnInsert, DbType="BigInt NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public long JOB_ID
		{
			get
			{
				return this._JOB_ID;
			}
			set
			{
				if ((this._JOB_ID != value))
				{
					this.OnJOB_IDChanging(value);
					this.SendPropertyChanging();
					this._JOB_ID = value;
					this.SendPropertyChanged("JOB_ID");
					this.OnJOB_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JOB_NUMBER", DbType="BigInt NOT NULL")]
		public long JOB_NUMBER
		{
			get
			{
				return this._JOB_NUMBER;
			}
			set
			{
				if ((this._JOB_NUMBER != value))
				{
					this.OnJOB_NUMBERChanging(value);
					this.SendPropertyChanging();
					this._JOB_NUMBER = value;
					this.SendPropertyChanged("JOB_NUMBER");
					this.OnJOB_NUMBERChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SITE", DbType="VarChar(50)")]
		public string SITE
		{
			get
			{
				return this._SITE;
			}
			set
			{
				if ((this._SITE != value))
				{
					this.OnSITEChanging(value);
					this.SendPropertyChanging();
					this._SITE = value;
					this.SendPropertyChanged("SITE");
					this.OnSITEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DATE", DbType="SmallDateTime NOT NULL")]
		public System.DateTime DATE
		{
			get
			{
				return this._DATE;
			}
			set
			{
				if ((this._DATE != value))
				{
					this.OnDATEChanging(value);
					this.SendPropertyChanging();
					this._DATE = value;
					this.SendPropertyChanged("DATE");
					this.OnDATEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PLANT_MODEL", DbType="VarChar(50)")]
		public string PLANT_MODEL
		{
			get
			{
				return this._PLANT_MODEL;
			}
			set
			{
				if ((this._PLANT_MODEL != value))
				{
					this.OnPLANT_MODELChanging(value);
					this.SendPropertyChanging();
					this._PLANT_MODEL = value;
					this.SendPropertyChanged("PLANT_MODEL");
					this.OnPLANT_MODELChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SERIAL_NO", DbType="VarChar(50)")]
		public string SERIAL_NO
		{
			get
			{
				return this._SERIAL_NO;
			}
			set
			{
				if ((this._SERIAL_NO != value))
				{
					this.OnSERIAL_NOChanging(value);
					this.SendPropertyChanging();
					this._SERIAL_NO = value;
					this.SendPropertyChanged("SERIAL_NO");
					this.OnSERIAL_NOChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PLANT_NO", DbType="VarChar(50)")]
		public string PLANT_NO
		{
			get
			{
				return this._PLANT_NO;
			}
			set
			{
				if ((this._PLANT_NO != value))
				{
					this.OnPLANT_NOChanging(value);
					this.SendPropertyChanging();
					this._PLANT_NO = value;
					this.SendPropertyChanged("PLANT_NO");
					this.OnPLANT_NOChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INOPERABLE", DbType="Char(1) NOT NULL")]
		public char INOPERABLE
		{
			get
			{
				return this._INOPERABLE;
			}
			set
			{
				if ((this._INOPERABLE != value))
				{
					this.OnINOPERABLEChanging(value);
					this.SendPropertyChanging();
					this._INOPERABLE = value;
					this.SendPropertyChanged("INOPERABLE");
					this.OnINOPERABLEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MAIN_SERVICE_ORDER", DbType="VarChar(50)")]
		public string MAIN_SERVICE_ORDER
		{
			get
			{
				return this._MAIN_SERVICE_ORDER;
			}
			set
			{
				if ((this._MAIN_SERVICE_ORDER != value))
				{
					this.OnMAIN_SERVICE_ORDERChanging(value);
					this.SendPropertyChanging();
					this._MAIN_SERVICE_ORDER = value;
					this.SendPropertyChanged("MAIN_SERVICE_ORDER");
					this.OnMAIN_SERVICE_ORDERChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FOUND_WRONG", DbType="VarChar(MAX)")]
		public string FOUND_WRONG
		{
			get
			{
				return this._FOUND_WRONG;
			}
			set
			{
				if ((this._FOUND_WRONG != value))
				{
					this.OnFOUND_WRONGChanging(value);
					this.SendPropertyChanging();
					this._FOUND_WRONG = value;
					this.SendPropertyChanged("FOUND_WRONG");
					this.OnFOUND_WRONGChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CORRECTIVE_ACTION", DbType="VarChar(MAX)")]
		public string CORRECTIVE_ACTION
		{
			get
			{
				return this._CORRECTIVE_ACTION;
			}
			set
			{
				if ((this._CORRECTIVE_ACTION != value))
				{
					this.OnCORRECTIVE_ACTIONChanging(value);
					this.SendPropertyChanging();
					this._CORRECTIVE_ACTION = value;
					this.SendPropertyChanged("CORRECTIVE_ACTION");
					this.OnCORRECTIVE_ACTIONChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CAUSE", DbType="VarChar(MAX)")]
		public string CAUSE
		{
			get
			{
				return this._CAUSE;
			}
			set
			{
				if ((this._CAUSE != value))
				{
					this.OnCAUSEChanging(value);
					this.SendPropertyChanging();
					this._CAUSE = value;
					this.SendPropertyChanged("CAUSE");
					this.OnCAUSEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ARRIVAL_TIME", DbType="SmallDateTime")]
		public System.Nullable<System.DateTime> ARRIVAL_TIME
		{
			get
			{
				return this._ARRIVAL_TIME;
			}
			set
			{
				if ((this._ARRIVAL_TIME != value))
				{
					this.OnARRIVAL_TIMEChanging(value);
					this.SendPropertyChanging();
					this._ARRIVAL_TIME = value;
					this.SendPropertyChanged("ARRIVAL_TIME");
					this.OnARRIVAL_TIMEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DEPARTURE_TIME", DbType="SmallDateTime")]
		public System.Nullable<System.DateTime> DEPARTURE_TIME
		{
			get
			{
				return this._DEPARTURE_TIME;
			}
			set
			{
				if ((this._DEPARTURE_TIME != value))
				{
					this.OnDEPARTURE_TIMEChanging(value);
					this.SendPropertyChanging();
					this._DEPARTURE_TIME = value;
					this.SendPropertyChanged("DEPARTURE_TIME");
					this.OnDEPARTURE_TIMEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JOB_COMPLETED", DbType="Char(1) NOT NULL")]
		public char JOB_COMPLETED
		{
			get
			{
				return this._JOB_COMPLETED;
			}
			set
			{
				if ((this._JOB_COMPLETED != value))
				{
					this.OnJOB_COMPLETEDChanging(value);
					this.SendPropertyChanging();
					this._JOB_COMPLETED = value;
					this.SendPropertyChanged("JOB_COMPLETED");
					this.OnJOB_COMPLETEDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CUSTOMER_NAME", DbType="VarChar(50)")]
		public string CUSTOMER_NAME
		{
			get
			{
				return this._CUSTOMER_NAME;
			}
			set
			{
				if ((this._CUSTOMER_NAME != value))
				{
					this.OnCUSTOMER_NAMEChanging(value);
					this.SendPropertyChanging();
					this._CUSTOMER_NAME = value;
					this.SendPropertyChanged("CUSTOMER_NAME");
					this.OnCUSTOMER_NAMEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DELETED", DbType="Char(1)")]
		public System.Nullable<char> DELETED
		{
			get
			{
				return this._DELETED;
			}
			set
			{
				if ((this._DELETED != value))
				{
					this.OnDELETEDChanging(value);
					this.SendPropertyChanging();
					this._DELETED = value;
					this.SendPropertyChanged("DELETED");
					this.OnDELETEDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INVOICED", DbType="Char(1) NOT NULL")]
		public char INVOICED
		{
			get
			{
				return this._INVOICED;
			}
			set
			{
				if ((this._INVOICED != value))
				{
					this.OnINVOICEDChanging(value);
					this.SendPropertyChanging();
					this._INVOICED = value;
					this.SendPropertyChanged("INVOICED");
					this.OnINVOICEDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RENUMERATED", DbType="Char(1) NOT NULL")]
		public char RENUMERATED
		{
			get
			{
				return this._RENUMERATED;
			}
			set
			{
				if ((this._RENUMERATED != value))
				{
					this.OnRENUMERATEDChanging(value);
					this.SendPropertyChanging();
					this._RENUMERATED = value;
					this.SendPropertyChanged("RENUMERATED");
					this.OnRENUMERATEDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="JOBCARD_TIMESHEET", Storage="_TIMESHEETs", ThisKey="JOB_ID", OtherKey="JOB_ID")]
		public EntitySet<TIMESHEET> TIMESHEETs
		{
			get
			{
				return this._TIMESHEETs;
			}
			set
			{
				this._TIMESHEETs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CUSTOMER_JOBCARD", Storage="_CUSTOMER", ThisKey="CUSTOMER_ID", OtherKey="CUSTOMER_ID", IsForeignKey=true)]
		public CUSTOMER CUSTOMER
		{
			get
			{
				return this._CUSTOMER.Entity;
			}
			set
			{
				CUSTOMER previousValue = this._CUSTOMER.Entity;
				if (((previousValue != value) 
							|| (this._CUSTOMER.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._CUSTOMER.Entity = null;
						previousValue.JOBCARDs.Remove(this);
					}
					this._CUSTOMER.Entity = value;
					if ((value != null))
					{
						value.JOBCARDs.Add(this);
						this._CUSTOMER_ID = value.CUSTOMER_ID;
					}
					else
					{
						this._CUSTOMER_ID = default(long);
					}
					this.SendPropertyChanged("CUSTOMER");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SUPPLIER_JOBCARD", Storage="_SUPPLIER", ThisKey="SUPPLIER_ID", OtherKey="SUPPLIER_ID", IsForeignKey=true)]
		public SUPPLIER SUPPLIER
		{
			get
			{
				return this._SUPPLIER.Entity;
			}
			set
			{
				SUPPLIER previousValue = this._SUPPLIER.Entity;
				if (((previousValue != value) 
							|| (this._SUPPLIER.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._SUPPLIER.Entity = null;
						previousValue.JOBCARDs.Remove(this);
					}
					this._SUPPLIER.Entity = value;
					if ((value != null))
					{
						value.JOBCARDs.Add(this);
						this._SUPPLIER_ID = value.SUPPLIER_ID;
					}
					else
					{
						this._SUPPLIER_ID = default(long);
					}
					this.SendPropertyChanged("SUPPLIER");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_TIMESHEETs(TIMESHEET entity)
		{
			this.SendPropertyChanging();
			entity.JOBCARD = this;
		}
		
		private void detach_TIMESHEETs(TIMESHEET entity)
		{
			this.SendPropertyChanging();
			entity.JOBCARD = null;
		}
	}
}

namespace MIDANIX
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SUPPLIER_PACKAGE")]
	public partial class SUPPLIER_PACKAGE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _SUPPLIERPACKAGE_ID;
		
		private System.DateTime _FROM_TIME;
		
		private System.Nullable<System.DateTime> _END_TIME;
		
		private long _SUPPLIER_ID;
		
		private float _HOURLY_RATE;
		
		private float _OT1_FACTOR;
		
		private float _OT2_FACTOR;
		
		private float _WA_RATE;
		
		private int _NUMBER_OF_DEPENDANTS;
		
		private float _INSS_RATE;
		
		private int _PAYMENT_DAY_OF_MONTH;
		
		private int _PAYMENT_CALC_DAY_OF_MONTH;
		
		private char _DELETED;
		
		private EntityRef<SUPPLIER> _SUPPLIER;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnSUPPLIERPACKAGE_IDChanging(long value);
    partial void OnSUPPLIERPACKAGE_IDChanged();
    partial void OnFROM_TIMEChanging(System.DateTime value);
    partial void OnFROM_TIMEChanged();
    partial void OnEND_TIMEChanging(System.Nullable<System.DateTime> value);
    partial void OnEND_TIMEChanged();
    partial void OnSUPPLIER_IDChanging(long value);
    partial void OnSUPPLIER_IDChanged();
    partial void OnHOURLY_RATEChanging(float value);
    partial void OnHOURLY_RATEChanged();
    partial void OnOT1_FACTORChanging(float value);
    partial void OnOT1_FACTORChanged();
    partial void OnOT2_FACTORChanging(float value);
    partial void OnOT2_FACTORChanged();
    partial void OnWA_RATEChanging(float value);
    partial void OnWA_RATEChanged();
    partial void OnNUMBER_OF_DEPENDANTSChanging(int value);
    partial void OnNUMBER_OF_DEPENDANTSChanged();
    partial void OnINSS_RATEChanging(float value);
    partial void OnINSS_RATEChanged();
    partial void OnPAYMENT_DAY_OF_MONTHChanging(int value);
    partial void OnPAYMENT_DAY_OF_MONTHChanged();
    partial void OnPAYMENT_CALC_DAY_OF_MONTHChanging(int value);
    partial void OnPAYMENT_CALC_DAY_OF_MONTHChanged();
    partial void OnDELETEDChanging(char value);
    partial void OnDELETEDChanged();
    #endregion

		public SUPPLIER_PACKAGE()
		{
			this._SUPPLIER = default(EntityRef<SUPPLIER>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SUPPLIERPACKAGE_ID", AutoSync=AutoSync.OnInsert, DbType="BigInt NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public long SUPPLIERPACKAGE_ID
		{
			get
			{
				return this._SUPPLIERPACKAGE_ID;
			}
			set
			{
				if ((this._SUPPLIERPACKAGE_ID != value))
				{
					this.OnSUPPLIERPACKAGE_IDChanging(value);
					this.SendPropertyChanging();
					this._SUPPLIERPACKAGE_ID = value;
					this.SendPropertyChanged("SUPPLIERPACKAGE_ID");
					this.OnSUPPLIERPACKAGE_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FROM_TIME", DbType="SmallDateTime NOT NULL")]
		public System.DateTime FROM_TIME
		{
			get
			{
				return this._FROM_TIME;
			}
			set
			{
				if ((this._FROM_TIME != value))
				{
					this.OnFROM_TIMEChanging(value);
					this.SendPropertyChanging();
					this._FROM_TIME = value;
					this.SendPropertyChanged("FROM_TIME");
					this.OnFROM_TIMEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_END_TIME", DbType="SmallDateTime")]
		public System.Nullable<System.DateTime> END_TIME
		{
			get
			{
				return this._END_TIME;
			}
			set
			{
				if ((this._END_TIME != value))
				{
					this.OnEND_TIMEChanging(value);
					this.SendPropertyChanging();
					this._END_TIME = value;
					this.SendPropertyChanged("END_TIME");
					this.OnEND_TIMEChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HOURLY_RATE", DbType="Real NOT NULL")]
		public float HOURLY_RATE
		{
			get
			{
				return this._HOURLY_RATE;
			}
			set
			{
				if ((this._HOURLY_RATE != value))
				{
					this.OnHOURLY_RATEChanging(value);
					this.SendPropertyChanging();
					this._HOURLY_RATE = value;
					this.SendPropertyChanged("HOURLY_RATE");
					this.OnHOURLY_RATEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OT1_FACTOR", DbType="Real NOT NULL")]
		public float OT1_FACTOR
		{
			get
			{
				return this._OT1_FACTOR;
			}
			set
			{
				if ((this._OT1_FACTOR != value))
				{
					this.OnOT1_FACTORChanging(value);
					this.SendPropertyChanging();
					this._OT1_FACTOR = value;
					this.SendPropertyChanged("OT1_FACTOR");
					this.OnOT1_FACTORChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OT2_FACTOR", DbType="Real NOT NULL")]
		public float OT2_FACTOR
		{
			get
			{
				return this._OT2_FACTOR;
			}
			set
			{
				if ((this._OT2_FACTOR != value))
				{
					this.OnOT2_FACTORChanging(value);
					this.SendPropertyChanging();
					this._OT2_FACTOR = value;
					this.SendPropertyChanged("OT2_FACTOR");
					this.OnOT2_FACTORChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WA_RATE", DbType="Real NOT NULL")]
		public float WA_RATE
		{
			get
			{
				return this._WA_RATE;
			}
			set
			{
				if ((this._WA_RATE != value))
				{
					this.OnWA_RATEChanging(value);
					this.SendPropertyChanging();
					this._WA_RATE = value;
					this.SendPropertyChanged("WA_RATE");
					this.OnWA_RATEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NUMBER_OF_DEPENDANTS", DbType="Int NOT NULL")]
		public int NUMBER_OF_DEPENDANTS
		{
			get
			{
				return this._NUMBER_OF_DEPENDANTS;
			}
			set
			{
				if ((this._NUMBER_OF_DEPENDANTS != value))
				{
					this.OnNUMBER_OF_DEPENDANTSChanging(value);
					this.SendPropertyChanging();
					this._NUMBER_OF_DEPENDANTS = value;
					this.SendPropertyChanged("NUMBER_OF_DEPENDANTS");
					this.OnNUMBER_OF_DEPENDANTSChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INSS_RATE", DbType="Real NOT NULL")]
		public float INSS_RATE
		{
			get
			{
				return this._INSS_RATE;
			}
			set
			{
				if ((this._INSS_RATE != value))
				{
					this.OnINSS_RATEChanging(value);
					this.SendPropertyChanging();
					this._INSS_RATE = value;
					this.SendPropertyChanged("INSS_RATE");
					this.OnINSS_RATEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PAYMENT_DAY_OF_MONTH", DbType="Int NOT NULL")]
		public int PAYMENT_DAY_OF_MONTH
		{
			get
			{
				return this._PAYMENT_DAY_OF_MONTH;
			}
			set
			{
				if ((this._PAYMENT_DAY_OF_MONTH != value))
				{
					this.OnPAYMENT_DAY_OF_MONTHChanging(value);
					this.SendPropertyChanging();
					this._PAYMENT_DAY_OF_MONTH = value;
					this.SendPropertyChanged("PAYMENT_DAY_OF_MONTH");
					this.OnPAYMENT_DAY_OF_MONTHChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PAYMENT_CALC_DAY_OF_MONTH", DbType="Int NOT NULL")]
		public int PAYMENT_CALC_DAY_OF_MONTH
		{
			get
			{
				return this._PAYMENT_CALC_DAY_OF_MONTH;
			}
			set
			{
				if ((this._PAYMENT_CALC_DAY_OF_MONTH != value))
				{
					this.OnPAYMENT_CALC_DAY_OF_MONTHChanging(value);
					this.SendPropertyChanging();
					this._PAYMENT_CALC_DAY_OF_MONTH = value;
					this.SendPropertyChanged("PAYMENT_CALC_DAY_OF_MONTH");
					this.OnPAYMENT_CALC_DAY_OF_MONTHChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DELETED", DbType="NChar(1) NOT NULL")]
		public char DELETED
		{
			get
			{
				return this._DELETED;
			}
			set
			{
				if ((this._DELETED != value))
				{
					this.OnDELETEDChanging(value);
					this.SendPropertyChanging();
					this._DELETED = value;
					this.SendPropertyChanged("DELETED");
					this.OnDELETEDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SUPPLIER_SUPPLIER_PACKAGE", Storage="_SUPPLIER", ThisKey="SUPPLIER_ID", OtherKey="SUPPLIER_ID", IsForeignKey=true)]
		public SUPPLIER SUPPLIER
		{
			get
			{
				return this._SUPPLIER.Entity;
			}
			set
			{
				SUPPLIER previousValue = this._SUPPLIER.Entity;
				if (((previousValue != value) 
							|| (this._SUPPLIER.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._SUPPLIER.Entity = null;
						previousValue.SUPPLIER_PACKAGEs.Remove(this);
					}
					this._SUPPLIER.Entity = value;
					if ((value != null))
					{
						value.SUPPLIER_PACKAGEs.Add(this);
						this._SUPPLIER_ID = value.SUPPLIER_ID;
					}
					else
					{
						this._SUPPLIER_ID = default(long);
					}
					this.SendPropertyChanged("SUPPLIER");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
