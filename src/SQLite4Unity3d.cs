/*
 * In-memory query result types: DataTable holds column names and a list of DataRow dictionaries,
 * and SqliteException carries an error message.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;


public class DataRow : Dictionary<string, object> {
    /// <summary>
    /// Hides the Dictionary indexer: a missing column reads as null instead of throwing, and
    /// writing adds it. Code holding the row as a plain Dictionary still gets the base behaviour.
    /// </summary>
    public new object this[string column] {
        get {
            return ContainsKey(column) ? base[column] : null;
        }
        set {
            if (ContainsKey(column)) {
                base[column] = value;
            } else {
                Add(column, value);
            }
        }
    }
}

public class DataTable {
    public DataTable() {
        Columns = new List<string>();
        Rows = new List<DataRow>();
    }

    public List<string> Columns {
        get;
        set;
    }

    public List<DataRow> Rows {
        get;
        set;
    }

    public DataRow this[int row] {
        get {
            return Rows[row];
        }
    }

    public void AddRow(object[] values) {
        // Values map to columns by position, so columns {id, name} with values {1, "a"} give id=1,
        // name="a"; a length mismatch throws before any row is added.
        if (values.Length != Columns.Count) {
            throw new IndexOutOfRangeException("The number of values in the row must match the number of column");
        }

        DataRow row = new DataRow();
        for (int i = 0; i < values.Length; i++) {
            // With duplicate column names the later value overwrites the earlier one.
            row[Columns[i]] = values[i];
        }
        Rows.Add(row);
    }
}
public class SqliteException : System.Exception {
	public SqliteException (string message) : base (message)
	{
	}
}
