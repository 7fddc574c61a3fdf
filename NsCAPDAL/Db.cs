using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    /// <summary>
    /// Runs parameterised SQL against the stores database named by the "CAPStores" connection
    /// string. Arguments become the parameters @p0, @p1, ...; a char is sent as text.
    /// </summary>
    internal static class Db
    {
        internal static NpgsqlConnection Open()
        {
            NpgsqlConnection con = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["CAPStores"].ConnectionString);
            con.Open();
            return con;
        }

        internal static NpgsqlCommand Command(NpgsqlConnection con, string sql, params object[] args)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, con);
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, args[i] is char ? args[i].ToString() : (args[i] ?? DBNull.Value));
            return cmd;
        }

        internal static DataTable Table(string sql, params object[] args)
        {
            using (NpgsqlConnection con = Open())
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(Command(con, sql, args)))
            {
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        internal static object Scalar(string sql, params object[] args)
        {
            using (NpgsqlConnection con = Open())
                return Command(con, sql, args).ExecuteScalar();
        }

        internal static int Exec(string sql, params object[] args)
        {
            using (NpgsqlConnection con = Open())
                return Command(con, sql, args).ExecuteNonQuery();
        }

        /// <summary>Runs a delete of one id: returns done, or inUse when another row still refers to it.</summary>
        internal static string Delete(string sql, object id, string done, string inUse)
        {
            try
            {
                Exec(sql, id);
                return done;
            }
            catch (PostgresException ex) when (ex.SqlState == "23503")
            {
                return inUse;
            }
        }

        /// <summary>Runs work in one transaction: committed when it returns, rolled back when it throws.</summary>
        internal static string InTransaction(Func<NpgsqlConnection, string> work)
        {
            using (NpgsqlConnection con = Open())
            using (NpgsqlTransaction tr = con.BeginTransaction())
            {
                string result = work(con);
                tr.Commit();
                return result;
            }
        }
    }
}
