// Stand-in for the SubSonic 2 data library, which no registry here serves. It holds only the
// members that the site's pages and its data layer (src/App_Code) call, written from those
// callers: it runs real SQL against MariaDB through MySqlConnector, every value a parameter.
// The site's Web.config names the database in its connection string "SubSonic".
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace SubSonic
{
    // A table: its name and the column that keys it.
    public class TableSchema
    {
        public readonly string Name, PrimaryKey;

        public TableSchema(string name, string primaryKey)
        {
            Name = name;
            PrimaryKey = primaryKey;
        }
    }

    // A SELECT of all columns of one table, its conditions joined by AND.
    public class Query
    {
        readonly TableSchema table;
        readonly List<string> conditions = new List<string>();
        readonly MySqlCommand command = new MySqlCommand();
        string order = "";

        public Query(TableSchema table)
        {
            this.table = table;
        }

        public void AddWhere(string column, object value)
        {
            conditions.Add(Quote(column) + " = " + Parameter(value));
        }

        public void AND(string column, object value)
        {
            AddWhere(column, value);
        }

        public void NOT_IN(string column, ArrayList values)
        {
            List<string> names = new List<string>();
            foreach (object value in values)
                names.Add(Parameter(value));
            conditions.Add(Quote(column) + " NOT IN (" + string.Join(", ", names) + ")");
        }

        public void ORDER_BY(string column, string direction)
        {
            order = " ORDER BY " + Quote(column) + (direction.ToLower() == "desc" ? " DESC" : " ASC");
        }

        public DataTable ExecuteDataTable()
        {
            command.CommandText = "SELECT * FROM " + Quote(table.Name)
                + (conditions.Count > 0 ? " WHERE " + string.Join(" AND ", conditions) : "") + order;
            using (command.Connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["SubSonic"].ConnectionString))
            {
                DataTable rows = new DataTable(table.Name);
                new MySqlDataAdapter(command).Fill(rows);
                return rows;
            }
        }

        string Parameter(object value)
        {
            string name = "@p" + command.Parameters.Count;
            command.Parameters.AddWithValue(name, value);
            return name;
        }

        static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }
    }

    // One row of a table; a row that is not found reads as empty (null, 0 or false).
    public abstract class Record
    {
        internal readonly TableSchema Table;
        DataRow row;

        protected Record(TableSchema table)
        {
            Table = table;
        }

        protected void LoadByKey(object key)
        {
            Query query = new Query(Table);
            query.AddWhere(Table.PrimaryKey, key);
            DataTable rows = query.ExecuteDataTable();
            if (rows.Rows.Count > 0)
                row = rows.Rows[0];
        }

        internal void Load(DataRow row)
        {
            this.row = row;
        }

        protected T GetColumnValue<T>(string column)
        {
            return row == null || row[column] is System.DBNull ? default(T) : (T)row[column];
        }
    }

    // The rows of one table that match the columns given to Where.
    public class RecordList<TRecord, TList> : List<TRecord>
        where TRecord : Record, new()
        where TList : RecordList<TRecord, TList>
    {
        Query query;
        DataTable rows;

        public TList Where(string column, object value)
        {
            if (query == null)
                query = new Query(new TRecord().Table);
            query.AddWhere(column, value);
            return (TList)this;
        }

        public TList Load()
        {
            return Load(query);
        }

        public TList Load(Query query)
        {
            rows = query.ExecuteDataTable();
            Clear();
            foreach (DataRow row in rows.Rows)
            {
                TRecord record = new TRecord();
                record.Load(row);
                Add(record);
            }
            return (TList)this;
        }

        public DataTable ToDataTable()
        {
            return rows;
        }

        public List<TRecord> GetList()
        {
            return this;
        }
    }
}
