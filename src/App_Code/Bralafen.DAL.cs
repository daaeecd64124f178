// The project's data layer over the tables in db/schema.sql, with the members the pages use.
using SubSonic;

namespace Bralafen.DAL
{
    /// <summary>
    /// One row of the StockItem table keyed by ItemId; each property reads its column from the
    /// loaded row on every access, and a key with no matching row leaves every property at its
    /// default (0 or null).
    /// </summary>
    public class StockItem : Record
    {
        /// <summary>
        /// Shared by every instance: LoadByKey and Query build their SELECT from this table name
        /// and key column.
        /// </summary>
        public static readonly TableSchema Schema = new TableSchema("StockItem", "ItemId");

        public static class Columns
        {
            public const string ItemId = "ItemId";
            public const string LowCategoryId = "LowCategoryId";
            public const string PublishItem = "PublishItem";
        }

        public StockItem() : base(Schema) { }
        /// <summary>
        /// Runs one SELECT per construction with the key sent as a parameter, and keeps the first
        /// matching row.
        /// </summary>
        public StockItem(object key) : base(Schema) { LoadByKey(key); }

        public int ItemId { get { return GetColumnValue<int>(Columns.ItemId); } }
        public string Name { get { return GetColumnValue<string>("Name"); } }
        public string Description { get { return GetColumnValue<string>("Description"); } }
        public decimal SellingPricePerUnit { get { return GetColumnValue<decimal>("SellingPricePerUnit"); } }
        /// <summary>
        /// Nullable, so a NULL column reads as null rather than 0; the special date pair is read
        /// the same way.
        /// </summary>
        public decimal? SpecialPrice { get { return GetColumnValue<decimal?>("SpecialPrice"); } }
        public System.DateTime? SpecialStart { get { return GetColumnValue<System.DateTime?>("SpecialStart"); } }
        public System.DateTime? SpecialEnd { get { return GetColumnValue<System.DateTime?>("SpecialEnd"); } }
        public int LegalEntityId { get { return GetColumnValue<int>("LegalEntityId"); } }
        /// <summary>
        /// Builds a new ItemCategoryLow on each read, so every access runs another keyed SELECT;
        /// nothing is cached.
        /// </summary>
        public ItemCategoryLow ItemCategoryLow { get { return new ItemCategoryLow(GetColumnValue<int>(Columns.LowCategoryId)); } }
    }

    /// <summary>
    /// Passing itself as the second type argument lets Load and Where return StockItemCollection
    /// for chaining.
    /// </summary>
    public class StockItemCollection : RecordList<StockItem, StockItemCollection> { }

    public class StockItemController
    {
        public StockItemCollection FetchByQuery(Query query)
        {
            // Replaces the list with one StockItem per returned row; the query should select from
            // the StockItem table, since the properties read columns by these names.
            return new StockItemCollection().Load(query);
        }
    }

    public class Photo : Record
    {
        public static readonly TableSchema Schema = new TableSchema("Photo", "PhotoId");

        public static class Columns
        {
            public const string ItemId = "ItemId";
        }

        public Photo() : base(Schema) { }

        public int ItemId { get { return GetColumnValue<int>(Columns.ItemId); } }
        public string Filename { get { return GetColumnValue<string>("Filename"); } }
        public string Path { get { return GetColumnValue<string>("Path"); } }
    }

    public class PhotoCollection : RecordList<Photo, PhotoCollection> { }

    public class LegalEntity : Record
    {
        public static readonly TableSchema Schema = new TableSchema("LegalEntity", "LegalEntityId");

        public LegalEntity(object key) : base(Schema) { LoadByKey(key); }

        public string Name { get { return GetColumnValue<string>("Name"); } }
    }

    public class ItemCategoryLow : Record
    {
        public static readonly TableSchema Schema = new TableSchema("ItemCategoryLow", "ItemCategoryLowId");

        public ItemCategoryLow(object key) : base(Schema) { LoadByKey(key); }

        public int ItemCategoryLowId { get { return GetColumnValue<int>("ItemCategoryLowId"); } }
    }
}
