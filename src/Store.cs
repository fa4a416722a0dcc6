using System;
using System.Collections.Generic;

namespace NordaRio
{
    public class StoreInfo
    {
        public int Id { get; set; }
        public string StoreName { get; set; }
        public string Phone { get; set; }
        public string ABN { get; set; }
        public string Address { get; set; }
        public string CurrencySymbol { get; set; }
    }
    /// <summary>
    /// Tables are stored inside the group document. Their ids are unique only within one group and
    /// are assigned by StoreData.InsertOrUpdateTable.
    /// </summary>
    public class TableGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
        public ICollection<StoreTable> Tables { get; set; }
    }

    public class StoreTable
    {
        public int Id { get; set; }
        public string TableName { get; set; }
        /// <summary>
        /// Position is fractional, while size is whole units.
        /// </summary>
        public double Left { get; set; }
        public double Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public TableShapeType type { get; set; }
        public TableSizeType size { get; set; }
        public int CustomerCount { get; set; }
        public DateTime OpenTime { get; set; }
        public DateTime CloseTime { get; set; }
        public string TokenKey { get; set; }
        public bool Lock { get; set; }
        public bool IsDelete { get; set; }
        public TableStatus Status { get; set; }
        public ICollection<TableSeat> Seats { get; set; }
        /// <summary>
        /// Open orders are kept inside the table record, and so inside its group document.
        /// </summary>
        public ICollection<Order> Orders { get; set; }
    }
    public class TableSeat
    {
        public int Id { get; set; }
        public string SeatName { get; set; }
        public bool IsServed { get; set; }
        public int OrderId { get; set; }
        public DateTime ServedTime { get; set; }
    }
    /// <summary>
    /// Separate flags, so several states, such as served and bill requested, can be true at once.
    /// </summary>
    public class TableStatus
    {
        public bool IsLock { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsResrved { get; set; }
        public bool IsCalled { get; set; }
        public bool IsServed { get; set; }
        public bool IsBillRequested { get; set; }
    }
}
