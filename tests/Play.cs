using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts games through the scenes as the start builds them, each in its own save folder.
static class Play
{
	public static string NewSave()
	{
		string sSave = Path.Combine(Path.GetTempPath(), "ww1-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(sSave);
		return sSave;
	}

	// A new game of mode m as the given country (none in mode 2), at the start of Main.
	public static GOR NewGame(int m, string sCountry)
	{
		Scene.Start(NewSave());
		Scene.Run("IniStart.NewGame " + m);
		if (sCountry != null) Scene.Run("IniStart.dropdown_country " + sCountry);
		Scene.Run("IniStart.LoadScene");
		if (m != 2) Scene.Run("IniStart.NewData");
		return Scene.Get<GOR>();
	}

	public static object Q(string sql, params object[] values)
	{
		ISE ise = Scene.Get<ISE>();
		ise.DBCS(sql, values);
		return ise.sqlObj;
	}

	public static long N(string sql, params object[] values) { return Convert.ToInt64(Q(sql, values)); }

	public static void X(string sql, params object[] values) { Scene.Get<ISE>().DBCN(sql, values); }

	public static int City(string sName) { return (int)N("SELECT CityID FROM Map_source WHERE CityName0=?", sName); }
}
