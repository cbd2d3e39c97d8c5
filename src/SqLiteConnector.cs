using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The game's local tables. On first use an in-memory database is built from
/// StreamingAssets/Data/game.sql (the item and heads tables).
/// </summary>
public class SqLiteConnector
{
    private static SqLiteConnector m_Instance;
    private SqliteConnection m_Connection;

    public static SqLiteConnector Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new SqLiteConnector();
            return m_Instance;
        }
    }

    private SqLiteConnector()
    {
        m_Connection = new SqliteConnection("Data Source=:memory:");
        m_Connection.Open();
        string script = File.ReadAllText(Path.Combine(Path.Combine(Application.streamingAssetsPath, "Data"), "game.sql"));
        using (SqliteCommand command = new SqliteCommand(script, m_Connection))
            command.ExecuteNonQuery();
    }

    public SqliteDataReader ExecuteQuery(string sql)
    {
        SqliteCommand command = new SqliteCommand(sql, m_Connection);
        return command.ExecuteReader();
    }
}
