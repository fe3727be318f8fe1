/*
 * Keeps one SQLite wrapper alive across scenes, passing queries straight through and letting
 * callers build a batch of statements in query.
 */
using UnityEngine;
using System.Collections.Generic;

public class DatabaseCommonController : MonoBehaviour {

	public static DatabaseCommonController instance;

	public List<int> achievementList;
	public List<int> achievementTarget;

	SqliteDatabase sql;

	public string query;

	DataTable results ;
	// Use this for initialization
	void Awake () {
		sql = new SqliteDatabase("database.db");
		// A second instance destroys its own GameObject so the first one stays.
		if(instance != null && instance != this  )
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		}
		query = string.Empty;
		DontDestroyOnLoad(this.gameObject); 
	}

	public DataTable ExecuteQuery(string q)
	{
		results = sql.ExecuteQuery(q);
		return results;
	}

	public void ExecuteNonQuery(string q)
	{
		sql.ExecuteNonQuery(q);
	}

	public void ConstructQuery(string q, bool isConstruct = false)
	{

		// Appending "A" then "B" gives "A;\nB"; passing true clears the batch and ignores q.
		if(!isConstruct)
			query +=  (query == string.Empty ? string.Empty : ";\n" ) + q;
		else
			query = string.Empty;
	}
}
