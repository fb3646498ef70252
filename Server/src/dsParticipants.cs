/*
 * A typed DataSet holding one table, PARTICIPANT, with the string columns IPAddress, UserName and
 * Selected and the int columns SelectedNumber and EventNum. The table class creates its columns
 * and keeps references to them in fields, and the row class reads and writes its cells through
 * those references. After a clone, a deserialization, an XML read or a table removal, InitVars
 * must run to fetch the columns again by name. Without that step, the rows would use columns that
 * are stale or null. Row change and delete notifications from DataTable are raised again as typed
 * events that carry the PARTICIPANTRow.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Server
{
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[ToolboxItem(true)]
	public class dsParticipants : DataSet
	{
		/// <summary>
		/// Typed table for PARTICIPANT. Its column fields are set by InitClass when the table is
		/// built fresh, or by InitVars when its columns came from a copy or a merge.
		/// </summary>
		[DebuggerStepThrough]
		public class PARTICIPANTDataTable : DataTable, System.Collections.IEnumerable
		{
			/// <summary>
			/// Column references used by the row accessors. They stay null until InitClass or
			/// InitVars runs.
			/// </summary>
			private DataColumn columnIPAddress;

			private DataColumn columnUserName;

			private DataColumn columnSelectedNumber;

			private DataColumn columnEventNum;

			private DataColumn columnSelected;

			/// <summary>
			/// Backing delegates for the four typed events. Each is null while it has no handlers,
			/// which is why the On* overrides check for null before invoking.
			/// </summary>
			private PARTICIPANTRowChangeEventHandler PARTICIPANTRowChangedEvent;

			private PARTICIPANTRowChangeEventHandler PARTICIPANTRowChangingEvent;

			private PARTICIPANTRowChangeEventHandler PARTICIPANTRowDeletedEvent;

			private PARTICIPANTRowChangeEventHandler PARTICIPANTRowDeletingEvent;

			/// <summary>
			/// Rows.Count, so rows marked Deleted but not yet accepted are still counted.
			/// </summary>
			[BrowsableAttribute(false)]
			public int Count => Rows.Count;

			internal DataColumn IPAddressColumn => columnIPAddress;

			internal DataColumn UserNameColumn => columnUserName;

			internal DataColumn SelectedNumberColumn => columnSelectedNumber;

			internal DataColumn EventNumColumn => columnEventNum;

			internal DataColumn SelectedColumn => columnSelected;

			/// <summary>
			/// The cast holds because NewRowFromBuilder makes every row of this table a
			/// PARTICIPANTRow.
			/// </summary>
			public PARTICIPANTRow this[int index] => (PARTICIPANTRow)Rows[index];

			public event PARTICIPANTRowChangeEventHandler PARTICIPANTRowChanged
			{
				// Synchronized locks on the table instance, so concurrent add and remove calls
				// cannot lose a handler while the delegate is being combined.
				[MethodImpl(MethodImplOptions.Synchronized)]
				add
				{
					PARTICIPANTRowChangedEvent = (PARTICIPANTRowChangeEventHandler)Delegate.Combine(PARTICIPANTRowChangedEvent, value);
				}
				[MethodImpl(MethodImplOptions.Synchronized)]
				remove
				{
					PARTICIPANTRowChangedEvent = (PARTICIPANTRowChangeEventHandler)Delegate.Remove(PARTICIPANTRowChangedEvent, value);
				}
			}

			public event PARTICIPANTRowChangeEventHandler PARTICIPANTRowChanging
			{
				[MethodImpl(MethodImplOptions.Synchronized)]
				add
				{
					PARTICIPANTRowChangingEvent = (PARTICIPANTRowChangeEventHandler)Delegate.Combine(PARTICIPANTRowChangingEvent, value);
				}
				[MethodImpl(MethodImplOptions.Synchronized)]
				remove
				{
					PARTICIPANTRowChangingEvent = (PARTICIPANTRowChangeEventHandler)Delegate.Remove(PARTICIPANTRowChangingEvent, value);
				}
			}

			public event PARTICIPANTRowChangeEventHandler PARTICIPANTRowDeleted
			{
				[MethodImpl(MethodImplOptions.Synchronized)]
				add
				{
					PARTICIPANTRowDeletedEvent = (PARTICIPANTRowChangeEventHandler)Delegate.Combine(PARTICIPANTRowDeletedEvent, value);
				}
				[MethodImpl(MethodImplOptions.Synchronized)]
				remove
				{
					PARTICIPANTRowDeletedEvent = (PARTICIPANTRowChangeEventHandler)Delegate.Remove(PARTICIPANTRowDeletedEvent, value);
				}
			}

			public event PARTICIPANTRowChangeEventHandler PARTICIPANTRowDeleting
			{
				[MethodImpl(MethodImplOptions.Synchronized)]
				add
				{
					PARTICIPANTRowDeletingEvent = (PARTICIPANTRowChangeEventHandler)Delegate.Combine(PARTICIPANTRowDeletingEvent, value);
				}
				[MethodImpl(MethodImplOptions.Synchronized)]
				remove
				{
					PARTICIPANTRowDeletingEvent = (PARTICIPANTRowChangeEventHandler)Delegate.Remove(PARTICIPANTRowDeletingEvent, value);
				}
			}

			internal PARTICIPANTDataTable()
				: base("PARTICIPANT")
			{
				InitClass();
			}

			/// <summary>
			/// Used when rebuilding from a schema. It copies only table-level settings, not
			/// columns; the columns arrive later through Merge, and InitVars then caches them.
			/// CaseSensitive, Locale and Namespace are copied only when they differ from the source
			/// DataSet's, so otherwise they keep following the owning DataSet. The source table
			/// must belong to a DataSet, or table.DataSet throws.
			/// </summary>
			internal PARTICIPANTDataTable(DataTable table)
				: base(table.TableName)
			{
				if (table.CaseSensitive != table.DataSet.CaseSensitive)
				{
					base.CaseSensitive = table.CaseSensitive;
				}
				if (table.Locale.ToString() != table.DataSet.Locale.ToString())
				{
					base.Locale = table.Locale;
				}
				if (table.Namespace != table.DataSet.Namespace)
				{
					base.Namespace = table.Namespace;
				}
				base.Prefix = table.Prefix;
				base.MinimumCapacity = table.MinimumCapacity;
				base.DisplayExpression = table.DisplayExpression;
			}

			public void AddPARTICIPANTRow(PARTICIPANTRow row)
			{
				Rows.Add(row);
			}

			/// <summary>
			/// The values go in by position, so this array must follow the column order set in
			/// InitClass. Adding the row raises the Changing and Changed events with Action Add.
			/// </summary>
			public PARTICIPANTRow AddPARTICIPANTRow(string IPAddress, string UserName, int SelectedNumber, int EventNum, string Selected)
			{
				PARTICIPANTRow row = (PARTICIPANTRow)NewRow();
				row.ItemArray = new object[5] { IPAddress, UserName, SelectedNumber, EventNum, Selected };
				Rows.Add(row);
				return row;
			}

			/// <summary>
			/// Yields the rows as untyped objects, in Rows order.
			/// </summary>
			public System.Collections.IEnumerator GetEnumerator()
			{
				return Rows.GetEnumerator();
			}

			/// <summary>
			/// base.Clone copies the schema into the instance made by CreateInstance, which builds
			/// fresh columns. InitVars rebinds the fields to the clone's own column objects.
			/// </summary>
			public override DataTable Clone()
			{
				PARTICIPANTDataTable table = (PARTICIPANTDataTable)base.Clone();
				table.InitVars();
				return table;
			}

			/// <summary>
			/// Lets Clone and other framework copies produce this typed table instead of a plain
			/// DataTable.
			/// </summary>
			protected override DataTable CreateInstance()
			{
				return new PARTICIPANTDataTable();
			}

			/// <summary>
			/// Looks columns up by name. A column that is missing leaves its field null, and any
			/// accessor that uses it then fails.
			/// </summary>
			internal void InitVars()
			{
				columnIPAddress = base.Columns["IPAddress"];
				columnUserName = base.Columns["UserName"];
				columnSelectedNumber = base.Columns["SelectedNumber"];
				columnEventNum = base.Columns["EventNum"];
				columnSelected = base.Columns["Selected"];
			}

			/// <summary>
			/// All five columns allow DBNull and have no default value. Their order here is the
			/// ItemArray order that AddPARTICIPANTRow relies on.
			/// </summary>
			private void InitClass()
			{
				columnIPAddress = new DataColumn("IPAddress", typeof(string), null, MappingType.Element);
				base.Columns.Add(columnIPAddress);
				columnUserName = new DataColumn("UserName", typeof(string), null, MappingType.Element);
				base.Columns.Add(columnUserName);
				columnSelectedNumber = new DataColumn("SelectedNumber", typeof(int), null, MappingType.Element);
				base.Columns.Add(columnSelectedNumber);
				columnEventNum = new DataColumn("EventNum", typeof(int), null, MappingType.Element);
				base.Columns.Add(columnEventNum);
				columnSelected = new DataColumn("Selected", typeof(string), null, MappingType.Element);
				base.Columns.Add(columnSelected);
			}

			public PARTICIPANTRow NewPARTICIPANTRow()
			{
				return (PARTICIPANTRow)NewRow();
			}

			/// <summary>
			/// Every row made through NewRow goes through here, which makes the casts in the
			/// indexer and the event overrides valid.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new PARTICIPANTRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(PARTICIPANTRow);
			}

			/// <summary>
			/// The base handler runs first, so untyped RowChanged subscribers see the change before
			/// the typed ones do.
			/// </summary>
			protected override void OnRowChanged(DataRowChangeEventArgs e)
			{
				base.OnRowChanged(e);
				if (PARTICIPANTRowChangedEvent != null)
				{
					PARTICIPANTRowChangedEvent(this, new PARTICIPANTRowChangeEvent((PARTICIPANTRow)e.Row, e.Action));
				}
			}

			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (PARTICIPANTRowChangingEvent != null)
				{
					PARTICIPANTRowChangingEvent(this, new PARTICIPANTRowChangeEvent((PARTICIPANTRow)e.Row, e.Action));
				}
			}

			protected override void OnRowDeleted(DataRowChangeEventArgs e)
			{
				base.OnRowDeleted(e);
				if (PARTICIPANTRowDeletedEvent != null)
				{
					PARTICIPANTRowDeletedEvent(this, new PARTICIPANTRowChangeEvent((PARTICIPANTRow)e.Row, e.Action));
				}
			}

			protected override void OnRowDeleting(DataRowChangeEventArgs e)
			{
				base.OnRowDeleting(e);
				if (PARTICIPANTRowDeletingEvent != null)
				{
					PARTICIPANTRowDeletingEvent(this, new PARTICIPANTRowChangeEvent((PARTICIPANTRow)e.Row, e.Action));
				}
			}

			/// <summary>
			/// Rows.Remove takes the row out of the collection outright, rather than marking it
			/// Deleted and leaving it pending.
			/// </summary>
			public void RemovePARTICIPANTRow(PARTICIPANTRow row)
			{
				Rows.Remove(row);
			}
		}

		/// <summary>
		/// Typed row. Each getter throws StrongTypingException when its cell holds DBNull, so
		/// callers check with the matching Is…Null method first.
		/// </summary>
		[DebuggerStepThrough]
		public class PARTICIPANTRow : DataRow
		{
			/// <summary>
			/// Cached once, when the row is built, from the table passed in through the
			/// DataRowBuilder.
			/// </summary>
			private PARTICIPANTDataTable tablePARTICIPANT;

			public string IPAddress
			{
				get
				{
					try
					{
						// A DBNull cell fails this cast with InvalidCastException. The catch turns
						// it into a StrongTypingException that keeps the original as its inner
						// exception.
						return (string)base[tablePARTICIPANT.IPAddressColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("値は DBNull であるため、取得できません。", e);
					}
				}
				set
				{
					base[tablePARTICIPANT.IPAddressColumn] = value;
				}
			}

			public string UserName
			{
				get
				{
					try
					{
						return (string)base[tablePARTICIPANT.UserNameColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("値は DBNull であるため、取得できません。", e);
					}
				}
				set
				{
					base[tablePARTICIPANT.UserNameColumn] = value;
				}
			}

			public int SelectedNumber
			{
				get
				{
					try
					{
						// Unboxing DBNull to int also throws InvalidCastException, so a null
						// SelectedNumber is reported the same way as a null string column.
						return (int)base[tablePARTICIPANT.SelectedNumberColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("値は DBNull であるため、取得できません。", e);
					}
				}
				set
				{
					base[tablePARTICIPANT.SelectedNumberColumn] = value;
				}
			}

			public int EventNum
			{
				get
				{
					try
					{
						return (int)base[tablePARTICIPANT.EventNumColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("値は DBNull であるため、取得できません。", e);
					}
				}
				set
				{
					base[tablePARTICIPANT.EventNumColumn] = value;
				}
			}

			public string Selected
			{
				get
				{
					try
					{
						return (string)base[tablePARTICIPANT.SelectedColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("値は DBNull であるため、取得できません。", e);
					}
				}
				set
				{
					base[tablePARTICIPANT.SelectedColumn] = value;
				}
			}

			/// <summary>
			/// Only the table's NewRowFromBuilder calls this, so base.Table is always a
			/// PARTICIPANTDataTable.
			/// </summary>
			internal PARTICIPANTRow(DataRowBuilder rb)
				: base(rb)
			{
				tablePARTICIPANT = (PARTICIPANTDataTable)base.Table;
			}

			public bool IsIPAddressNull()
			{
				return IsNull(tablePARTICIPANT.IPAddressColumn);
			}

			/// <summary>
			/// Writes DBNull, which is the only way to clear a cell, since the typed setters need a
			/// value.
			/// </summary>
			public void SetIPAddressNull()
			{
				base[tablePARTICIPANT.IPAddressColumn] = Convert.DBNull;
			}

			public bool IsUserNameNull()
			{
				return IsNull(tablePARTICIPANT.UserNameColumn);
			}

			public void SetUserNameNull()
			{
				base[tablePARTICIPANT.UserNameColumn] = Convert.DBNull;
			}

			public bool IsSelectedNumberNull()
			{
				return IsNull(tablePARTICIPANT.SelectedNumberColumn);
			}

			public void SetSelectedNumberNull()
			{
				base[tablePARTICIPANT.SelectedNumberColumn] = Convert.DBNull;
			}

			public bool IsEventNumNull()
			{
				return IsNull(tablePARTICIPANT.EventNumColumn);
			}

			public void SetEventNumNull()
			{
				base[tablePARTICIPANT.EventNumColumn] = Convert.DBNull;
			}

			public bool IsSelectedNull()
			{
				return IsNull(tablePARTICIPANT.SelectedColumn);
			}

			public void SetSelectedNull()
			{
				base[tablePARTICIPANT.SelectedColumn] = Convert.DBNull;
			}
		}

		/// <summary>
		/// Event data for the typed events: the affected row and the DataRowAction that the base
		/// DataTable reported.
		/// </summary>
		[DebuggerStepThrough]
		public class PARTICIPANTRowChangeEvent : EventArgs
		{
			private PARTICIPANTRow eventRow;

			private DataRowAction eventAction;

			public PARTICIPANTRow Row => eventRow;

			public DataRowAction Action => eventAction;

			public PARTICIPANTRowChangeEvent(PARTICIPANTRow row, DataRowAction action)
			{
				eventRow = row;
				eventAction = action;
			}
		}

		public delegate void PARTICIPANTRowChangeEventHandler(object sender, PARTICIPANTRowChangeEvent e);

		private PARTICIPANTDataTable tablePARTICIPANT;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		public PARTICIPANTDataTable PARTICIPANT => tablePARTICIPANT;

		/// <summary>
		/// The schema is built before the handlers are attached, so the table added inside
		/// InitClass does not trigger SchemaChanged.
		/// </summary>
		public dsParticipants()
		{
			InitClass();
			CollectionChangeEventHandler schemaChanged = SchemaChanged;
			base.Tables.CollectionChanged += schemaChanged;
			base.Relations.CollectionChanged += schemaChanged;
		}

		/// <summary>
		/// Deserialization constructor. When an XmlSchema entry is present, the structure is
		/// rebuilt from that schema. Otherwise InitClass builds the default structure. In both
		/// cases GetSerializationData then loads the serialized contents.
		/// </summary>
		protected dsParticipants(SerializationInfo info, StreamingContext context)
		{
			string schema = (string)info.GetValue("XmlSchema", typeof(string));
			if (schema != null)
			{
				DataSet dataSet = new DataSet();
				// A null XmlResolver means no external references are resolved while the schema is
				// read.
				dataSet.ReadXmlSchema(new XmlTextReader(new StringReader(schema)) { XmlResolver = null });
				if (dataSet.Tables["PARTICIPANT"] != null)
				{
					base.Tables.Add(new PARTICIPANTDataTable(dataSet.Tables["PARTICIPANT"]));
				}
				DataSetName = dataSet.DataSetName;
				base.Prefix = dataSet.Prefix;
				base.Namespace = dataSet.Namespace;
				base.Locale = dataSet.Locale;
				base.CaseSensitive = dataSet.CaseSensitive;
				base.EnforceConstraints = dataSet.EnforceConstraints;
				// preserveChanges false, and MissingSchemaAction.Add adds to the empty typed table
				// the columns it lacks, along with any other tables in the schema.
				Merge(dataSet, false, MissingSchemaAction.Add);
				InitVars();
			}
			else
			{
				InitClass();
			}
			// Runs after the structure exists, so the incoming data has columns to fill.
			GetSerializationData(info, context);
			CollectionChangeEventHandler schemaChanged = SchemaChanged;
			base.Tables.CollectionChanged += schemaChanged;
			base.Relations.CollectionChanged += schemaChanged;
		}

		/// <summary>
		/// As with the table's Clone, the copied DataSet needs InitVars so its tablePARTICIPANT
		/// field points at its own table.
		/// </summary>
		public override DataSet Clone()
		{
			dsParticipants dataSet = (dsParticipants)base.Clone();
			dataSet.InitVars();
			return dataSet;
		}

		protected override bool ShouldSerializeTables()
		{
			return false;
		}

		protected override bool ShouldSerializeRelations()
		{
			return false;
		}

		/// <summary>
		/// Reset removes every table, including the typed one. The PARTICIPANT table is then
		/// rebuilt with the copy constructor and filled by Merge, and InitVars rebinds at the end.
		/// If the XML has no PARTICIPANT table, the PARTICIPANT property returns null afterwards.
		/// </summary>
		protected override void ReadXmlSerializable(XmlReader reader)
		{
			Reset();
			DataSet dataSet = new DataSet();
			dataSet.ReadXml(reader);
			if (dataSet.Tables["PARTICIPANT"] != null)
			{
				base.Tables.Add(new PARTICIPANTDataTable(dataSet.Tables["PARTICIPANT"]));
			}
			DataSetName = dataSet.DataSetName;
			base.Prefix = dataSet.Prefix;
			base.Namespace = dataSet.Namespace;
			base.Locale = dataSet.Locale;
			base.CaseSensitive = dataSet.CaseSensitive;
			base.EnforceConstraints = dataSet.EnforceConstraints;
			Merge(dataSet, false, MissingSchemaAction.Add);
			InitVars();
		}

		/// <summary>
		/// Writes the schema into memory and reads it back. Setting Position to 0 is required, or
		/// the reader would start at the end of the stream and find nothing.
		/// </summary>
		protected override XmlSchema GetSchemaSerializable()
		{
			MemoryStream memoryStream = new MemoryStream();
			WriteXmlSchema(new XmlTextWriter(memoryStream, null));
			memoryStream.Position = 0L;
			return XmlSchema.Read(new XmlTextReader(memoryStream), null);
		}

		/// <summary>
		/// A missing PARTICIPANT table leaves the field null, and then the nested InitVars is
		/// skipped.
		/// </summary>
		internal void InitVars()
		{
			tablePARTICIPANT = (PARTICIPANTDataTable)base.Tables["PARTICIPANT"];
			if (tablePARTICIPANT != null)
			{
				tablePARTICIPANT.InitVars();
			}
		}

		/// <summary>
		/// Fixes the en-US locale, case-insensitive comparisons and enforced constraints. These are
		/// the DataSet-level values that the table copy constructor compares against.
		/// </summary>
		private void InitClass()
		{
			DataSetName = "dsParticipants";
			base.Prefix = "";
			base.Namespace = "http://tempuri.org/dsParticipants.xsd";
			base.Locale = new CultureInfo("en-US");
			base.CaseSensitive = false;
			base.EnforceConstraints = true;
			tablePARTICIPANT = new PARTICIPANTDataTable();
			base.Tables.Add(tablePARTICIPANT);
		}

		private bool ShouldSerializePARTICIPANT()
		{
			return false;
		}

		/// <summary>
		/// Only removals rebind the fields; adding a table never changes which PARTICIPANT table
		/// the field refers to.
		/// </summary>
		private void SchemaChanged(object sender, CollectionChangeEventArgs e)
		{
			if (e.Action == CollectionChangeAction.Remove)
			{
				InitVars();
			}
		}
	}
}
