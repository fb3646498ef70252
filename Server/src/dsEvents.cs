/*
 * Holds the server's events in memory as one typed table, EVENTS, with an int number, a name, and
 * an IP address stored as text. The DataSet creates and registers the table in its constructor.
 * The table builds its three columns before any row exists, and its NewRowFromBuilder override
 * makes every row it creates an EVENTSRow, which the typed row properties depend on.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace Server
{
	/// <summary>
	/// Typed DataSet with a single EVENTS table, in the style of dsParticipants, holding only what
	/// frmSMain uses.
	/// </summary>
	[DesignerCategory("code")]
	public class dsEvents : DataSet
	{
		public class EVENTSDataTable : DataTable, System.Collections.IEnumerable
		{
			private DataColumn columnEventNum;

			private DataColumn columnEventName;

			private DataColumn columnIPAddress;

			internal DataColumn EventNumColumn => columnEventNum;

			internal DataColumn EventNameColumn => columnEventName;

			internal DataColumn IPAddressColumn => columnIPAddress;

			internal EVENTSDataTable()
				: base("EVENTS")
			{
				InitClass();
			}

			/// <summary>
			/// Rows.Add throws for a row that belongs to another table or is already in this one.
			/// </summary>
			public void AddEVENTSRow(EVENTSRow row)
			{
				Rows.Add(row);
			}

			/// <summary>
			/// Enumerating the table walks Rows, so a foreach can take each item as an EVENTSRow.
			/// </summary>
			public System.Collections.IEnumerator GetEnumerator()
			{
				return Rows.GetEnumerator();
			}

			private void InitClass()
			{
				columnEventNum = new DataColumn("EventNum", typeof(int), null, MappingType.Element);
				base.Columns.Add(columnEventNum);
				columnEventName = new DataColumn("EventName", typeof(string), null, MappingType.Element);
				base.Columns.Add(columnEventName);
				columnIPAddress = new DataColumn("IPAddress", typeof(string), null, MappingType.Element);
				base.Columns.Add(columnIPAddress);
			}

			public EVENTSRow NewEVENTSRow()
			{
				// The cast holds because NewRow goes through NewRowFromBuilder below.
				return (EVENTSRow)NewRow();
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new EVENTSRow(builder);
			}
		}

		public class EVENTSRow : DataRow
		{
			private EVENTSDataTable tableEVENTS;

			public int EventNum
			{
				get
				{
					// A DBNull cell, such as a column never set on a new row, fails the cast and
					// is rethrown as StrongTypingException.
					try
					{
						return (int)base[tableEVENTS.EventNumColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("値は DBNull であるため、取得できません。", e);
					}
				}
				set
				{
					base[tableEVENTS.EventNumColumn] = value;
				}
			}

			public string EventName
			{
				get
				{
					try
					{
						return (string)base[tableEVENTS.EventNameColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("値は DBNull であるため、取得できません。", e);
					}
				}
				set
				{
					base[tableEVENTS.EventNameColumn] = value;
				}
			}

			public string IPAddress
			{
				get
				{
					try
					{
						return (string)base[tableEVENTS.IPAddressColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("値は DBNull であるため、取得できません。", e);
					}
				}
				set
				{
					base[tableEVENTS.IPAddressColumn] = value;
				}
			}

			internal EVENTSRow(DataRowBuilder rb)
				: base(rb)
			{
				// The row keeps its table so each property can reach its column without a lookup
				// by name.
				tableEVENTS = (EVENTSDataTable)base.Table;
			}
		}

		private EVENTSDataTable tableEVENTS;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		public EVENTSDataTable EVENTS => tableEVENTS;

		public dsEvents()
		{
			DataSetName = "dsEvents";
			tableEVENTS = new EVENTSDataTable();
			base.Tables.Add(tableEVENTS);
		}
	}
}
