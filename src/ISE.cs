using UnityEngine;
using Mono.Data.Sqlite;

/// <summary>
/// The save database Data6.db in the save folder: statements, three query readers and single
/// values. Values given after the SQL are bound to its ? parameters in order.
/// </summary>
public class ISE : MonoBehaviour {

	public SqliteConnection db;
	public SqliteDataReader dbReader;
	public SqliteDataReader dbReader2;
	public SqliteDataReader dbReader3;
	public object sqlObj;

	public void DBConnection()
	{
		db = new SqliteConnection ("Data Source=" + Application.persistentDataPath + "/Data6.db");
		db.Open ();
	}

	// One new command per query, so an open reader keeps its own.
	SqliteCommand Command(string sql, object[] values)
	{
		SqliteCommand dbCmd = db.CreateCommand ();
		dbCmd.CommandText = sql;
		foreach (object v in values)
		{
			dbCmd.Parameters.Add (new SqliteParameter { Value = v });
		}
		return dbCmd;
	}

	public void DBCN(string sql, params object[] values)
	{
		using (SqliteCommand dbCmd = Command (sql, values))
		{
			dbCmd.ExecuteNonQuery ();
		}
	}

	public void DBCR(string sql, params object[] values)
	{
		if (dbReader != null) dbReader.Close ();
		dbReader = Command (sql, values).ExecuteReader ();
	}

	public void DBCR2(string sql, params object[] values)
	{
		if (dbReader2 != null) dbReader2.Close ();
		dbReader2 = Command (sql, values).ExecuteReader ();
	}

	public void DBCR3(string sql, params object[] values)
	{
		if (dbReader3 != null) dbReader3.Close ();
		dbReader3 = Command (sql, values).ExecuteReader ();
	}

	public void DBCS(string sql, params object[] values)
	{
		using (SqliteCommand dbCmd = Command (sql, values))
		{
			sqlObj = dbCmd.ExecuteScalar ();
		}
	}

	// Replaces all rows of table sTo with those of sFrom (tables of the same columns).
	public void SqlCopy(string sTo, string sFrom)
	{
		DBCN ("DELETE FROM " + sTo);
		DBCN ("INSERT INTO " + sTo + " SELECT * FROM " + sFrom);
	}
}
