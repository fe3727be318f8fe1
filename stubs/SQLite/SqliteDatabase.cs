// Stand-in for the SqliteDatabase class of the SQLite wrapper (its DataTable, DataRow and
// SqliteException are in src/SQLite4Unity3d.cs). It hands the work on to Microsoft.Data.Sqlite.
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class SqliteDatabase
{
	readonly string path;

	/// <summary>Opens the database file of that name under Application.persistentDataPath.</summary>
	public SqliteDatabase(string dbName)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		path = Path.Combine(Application.persistentDataPath, dbName);
	}

	SqliteCommand Command(SqliteConnection connection, string query, object[] args)
	{
		var command = connection.CreateCommand();
		command.CommandText = query;
		for (int i = 0; i < args.Length; i++) command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
		return command;
	}

	/// <summary>Values are bound to the parameters @p0, @p1, ... in order.</summary>
	public DataTable ExecuteQuery(string query, params object[] args)
	{
		try
		{
			using (var connection = new SqliteConnection("Data Source=" + path))
			{
				connection.Open();
				using (var reader = Command(connection, query, args).ExecuteReader())
				{
					var table = new DataTable();
					for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i));
					while (reader.Read())
					{
						var values = new object[reader.FieldCount];
						for (int i = 0; i < values.Length; i++) values[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
						table.AddRow(values);
					}
					return table;
				}
			}
		}
		catch (Microsoft.Data.Sqlite.SqliteException e) { throw new global::SqliteException(e.Message); }
	}

	public void ExecuteNonQuery(string query, params object[] args)
	{
		try
		{
			using (var connection = new SqliteConnection("Data Source=" + path))
			{
				connection.Open();
				Command(connection, query, args).ExecuteNonQuery();
			}
		}
		catch (Microsoft.Data.Sqlite.SqliteException e) { throw new global::SqliteException(e.Message); }
	}
}
