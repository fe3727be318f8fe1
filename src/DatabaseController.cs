using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The characters in the game's database "database.db", one row per character; ids count from 1.
/// Ownership is also kept in IsGotList, one 0/1 entry per character at index id - 1, packed into
/// PlayerPrefs with SimpleIsGotEncryptor.
/// </summary>
public class DatabaseController {

	private const string keyIsGotList = "isGotList";
	private const string keyGuid = "guid";
	private static SqliteDatabase sql;

	/// <summary>
	/// Creates the table on first use: Poi, owned from the start, then every character of the store.
	/// </summary>
	private static SqliteDatabase Database {
		get {
			if (sql == null) {
				sql = new SqliteDatabase("database.db");
				sql.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS CharData (id INTEGER PRIMARY KEY, name TEXT UNIQUE NOT NULL, isGot INTEGER NOT NULL, " +
					"isSpecial INTEGER NOT NULL, charPart INTEGER NOT NULL, charPartGot INTEGER NOT NULL, isAchievement INTEGER NOT NULL)");
				if (sql.ExecuteQuery("SELECT id FROM CharData").Rows.Count == 0) {
					List<string> names = new List<string> { "Poi" };
					names.AddRange(QueueStoreAssets.GENERAL_CATEGORY.GoodItemIds);
					for (int i = 0; i < names.Count; i++) {
						sql.ExecuteNonQuery("INSERT INTO CharData (id, name, isGot, isSpecial, charPart, charPartGot, isAchievement) VALUES (@p0, @p1, @p2, 0, 1, @p2, 0)",
							i + 1, names[i], i == 0 ? 1 : 0);
					}
				}
			}
			return sql;
		}
	}

	private static CharData ToCharData(DataRow row) {
		return new CharData(Convert.ToInt32(row["id"]), (string)row["name"], Convert.ToInt32(row["isGot"]) == 1,
			Convert.ToInt32(row["isSpecial"]) == 1, Convert.ToInt32(row["charPart"]), Convert.ToInt32(row["charPartGot"]),
			Convert.ToInt32(row["isAchievement"]) == 1);
	}

	private static CharData RetrieveOne(string query, object value) {
		List<DataRow> rows = Database.ExecuteQuery(query, value).Rows;
		return rows.Count > 0 ? ToCharData(rows[0]) : CharData.empty;
	}

	public static CharData[] RetrieveDataList() {
		List<DataRow> rows = Database.ExecuteQuery("SELECT * FROM CharData ORDER BY id").Rows;
		return rows.ConvertAll(ToCharData).ToArray();
	}

	public static CharData RetrieveDataFromId(int id) {
		return RetrieveOne("SELECT * FROM CharData WHERE id = @p0", id);
	}

	public static CharData RetrieveDataFromName(string name) {
		return RetrieveOne("SELECT * FROM CharData WHERE name = @p0", name);
	}

	public static void SetIsGot(string name, bool isGot) {
		Database.ExecuteNonQuery("UPDATE CharData SET isGot = @p0, charPartGot = CASE WHEN @p0 = 1 THEN charPart ELSE 0 END WHERE name = @p1",
			isGot ? 1 : 0, name);
	}

	public static void SetCharPartGot(string name, int charPartGot) {
		Database.ExecuteNonQuery("UPDATE CharData SET charPartGot = @p0 WHERE name = @p1", charPartGot, name);
	}

	/// <summary>
	/// Made from the rows the first time it is read, then kept in PlayerPrefs.
	/// </summary>
	public static List<uint> IsGotList {
		get {
			CharData[] characters = RetrieveDataList();
			if (!PlayerPrefs.HasKey(keyIsGotList)) {
				uint[] entries = Array.ConvertAll(characters, character => character.isGot ? 1u : 0u);
				SaveIsGotList(entries);
			}
			UInt64 packed = UInt64.Parse(PlayerPrefs.GetString(keyIsGotList));
			return new List<uint>(SimpleIsGotEncryptor.GetBitwiseIntArrayFromInt64(packed, characters.Length));
		}
	}

	private static void SaveIsGotList(uint[] entries) {
		PlayerPrefs.SetString(keyIsGotList, SimpleIsGotEncryptor.GetInt64FromBitwiseIntArray(entries, entries.Length).ToString());
		PlayerPrefs.Save();
	}

	public static int GetRealCharIsGot(int index) {
		return (int)IsGotList[index];
	}

	public static void UpdateIsGotListValue(int index, uint value) {
		List<uint> entries = IsGotList;
		entries[index] = value;
		SaveIsGotList(entries.ToArray());
	}

	/// <summary>
	/// Marks the restored purchases, given by their item ids (the character names), as owned.
	/// </summary>
	public static void SetRestoreInventory(List<string> itemIds) {
		foreach (string itemId in itemIds) {
			SetIsGot(itemId, true);
			UpdateIsGotListValue(RetrieveDataFromName(itemId).id - 1, 1);
		}
	}

	/// <summary>
	/// The purchase payload: made once, then the same on every call and every run.
	/// </summary>
	public static string LoadGuid() {
		if (!PlayerPrefs.HasKey(keyGuid)) {
			PlayerPrefs.SetString(keyGuid, Guid.NewGuid().ToString());
			PlayerPrefs.Save();
		}
		return PlayerPrefs.GetString(keyGuid);
	}
}
